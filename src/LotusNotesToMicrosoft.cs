/*
 * Maps Lotus Notes folder and calendar items onto Microsoft-side item wrappers addressed to the
 * destination mailbox. A folder keeps its name, ids, path, timestamps and folder type, wrapped
 * around a new special folder named after it. A calendar item becomes a Graph Event that carries
 * only a subject and two timestamps.
 */
using Microsoft.Exchange.WebServices.Data;
using Microsoft.Graph;
using PrinoVex.Web.Common;
using PrinoVex.Web.DataProvider;
using System;
using System.Net.Mail;
using PrinoVex.Web.FileSystem.Documents.VCards;
using PrinoVex.Web.DataProvider.Model.User;

namespace PrinoVex.Web.MigrationHandler.Converter
{
    public class LotusNotesToMicrosoft: BaseConverter
    {
        public override FolderItem Convert(FolderItem SourceFolderItem, ConverterParam ConverterParam)
        {
            SpecialFolder MicrosoftSpecialFolder = new SpecialFolder {
                Name = SourceFolderItem.ItemName
            };
            // The source ids are copied unchanged rather than regenerated, so parent links between
            // converted folders keep pointing at the same ids.
            FolderItem destFolderItem = new FolderItem(ConverterParam.DestinationEmailID, MicrosoftSpecialFolder)
            {
                ItemName = SourceFolderItem.ItemName,
                ItemID = SourceFolderItem.ItemID,
                ParentItemID = SourceFolderItem.ParentItemID,
                Path = SourceFolderItem.Path,
                ItemDateTime = SourceFolderItem.ItemDateTime,
                ItemCreatedDateTime = SourceFolderItem.ItemCreatedDateTime,
                FolderType = SourceFolderItem.FolderType,
            };
            return destFolderItem;
        }

        public override CalendarItem Convert(CalendarItem CalendarItem, ConverterParam ConverterParam)
        {
            Event EventItem = new Event();
            CalendarItem destCal = new CalendarItem(ConverterParam.DestinationEmailID, EventItem);
            // Only creation time, last-change time and subject are copied; start, end, body and
            // attendees are not set on the event.
            EventItem.CreatedDateTime = CalendarItem.ItemCreatedDateTime;
            EventItem.LastModifiedDateTime = CalendarItem.ItemDateTime;
            EventItem.Subject = CalendarItem.ItemName;
            return destCal;
        }
    }
}
