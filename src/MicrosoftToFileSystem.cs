/*
 * Turns Microsoft mailbox items into file-system forms: an Exchange Web Services email message
 * becomes its raw MIME text, a Graph event becomes an iCalendar event, and a Graph contact becomes
 * a version 3.0 vCard. Each Convert method casts the wrapped source object, builds the new
 * representation, resolves a parent folder through base class helpers and wraps the result for the
 * destination mailbox. Any exception inside a conversion, including a failed cast, is rethrown as
 * a ConvertException carrying ErrorCode.ConvertFail, so callers see one failure type with the
 * original error inside.
 */
using Microsoft.Graph;
using PrinoVex.Web.Common;
using PrinoVex.Web.DataProvider;
using PrinoVex.Web.DataProvider.Model.User;
using PrinoVex.Web.FileSystem.Documents.ICalendar;
using PrinoVex.Web.FileSystem.Documents.VCards;
using System;
using System.Linq;
using System.Net.Mail;
using System.Text;
using Folder = PrinoVex.Web.DataProvider.Model.User.Folder;

namespace PrinoVex.Web.MigrationHandler.Converter
{
    public class MicrosoftToFileSystem : ProviderToFileSystem
    {
        public override EmailItem Convert(EmailItem SourceEmailItem, ConverterParam ConverterParam)
        {
            EmailItem retEmailItem = null;
            try
            {
                Microsoft.Exchange.WebServices.Data.EmailMessage EmailMessage = (Microsoft.Exchange.WebServices.Data.EmailMessage)SourceEmailItem.Item;
                // The MIME bytes are decoded as UTF-8 and that whole text becomes the destination
                // item's content.
                string rawMessage = Encoding.UTF8.GetString(EmailMessage.MimeContent.Content, 0, EmailMessage.MimeContent.Content.Length);
                string subject = null;
                // Subject extraction failures are swallowed so a message whose header can't be
                // read still converts; the subject then stays null.
                try
                {
                    MailMessage message = new MailMessage();
                    // Routing the subject through MailMessage's setter means any value that setter
                    // rejects throws here and leaves subject null.
                    message.Subject = Common.Helper.GetEmailSubject(rawMessage);
                    subject = message.Subject;
                }
                catch (Exception) { }
                // Example: a message whose subject comes back empty and whose item id is "X1" is
                // named "X1".
                string itemName = string.IsNullOrEmpty(subject) ? SourceEmailItem.ItemID : subject;
                // itemName is passed by ref, so the folder lookup may change the name the
                // destination item gets.
                Folder emailParentFolder = GetEmailParentFolder(SourceEmailItem, ConverterParam, ref itemName);
                EmailItem destEmail = new EmailItem(ConverterParam.DestinationEmailID, rawMessage)
                {
                    ItemID = SourceEmailItem.ItemID,
                    ItemName = itemName,
                    ThreadID = EmailMessage.ConversationId?.UniqueId
                };
                // The received time, not the sent time, becomes the item's date.
                destEmail.ItemDateTime = EmailMessage.DateTimeReceived;
                destEmail.SizeEstimate = EmailMessage.Size;
                // With no resolved parent folder the email is filed under the literal id "ROOT"
                // instead of null.
                destEmail.ParentItemID = emailParentFolder == null ? "ROOT" : emailParentFolder.DestinationID;
                retEmailItem = destEmail;
            }
            catch (Exception ex)
            {
                throw new ConvertException("Error convert email item", new PrinoVex.Web.Common.Error(ErrorCode.ConvertFail, ex));
            }
            return retEmailItem;
        }

        /// <summary>
        /// Builds an iCalendar event from a Graph Event, turning times into compact text stamps and
        /// mapping attendees, free/busy, response and sensitivity onto their iCalendar values.
        /// </summary>
        public override CalendarItem Convert(CalendarItem SourceCalendarItem, ConverterParam converterParam)
        {
            CalendarItem destCalendarItem = null;
            try
            {
                Event SourceCalendarEvent = (Event)SourceCalendarItem.Item;
                CalendarEvent calendarEvent = new CalendarEvent();
                calendarEvent.Summary = SourceCalendarEvent.Subject;
                // An event with no location converts with the location left unset.
                calendarEvent.Location = SourceCalendarEvent.Location?.DisplayName;
                calendarEvent.UID = SourceCalendarEvent.ICalUId;
                // Start.DateTime is text that is parsed and reformatted as four-digit year, month,
                // day, a literal T, 24-hour time and a literal Z; no time zone conversion happens
                // here.
                calendarEvent.StartDate = System.Convert.ToDateTime(SourceCalendarEvent.Start.DateTime).ToString("yyyyMMddTHHmmssZ");
                calendarEvent.EndDate = System.Convert.ToDateTime(SourceCalendarEvent.End.DateTime).ToString("yyyyMMddTHHmmssZ");
                // DTSTAMP records when the conversion ran, taken in UTC.
                calendarEvent.DateStamp = DateTime.UtcNow.ToString("yyyyMMddTHHmmssZ");
                // Line breaks become the literal text \r\n so the description stays on one line; a
                // null preview throws here and surfaces as ConvertException.
                calendarEvent.Description = SourceCalendarEvent.BodyPreview.Replace(Environment.NewLine, "\\r\\n");
                if (SourceCalendarEvent.Organizer != null)
                {
                    // An organizer with a missing or empty address is dropped entirely, even if it
                    // has a display name.
                    if (!string.IsNullOrEmpty(SourceCalendarEvent.Organizer.EmailAddress?.Address))
                    {
                        calendarEvent.Organizer = new Organizer();
                        calendarEvent.Organizer.CN = SourceCalendarEvent.Organizer.EmailAddress?.Name;
                        calendarEvent.Organizer.MailTo = SourceCalendarEvent.Organizer.EmailAddress?.Address;
                    }
                }
                if (SourceCalendarEvent.Attendees != null && SourceCalendarEvent.Attendees.Count() > 0)
                {
                    // The list is created only when the new event does not already have one.
                    if (calendarEvent.Attendees == null)
                    {
                        calendarEvent.Attendees = new System.Collections.Generic.List<EventAttendees>();
                    }
                    foreach (var item in SourceCalendarEvent.Attendees)
                    {
                        string role = null;
                        // Required and optional attendees are marked as participants; resource
                        // attendees get NON-PARTICIPANT.
                        if (item.Type == AttendeeType.Required)
                        {
                            role = "REQ-PARTICIPANT";
                        }
                        else if (item.Type == AttendeeType.Optional)
                        {
                            role = "OPT-PARTICIPANT";
                        }
                        else
                        {
                            role = "NON-PARTICIPANT";
                        }
                        EventAttendees attendee = new EventAttendees()
                        {
                            CN = item.EmailAddress.Name,
                            MailTo = item.EmailAddress.Address,
                            PartStatus = GetResponseStatus(item.Status?.Response),
                            Role = role
                        };
                        calendarEvent.Attendees.Add(attendee);
                    }
                }
                if (SourceCalendarEvent.ShowAs != null)
                {
                    // Only Free is transparent; every other ShowAs value, such as busy or
                    // tentative, blocks time as opaque.
                    calendarEvent.Transp = SourceCalendarEvent.ShowAs == FreeBusyStatus.Free ? Transparency.Transparent : Transparency.Opaque;
                }
                if (SourceCalendarEvent.ResponseStatus != null)
                {
                    // The mailbox owner's response to the event becomes the event's overall
                    // status.
                    calendarEvent.Status = GetResponseStatus(SourceCalendarEvent.ResponseStatus.Response);
                }
                if (SourceCalendarEvent.Sensitivity != null)
                {
                    // Sensitivity values not listed, such as Personal, leave Visibility unset.
                    switch (SourceCalendarEvent.Sensitivity)
                    {
                        case Sensitivity.Private:
                            calendarEvent.Visibility = Visibility.PRIVATE;
                            break;
                        case Sensitivity.Normal:
                            calendarEvent.Visibility = Visibility.PUBLIC;
                            break;
                        case Sensitivity.Confidential:
                            calendarEvent.Visibility = Visibility.CONFIDENTIAL;
                            break;
                    }
                }
                destCalendarItem = new CalendarItem(converterParam.DestinationEmailID, calendarEvent);
                // Name and address are joined with no separator and null parts add nothing: name
                // "N" with address "M" gives "NM", and no organizer gives an empty name.
                destCalendarItem.ItemName = SourceCalendarEvent.Organizer?.EmailAddress?.Name + SourceCalendarEvent.Organizer?.EmailAddress?.Address;
                if (SourceCalendarEvent.Organizer != null && SourceCalendarEvent.Organizer.EmailAddress != null)
                {
                    // A parent is resolved only when organizer details exist, and like email and
                    // contacts it uses the folder's destination id.
                    Folder calendarFolder = GetFolder(SourceCalendarItem.ParentItemID, converterParam);
                    // There is no "ROOT" fallback here, so a folder that isn't found leaves the
                    // parent id null.
                    destCalendarItem.ParentItemID = calendarFolder?.DestinationID;
                }
            }
            catch (Exception ex)
            {
                throw new ConvertException("Error convert Calendar item", new PrinoVex.Web.Common.Error(ErrorCode.ConvertFail, ex));
            }
            return destCalendarItem;
        }

        /// <summary>
        /// Shared by attendee status and event status: Accepted, Declined and TentativelyAccepted
        /// map to CONFIRMED, CANCELLED and TENTATIVE, while null and every other response yield
        /// UNDEFINED.
        /// </summary>
        private EventStatus GetResponseStatus(ResponseType? Response)
        {
            switch (Response)
            {
                case ResponseType.Accepted:
                    return EventStatus.CONFIRMED;
                case ResponseType.Declined:
                    return EventStatus.CANCELLED;
                case ResponseType.TentativelyAccepted:
                    return EventStatus.TENTATIVE;
            }
            return EventStatus.UNDEFINED;
        }

        /// <summary>
        /// Copies a Graph contact field by field into a version 3.0 vCard, keeping only the first
        /// business and home phone numbers.
        /// </summary>
        public override ContactItem Convert(ContactItem SourceContactItem, ConverterParam ConverterParam)
        {
            ContactItem retContactItem = null;
            try
            {
                Contact SrcContactItem = (Contact)SourceContactItem.Item;
                VCard destContactItem = new VCard(VCardVersion.V3_0);
                destContactItem.Department = SrcContactItem.Department;
                destContactItem.Organization = SrcContactItem.CompanyName;
                destContactItem.JobTitle = SrcContactItem.JobTitle;
                destContactItem.Prefix = SrcContactItem.Title;
                destContactItem.Suffix = SrcContactItem.Generation;
                destContactItem.FirstName = SrcContactItem.GivenName;
                destContactItem.LastName = SrcContactItem.Surname;
                destContactItem.MiddleName = SrcContactItem.MiddleName;
                destContactItem.Note = SrcContactItem.PersonalNotes;
                destContactItem.FullName = SrcContactItem.DisplayName;
                destContactItem.NickName = SrcContactItem.NickName;
                // The home page is added even when it is null, so WorkPage can hold a null entry.
                destContactItem.WorkPage.Add(SrcContactItem.BusinessHomePage);
                if(SrcContactItem.Birthday != null && SrcContactItem.Birthday.HasValue)
                {
                    // Only the date part is kept, formatted as four-digit year, month and day with
                    // no separators.
                    destContactItem.BirthDate = SrcContactItem.Birthday.Value.ToString("yyyyMMdd");
                }
                if (SrcContactItem.EmailAddresses != null && SrcContactItem.EmailAddresses.Count() > 0)
                {
                    foreach (var item in SrcContactItem.EmailAddresses)
                    {
                        // Each address is added in source order, duplicates included.
                        destContactItem.Email.Add(item.Address);
                    }
                }
                if (SrcContactItem.BusinessPhones != null && SrcContactItem.BusinessPhones.Count() > 0)
                {
                    // Extra business numbers are dropped; only the first one is kept.
                    destContactItem.WorkContact.Number = SrcContactItem.BusinessPhones.First();
                }
                if (SrcContactItem.HomePhones != null && SrcContactItem.HomePhones.Count() > 0)
                {
                    destContactItem.HomeContact.Number = SrcContactItem.HomePhones.First();
                }
                if (!string.IsNullOrEmpty(SrcContactItem.MobilePhone))
                {
                    destContactItem.Mobile.Number = SrcContactItem.MobilePhone;
                }
                if (SrcContactItem.BusinessAddress != null)
                {
                    // Address parts are copied only when the source has that address; otherwise
                    // the vCard's work address keeps whatever it started with.
                    destContactItem.WorkAddress.City = SrcContactItem.BusinessAddress.City;
                    destContactItem.WorkAddress.Country = SrcContactItem.BusinessAddress.CountryOrRegion;
                    destContactItem.WorkAddress.StreetAddress = SrcContactItem.BusinessAddress.Street;
                    destContactItem.WorkAddress.PostalCode = SrcContactItem.BusinessAddress.PostalCode;
                    destContactItem.WorkAddress.State = SrcContactItem.BusinessAddress.State;
                }
                if (SrcContactItem.HomeAddress != null)
                {
                    destContactItem.HomeAddress.City = SrcContactItem.HomeAddress.City;
                    destContactItem.HomeAddress.Country = SrcContactItem.HomeAddress.CountryOrRegion;
                    destContactItem.HomeAddress.StreetAddress = SrcContactItem.HomeAddress.Street;
                    destContactItem.HomeAddress.PostalCode = SrcContactItem.HomeAddress.PostalCode;
                    destContactItem.HomeAddress.State = SrcContactItem.HomeAddress.State;
                }
                string itemName = SourceContactItem.ItemName;
                // As with email, the folder lookup receives itemName by ref and may rename the
                // contact.
                Folder contactFolder = GetContactParentFolder(SourceContactItem, ConverterParam, ref itemName);
                retContactItem = new ContactItem(ConverterParam.DestinationEmailID, destContactItem)
                {
                    IsPartialData = SourceContactItem.IsPartialData,
                    ItemDateTime = SourceContactItem.ItemDateTime,
                    ItemID = SourceContactItem.ItemID,
                    ItemName = itemName,
                    ParentItemID = contactFolder == null ? "ROOT" : contactFolder.DestinationID,
                    Path = SourceContactItem.Path,
                    Photobytes = SourceContactItem.Photobytes
                };
            }
            catch (Exception ex)
            {
                throw new ConvertException("Error convert contact item", new PrinoVex.Web.Common.Error(ErrorCode.ConvertFail, ex));
            }
            return retContactItem;
        }
    }
}
