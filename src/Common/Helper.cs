using MimeKit;
using System.IO;
using System.Text;

namespace PrinoVex.Web.Common
{
    public static class Helper
    {
        /// <summary>
        /// The decoded Subject header of a raw RFC 822 message, or null when it has none.
        /// </summary>
        public static string GetEmailSubject(string RawMessage)
        {
            using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(RawMessage)))
            {
                return MimeMessage.Load(stream).Subject;
            }
        }
    }
}
