// Stand-in for the EWS Managed API (not served by the package registry): only the members that the
// converters read, settable so a caller fills in what an Exchange server would have loaded.
using System;

namespace Microsoft.Exchange.WebServices.Data
{
    public class EmailMessage
    {
        public MimeContent MimeContent { get; set; }
        public ConversationId ConversationId { get; set; }
        public DateTime DateTimeReceived { get; set; }
        public int Size { get; set; }
    }

    public class MimeContent
    {
        public byte[] Content { get; set; }
    }

    public class ConversationId
    {
        public string UniqueId { get; set; }
    }
}
