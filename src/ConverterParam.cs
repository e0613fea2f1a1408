/*
 * Carries the inputs a converter reads for one conversion: the destination mailbox id stamped on
 * each new item, the category, the migration settings and a folder list. The id, category and
 * settings are fixed at construction, while the folder list can be replaced at any time.
 */
using PrinoVex.Web.DataProvider.Model;
using PrinoVex.Web.DataProvider.Model.User;
using System.Collections.Generic;

namespace PrinoVex.Web.MigrationHandler.Converter
{
    public class ConverterParam
    {
        private List<Folder> _folders;
        private ModuleMigrationSettings _migrationSettings;

        public readonly string DestinationEmailID;
        public readonly CategoryType CategoryType;

        /// <summary>
        /// The constructor never sets this, so it stays null until a caller assigns it.
        /// </summary>
        public List<Folder> Folders { get => _folders; set => _folders = value; }
        public ModuleMigrationSettings MigrationSettings { get => _migrationSettings; private set => _migrationSettings = value; }

        public ConverterParam(string DestinationEmailID, CategoryType CategoryType,
            ModuleMigrationSettings MigrationSettings)
        {
            this.DestinationEmailID = DestinationEmailID;
            this.CategoryType = CategoryType;
            this.MigrationSettings = MigrationSettings;
        }
    }
}
