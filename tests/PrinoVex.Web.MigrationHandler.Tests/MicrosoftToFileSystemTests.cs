/*
 * Exercises MicrosoftToFileSystem on each kind of item it converts. An Exchange message becomes
 * its raw MIME text, a Graph Event becomes a CalendarEvent, and a Graph Contact becomes a VCard.
 * Shared helpers build one folder mapping S1 to D1, a param over that folder, and a fully filled
 * sample message and event that single tests then alter. Across the tests, parent S1 is expected
 * to become D1, and an unknown parent or a null folder list gives ROOT. Names lose
 * file-name-unsafe characters, and a fault while reading the source surfaces as a
 * ConvertException.
 */
using Microsoft.Exchange.WebServices.Data;
using Microsoft.Graph;
using PrinoVex.Web.Common;
using PrinoVex.Web.DataProvider;
using PrinoVex.Web.DataProvider.Model;
using PrinoVex.Web.DataProvider.Model.User;
using PrinoVex.Web.FileSystem.Documents.ICalendar;
using PrinoVex.Web.FileSystem.Documents.VCards;
using PrinoVex.Web.MigrationHandler.Converter;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Xunit;
using Folder = PrinoVex.Web.DataProvider.Model.User.Folder;
using MimeContent = Microsoft.Exchange.WebServices.Data.MimeContent;

namespace PrinoVex.Web.MigrationHandler.Tests
{
    public class MicrosoftToFileSystemTests
    {
        /// <summary>
        /// One instance per test class; xUnit builds a new class instance for every test, so no
        /// state carries between tests.
        /// </summary>
        private readonly MicrosoftToFileSystem Converter = new MicrosoftToFileSystem();

        /// <summary>
        /// Folders may be null; two tests pass null to cover the case where no folder list is set.
        /// </summary>
        private static ConverterParam NewParam(List<Folder> Folders)
        {
            return new ConverterParam("dest@example.com", CategoryType.Email, new ModuleMigrationSettings()) { Folders = Folders };
        }

        private static List<Folder> SourceFolders()
        {
            // S1 is the parent id the sample items use, so their results are expected to name D1
            // as their parent.
            return new List<Folder> { new Folder { SourceID = "S1", DestinationID = "D1" } };
        }

        private static EmailItem NewEmail(string RawMessage, string ParentItemID)
        {
            // The conversation id, received time and Size are set so that one test can see them
            // copied to ThreadID, ItemDateTime and SizeEstimate.
            EmailMessage message = new EmailMessage
            {
                MimeContent = new MimeContent { Content = Encoding.UTF8.GetBytes(RawMessage) },
                ConversationId = new ConversationId { UniqueId = "T1" },
                DateTimeReceived = new DateTime(2021, 3, 5, 14, 30, 0),
                Size = 321
            };
            // ItemID E1 doubles as the expected name when the message has no subject.
            return new EmailItem("src@example.com", message) { ItemID = "E1", ParentItemID = ParentItemID };
        }

        private static Event NewEvent()
        {
            // Each field here maps to one asserted value. ShowAs Free, a tentative response and
            // Private sensitivity exercise the three enum mappings.
            return new Event
            {
                Subject = "Review",
                Location = new Location { DisplayName = "Room 1" },
                ICalUId = "uid-1",
                Start = new DateTimeTimeZone { DateTime = "2021-03-05T14:30:00", TimeZone = "UTC" },
                End = new DateTimeTimeZone { DateTime = "2021-03-05T15:00:00", TimeZone = "UTC" },
                BodyPreview = "first" + Environment.NewLine + "second",
                Organizer = new Recipient { EmailAddress = new EmailAddress { Name = "Ann", Address = "ann@example.com" } },
                ShowAs = FreeBusyStatus.Free,
                ResponseStatus = new ResponseStatus { Response = ResponseType.TentativelyAccepted },
                Sensitivity = Sensitivity.Private
            };
        }

        private CalendarItem ConvertEvent(Event SourceEvent)
        {
            // ParentItemID S1 means each converted event is expected to get D1 as its parent.
            CalendarItem source = new CalendarItem("src@example.com", SourceEvent) { ParentItemID = "S1" };
            return Converter.Convert(source, NewParam(SourceFolders()));
        }

        [Fact]
        public void EmailBecomesRawTextNamedBySubjectUnderItsFolder()
        {
            string raw = "From: ann@example.com\r\nSubject: Quarterly report\r\n\r\nHello\r\n";

            EmailItem result = Converter.Convert(NewEmail(raw, "S1"), NewParam(SourceFolders()));

            // Item is the raw message text, unchanged, as a string.
            Assert.Equal(raw, result.Item);
            Assert.Equal(("dest@example.com", "E1", "Quarterly report", "D1", "T1"), (result.EmailID, result.ItemID, result.ItemName, result.ParentItemID, result.ThreadID));
            Assert.Equal((new DateTime(2021, 3, 5, 14, 30, 0), 321), (result.ItemDateTime, result.SizeEstimate));
        }

        [Fact]
        public void EmailWithoutSubjectIsNamedByItemID()
        {
            // There is no Subject header, so the subject is null (as Helper.GetEmailSubject
            // returns for such text), and the name falls back to ItemID.
            EmailItem result = Converter.Convert(NewEmail("From: ann@example.com\r\n\r\nHello\r\n", "S1"), NewParam(SourceFolders()));

            Assert.Equal("E1", result.ItemName);
        }

        [Fact]
        public void ItemWithoutKnownFolderGoesUnderRoot()
        {
            string raw = "Subject: Hi\r\n\r\nHello\r\n";

            // "elsewhere" matches no SourceID in the folder list.
            Assert.Equal("ROOT", Converter.Convert(NewEmail(raw, "elsewhere"), NewParam(SourceFolders())).ParentItemID);
            // With a null folder list, the ?. in GetFolder yields null, so the item again goes
            // under ROOT.
            Assert.Equal("ROOT", Converter.Convert(NewEmail(raw, "S1"), NewParam(null)).ParentItemID);
        }

        [Fact]
        public void GraphEventBecomesCalendarEvent()
        {
            CalendarItem result = ConvertEvent(NewEvent());

            CalendarEvent converted = Assert.IsType<CalendarEvent>(result.Item);
            Assert.Equal(("Review", "Room 1", "uid-1"), (converted.Summary, converted.Location, converted.UID));
            // 2021-03-05T14:30:00 with TimeZone UTC becomes 20210305T143000Z: the separators are
            // dropped and Z is appended.
            Assert.Equal(("20210305T143000Z", "20210305T150000Z"), (converted.StartDate, converted.EndDate));
            Assert.Equal("first\\r\\nsecond", converted.Description);
            Assert.Equal(("Ann", "ann@example.com"), (converted.Organizer.CN, converted.Organizer.MailTo));
            // Free maps to Transparent, TentativelyAccepted to TENTATIVE, and Private to PRIVATE.
            Assert.Equal((Transparency.Transparent, EventStatus.TENTATIVE, Visibility.PRIVATE), (converted.Transp, converted.Status, converted.Visibility));
            Assert.Null(converted.Attendees);
            Assert.Equal(("Annann@example.com", "D1"), (result.ItemName, result.ParentItemID));
        }

        [Fact]
        public void EventWithoutOrganizerAddressOrLocationLeavesThemOut()
        {
            Event source = NewEvent();
            // The organizer has a name but no address.
            source.Organizer = new Recipient { EmailAddress = new EmailAddress { Name = "Ann" } };
            source.Location = null;

            CalendarEvent converted = (CalendarEvent)ConvertEvent(source).Item;

            // Without an address the whole Organizer is dropped, not just its MailTo.
            Assert.Null(converted.Organizer);
            Assert.Null(converted.Location);
            Assert.Equal("Review", converted.Summary);
        }

        [Fact]
        public void AttendeesGetRoleFromTypeAndStatusFromResponse()
        {
            Event source = NewEvent();
            // Covers each attendee type, plus one attendee with no response status at all.
            source.Attendees = new List<Attendee>
            {
                NewAttendee("a@example.com", AttendeeType.Required, ResponseType.Accepted),
                NewAttendee("b@example.com", AttendeeType.Optional, ResponseType.Declined),
                NewAttendee("c@example.com", AttendeeType.Resource, ResponseType.TentativelyAccepted),
                NewAttendee("d@example.com", AttendeeType.Required, null)
            };

            List<EventAttendees> attendees = ((CalendarEvent)ConvertEvent(source).Item).Attendees;

            Assert.Equal(new[] { "a@example.com", "b@example.com", "c@example.com", "d@example.com" }, attendees.Select(attendee => attendee.MailTo));
            // Required maps to REQ-PARTICIPANT, Optional to OPT-PARTICIPANT, and Resource to
            // NON-PARTICIPANT.
            Assert.Equal(new[] { "REQ-PARTICIPANT", "OPT-PARTICIPANT", "NON-PARTICIPANT", "REQ-PARTICIPANT" }, attendees.Select(attendee => attendee.Role));
            // Accepted maps to CONFIRMED, Declined to CANCELLED, TentativelyAccepted to TENTATIVE,
            // and a missing status to UNDEFINED; input order is kept.
            Assert.Equal(new[] { EventStatus.CONFIRMED, EventStatus.CANCELLED, EventStatus.TENTATIVE, EventStatus.UNDEFINED }, attendees.Select(attendee => attendee.PartStatus));
        }

        /// <summary>
        /// The address also serves as the display name; a null Response leaves Status null rather
        /// than holding an empty ResponseStatus.
        /// </summary>
        private static Attendee NewAttendee(string Address, AttendeeType Type, ResponseType? Response)
        {
            return new Attendee
            {
                EmailAddress = new EmailAddress { Name = Address, Address = Address },
                Type = Type,
                Status = Response == null ? null : new ResponseStatus { Response = Response }
            };
        }

        [Fact]
        public void FailingSourceGivesConvertException()
        {
            Event source = NewEvent();
            // Reading a null Start inside the converter raises the fault that the converter wraps.
            source.Start = null;

            ConvertException error = Assert.Throws<ConvertException>(() => ConvertEvent(source));

            Assert.Equal(ErrorCode.ConvertFail, error.Error.ErrorCode);
            // The original NullReferenceException reaches InnerException through
            // ConvertException's base(message, Error.Exception) call.
            Assert.IsType<NullReferenceException>(error.InnerException);
        }

        [Fact]
        public void GraphContactBecomesVCard()
        {
            Contact source = new Contact
            {
                GivenName = "Ann",
                Surname = "Lee",
                DisplayName = "Ann Lee",
                CompanyName = "Acme",
                Birthday = new DateTimeOffset(1990, 7, 4, 0, 0, 0, TimeSpan.Zero),
                EmailAddresses = new[] { new EmailAddress { Address = "ann@example.com" }, new EmailAddress { Address = "lee@example.com" } },
                BusinessPhones = new[] { "111", "222" },
                MobilePhone = "333",
                HomeAddress = new PhysicalAddress { City = "Oslo", CountryOrRegion = "Norway", Street = "Main 1", PostalCode = "0150" }
            };
            // Photobytes is set so the test can see it carried over to the result.
            ContactItem item = new ContactItem("src@example.com", source) { ItemID = "C1", ItemName = "Ann Lee", ParentItemID = "S1", Photobytes = new byte[] { 1 } };

            ContactItem result = Converter.Convert(item, NewParam(SourceFolders()));

            VCard card = Assert.IsType<VCard>(result.Item);
            Assert.Equal(VCardVersion.V3_0, card.Version);
            // A birthday of 4 July 1990 becomes the text 19900704.
            Assert.Equal(("Ann", "Lee", "Ann Lee", "Acme", "19900704"), (card.FirstName, card.LastName, card.FullName, card.Organization, card.BirthDate));
            Assert.Equal(new[] { "ann@example.com", "lee@example.com" }, card.Email);
            // Of business phones 111 and 222, only the first lands in WorkContact; HomeContact
            // stays null because no home phone is given.
            Assert.Equal(("111", null, "333"), (card.WorkContact.Number, card.HomeContact.Number, card.Mobile.Number));
            // Graph's Street and CountryOrRegion map to StreetAddress and Country.
            Assert.Equal(("Oslo", "Norway", "Main 1", "0150"), (card.HomeAddress.City, card.HomeAddress.Country, card.HomeAddress.StreetAddress, card.HomeAddress.PostalCode));
            Assert.Equal(("C1", "Ann Lee", "D1"), (result.ItemID, result.ItemName, result.ParentItemID));
            Assert.Equal(item.Photobytes, result.Photobytes);
        }

        [Fact]
        public void UnsafeNameCharactersBecomeUnderscores()
        {
            // The name contains each of the nine characters \ / : * ? " < > | once.
            ContactItem item = new ContactItem("src@example.com", new Contact()) { ItemName = "a\\b/c:d*e?f\"g<h>i|j" };

            // Each unsafe character becomes one underscore, and a null folder list doesn't stop
            // the rename.
            Assert.Equal("a_b_c_d_e_f_g_h_i_j", Converter.Convert(item, NewParam(null)).ItemName);
        }
    }
}
