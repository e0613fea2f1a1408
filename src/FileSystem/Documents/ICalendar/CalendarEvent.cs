/*
 * Models a calendar event in iCalendar terms. The enums follow iCalendar's STATUS, TRANSP and
 * CLASS values, plus an UNDEFINED status. The organizer and each attendee are kept as a common
 * name plus a mail address.
 */
using System.Collections.Generic;

namespace PrinoVex.Web.FileSystem.Documents.ICalendar
{
    public enum EventStatus
    {
        /// <summary>
        /// UNDEFINED is first, so it is the default(EventStatus) that a new event or attendee
        /// starts with.
        /// </summary>
        UNDEFINED,
        CONFIRMED,
        CANCELLED,
        TENTATIVE
    }

    public enum Transparency
    {
        Opaque,
        Transparent
    }

    public enum Visibility
    {
        PUBLIC,
        PRIVATE,
        CONFIDENTIAL
    }

    public class Organizer
    {
        public string CN { get; set; }
        public string MailTo { get; set; }
    }

    public class EventAttendees
    {
        public string CN { get; set; }
        public string MailTo { get; set; }
        public EventStatus PartStatus { get; set; }
        /// <summary>
        /// Holds an iCalendar role string such as REQ-PARTICIPANT, OPT-PARTICIPANT or
        /// NON-PARTICIPANT.
        /// </summary>
        public string Role { get; set; }
    }

    /// <summary>
    /// One calendar event; dates are strings already in the compact calendar form.
    /// </summary>
    public class CalendarEvent
    {
        public string Summary { get; set; }
        public string Location { get; set; }
        public string UID { get; set; }
        /// <summary>
        /// For example, 20210305T143000Z for 14:30 UTC on 5 March 2021.
        /// </summary>
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public string DateStamp { get; set; }
        public string Description { get; set; }
        public Organizer Organizer { get; set; }
        /// <summary>
        /// For an event without attendees the tests expect null here, not an empty list.
        /// </summary>
        public List<EventAttendees> Attendees { get; set; }
        public Transparency Transp { get; set; }
        public EventStatus Status { get; set; }
        public Visibility Visibility { get; set; }
    }
}
