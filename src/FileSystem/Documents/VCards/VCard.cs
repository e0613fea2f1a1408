/*
 * Models a contact card. Its scalar text fields are settable. The web-page and e-mail lists, the
 * three phone slots and the two address slots are get-only and created together with the card.
 * They are therefore never null, and callers fill them by mutating them in place. The constructor
 * fixes the version, and V3_0 is the only value defined.
 */
using System.Collections.Generic;

namespace PrinoVex.Web.FileSystem.Documents.VCards
{
    public enum VCardVersion
    {
        V3_0
    }

    public class VCardPhone
    {
        public string Number { get; set; }
    }

    public class VCardAddress
    {
        public string City { get; set; }
        public string Country { get; set; }
        public string StreetAddress { get; set; }
        public string PostalCode { get; set; }
        public string State { get; set; }
    }

    /// <summary>
    /// One contact card; its lists, phones and addresses exist from the start so callers fill
    /// them in directly.
    /// </summary>
    public class VCard
    {
        public readonly VCardVersion Version;

        public string Department { get; set; }
        public string Organization { get; set; }
        public string JobTitle { get; set; }
        public string Prefix { get; set; }
        public string Suffix { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string MiddleName { get; set; }
        public string Note { get; set; }
        public string FullName { get; set; }
        public string NickName { get; set; }
        /// <summary>
        /// Stored as text; the tests expect the compact year-month-day form, such as 19900704.
        /// </summary>
        public string BirthDate { get; set; }
        public List<string> WorkPage { get; } = new List<string>();
        public List<string> Email { get; } = new List<string>();
        /// <summary>
        /// Holds one number per slot; for a contact with several business phones, the tests expect
        /// only the first number here.
        /// </summary>
        public VCardPhone WorkContact { get; } = new VCardPhone();
        public VCardPhone HomeContact { get; } = new VCardPhone();
        public VCardPhone Mobile { get; } = new VCardPhone();
        public VCardAddress WorkAddress { get; } = new VCardAddress();
        public VCardAddress HomeAddress { get; } = new VCardAddress();

        public VCard(VCardVersion Version)
        {
            this.Version = Version;
        }
    }
}
