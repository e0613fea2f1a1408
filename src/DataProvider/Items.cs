/*
 * Defines the item wrappers that go into and come out of converters. Each wrapper holds the owning
 * mailbox address and the provider object, both fixed at construction. It also holds settable
 * identifiers, a name, a path and two timestamps that a converter copies or rewrites. Subclasses
 * add fields for their kind: a folder type, a thread id and size estimate, or contact photo bytes.
 */
using System;

namespace PrinoVex.Web.DataProvider
{
    /// <summary>
    /// What every mailbox item carries: the mailbox it belongs to, the provider's own object and
    /// the identifiers that place it in the folder hierarchy.
    /// </summary>
    public abstract class MigrationItem
    {
        public readonly string EmailID;
        /// <summary>
        /// Typed as object, so callers cast it to the concrete type, such as an Exchange
        /// EmailMessage or a Graph Event.
        /// </summary>
        public readonly object Item;

        public string ItemID { get; set; }
        public string ItemName { get; set; }
        public string ParentItemID { get; set; }
        public string Path { get; set; }
        public DateTime ItemDateTime { get; set; }
        public DateTime ItemCreatedDateTime { get; set; }

        protected MigrationItem(string EmailID, object Item)
        {
            this.EmailID = EmailID;
            this.Item = Item;
        }
    }

    public class FolderItem : MigrationItem
    {
        public string FolderType { get; set; }

        public FolderItem(string EmailID, object Item) : base(EmailID, Item) { }
    }

    public class CalendarItem : MigrationItem
    {
        public CalendarItem(string EmailID, object Item) : base(EmailID, Item) { }
    }

    public class EmailItem : MigrationItem
    {
        public string ThreadID { get; set; }
        public int SizeEstimate { get; set; }

        public EmailItem(string EmailID, object Item) : base(EmailID, Item) { }
    }

    public class ContactItem : MigrationItem
    {
        public bool IsPartialData { get; set; }
        public byte[] Photobytes { get; set; }

        public ContactItem(string EmailID, object Item) : base(EmailID, Item) { }
    }
}
