/*
 * Builds one sample item of each kind (a folder, a calendar entry, a raw email, a Graph event and
 * a Graph contact), runs each through the matching Convert overload of a LotusNotesToMicrosoft or
 * MicrosoftToFileSystem instance, and prints fields of the result. All five calls share one
 * ConverterParam whose folder list maps source id "inbox" to destination "Inbox". Each print casts
 * Item to a fixed type (SpecialFolder, Event, string, CalendarEvent, VCard), so a result holding
 * any other type throws InvalidCastException.
 */
using Microsoft.Graph;
using PrinoVex.Web.DataProvider;
using PrinoVex.Web.DataProvider.Model;
using PrinoVex.Web.DataProvider.Model.User;
using PrinoVex.Web.FileSystem.Documents.ICalendar;
using PrinoVex.Web.FileSystem.Documents.VCards;
using PrinoVex.Web.MigrationHandler.Converter;
using System;
using System.Collections.Generic;
using System.Text;
using Ews = Microsoft.Exchange.WebServices.Data;
using Folder = PrinoVex.Web.DataProvider.Model.User.Folder;

// One item of each kind, each run through its converter.
ConverterParam param = new ConverterParam("dest@example.com", CategoryType.Email, new ModuleMigrationSettings())
{
    Folders = new List<Folder> { new Folder { SourceID = "inbox", DestinationID = "Inbox" } }
};
// Converts Lotus Notes items into Microsoft Graph objects.
LotusNotesToMicrosoft toMicrosoft = new LotusNotesToMicrosoft();
// Converts Graph objects and Exchange messages into file-system documents.
MicrosoftToFileSystem toFileSystem = new MicrosoftToFileSystem();

// The folder is passed with a null provider object, so the name, id and path set on the wrapper
// are what the printout reads back.
FolderItem folder = toMicrosoft.Convert(new FolderItem("notes@example.com", null) { ItemName = "Projects", ItemID = "inbox", Path = "/Projects" }, param);
Console.WriteLine($"Folder:   {((SpecialFolder)folder.Item).Name} id={folder.ItemID} path={folder.Path}");

CalendarItem entry = toMicrosoft.Convert(new CalendarItem("notes@example.com", null) { ItemName = "Weekly review", ItemDateTime = DateTime.Now }, param);
Console.WriteLine($"Entry:    {((Event)entry.Item).Subject} modified={((Event)entry.Item).LastModifiedDateTime}");

// Headers end at the first blank line (the doubled CRLF), and the body follows it.
string raw = "From: ann@example.com\r\nTo: dest@example.com\r\nSubject: Quarterly report\r\n\r\nNumbers attached.\r\n";
// Size is the string's character count, which here equals its UTF-8 byte count because the text is
// all ASCII.
Ews.EmailMessage message = new Ews.EmailMessage
{
    MimeContent = new Ews.MimeContent { Content = Encoding.UTF8.GetBytes(raw) },
    DateTimeReceived = DateTime.Now,
    Size = raw.Length
};
// ParentItemID "inbox" matches the SourceID of the single folder in the param.
EmailItem email = toFileSystem.Convert(new EmailItem("dest@example.com", message) { ItemID = "E1", ParentItemID = "inbox" }, param);
Console.WriteLine($"Email:    {email.ItemName} parent={email.ParentItemID} ({((string)email.Item).Length} chars)");

Event graphEvent = new Event
{
    Subject = "Planning",
    Location = new Location { DisplayName = "Room 1" },
    Start = new DateTimeTimeZone { DateTime = "2021-03-05T14:30:00" },
    End = new DateTimeTimeZone { DateTime = "2021-03-05T15:30:00" },
    BodyPreview = "Agenda"
};
CalendarEvent calendarEvent = (CalendarEvent)toFileSystem.Convert(new CalendarItem("dest@example.com", graphEvent), param).Item;
Console.WriteLine($"Event:    {calendarEvent.Summary} at {calendarEvent.Location} {calendarEvent.StartDate}-{calendarEvent.EndDate}");

Contact contact = new Contact { GivenName = "Ann", Surname = "Lee", DisplayName = "Ann Lee", EmailAddresses = new[] { new EmailAddress { Address = "ann@example.com" } } };
ContactItem card = toFileSystem.Convert(new ContactItem("dest@example.com", contact) { ItemName = "Ann Lee", ParentItemID = "inbox" }, param);
// Email[0] throws if the card has no address; this contact supplies exactly one.
Console.WriteLine($"Contact:  {((VCard)card.Item).FullName} <{((VCard)card.Item).Email[0]}> parent={card.ParentItemID}");
