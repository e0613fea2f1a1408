using PrinoVex.Web.DataProvider;
using PrinoVex.Web.DataProvider.Model.User;
using System.Linq;
using System.Text.RegularExpressions;

namespace PrinoVex.Web.MigrationHandler.Converter
{
    /// <summary>
    /// Base for converters that write items to the file system: resolves an item's parent among
    /// the migrated folders and makes its name safe to use as a file name.
    /// </summary>
    public abstract class ProviderToFileSystem : BaseConverter
    {
        /// <summary>
        /// The folder whose SourceID is FolderID; null when there is none or no folder list is set.
        /// </summary>
        protected Folder GetFolder(string FolderID, ConverterParam ConverterParam)
        {
            return ConverterParam.Folders?.FirstOrDefault(folder => folder.SourceID == FolderID);
        }

        protected Folder GetEmailParentFolder(EmailItem EmailItem, ConverterParam ConverterParam, ref string ItemName)
        {
            ItemName = ToFileName(ItemName);
            return GetFolder(EmailItem.ParentItemID, ConverterParam);
        }

        protected Folder GetContactParentFolder(ContactItem ContactItem, ConverterParam ConverterParam, ref string ItemName)
        {
            ItemName = ToFileName(ItemName);
            return GetFolder(ContactItem.ParentItemID, ConverterParam);
        }

        private static string ToFileName(string ItemName)
        {
            return ItemName == null ? null : Regex.Replace(ItemName, "[\\\\/:*?\"<>|]", "_");
        }
    }
}
