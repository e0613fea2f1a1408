namespace PrinoVex.Web.DataProvider.Model.User
{
    /// <summary>
    /// A migrated folder: its id in the source mailbox and the id it got in the destination.
    /// </summary>
    public class Folder
    {
        public string SourceID { get; set; }
        public string DestinationID { get; set; }
    }

    public class ModuleMigrationSettings
    {
    }
}
