/*
 * Checks that LotusNotesToMicrosoft turns a folder item into a Graph SpecialFolder and a calendar
 * item into a Graph Event. In both tests the source object is null, so only the wrapper's own
 * fields can feed the result. Both tests share one ConverterParam.
 */
using Microsoft.Graph;
using PrinoVex.Web.DataProvider;
using PrinoVex.Web.DataProvider.Model;
using PrinoVex.Web.DataProvider.Model.User;
using PrinoVex.Web.MigrationHandler.Converter;
using System;
using Xunit;

namespace PrinoVex.Web.MigrationHandler.Tests
{
    public class LotusNotesToMicrosoftTests
    {
        private readonly ConverterParam Param = new ConverterParam("dest@example.com", CategoryType.Calendar, new ModuleMigrationSettings());

        [Fact]
        public void FolderBecomesSpecialFolderWithSourceIds()
        {
            FolderItem source = new FolderItem("src@example.com", null)
            {
                ItemName = "Projects", ItemID = "F1", ParentItemID = "F0", Path = "/Inbox/Projects",
                ItemDateTime = new DateTime(2021, 3, 5), ItemCreatedDateTime = new DateTime(2020, 1, 2), FolderType = "Mail"
            };

            FolderItem result = new LotusNotesToMicrosoft().Convert(source, Param);

            Assert.Equal("Projects", Assert.IsType<SpecialFolder>(result.Item).Name);
            Assert.Equal("dest@example.com", result.EmailID);
            // Tuples compare element-wise, so this one assert checks all five copied fields and
            // reports the whole tuple on failure.
            Assert.Equal(("Projects", "F1", "F0", "/Inbox/Projects", "Mail"), (result.ItemName, result.ItemID, result.ParentItemID, result.Path, result.FolderType));
            Assert.Equal((source.ItemDateTime, source.ItemCreatedDateTime), (result.ItemDateTime, result.ItemCreatedDateTime));
        }

        [Fact]
        public void CalendarEntryBecomesGraphEvent()
        {
            CalendarItem source = new CalendarItem("src@example.com", null)
            {
                ItemName = "Review", ItemDateTime = new DateTime(2021, 3, 5, 14, 30, 0), ItemCreatedDateTime = new DateTime(2021, 3, 1, 9, 0, 0)
            };

            CalendarItem result = new LotusNotesToMicrosoft().Convert(source, Param);

            Event converted = Assert.IsType<Event>(result.Item);
            Assert.Equal("Review", converted.Subject);
            // new DateTimeOffset(DateTime) takes its offset from the DateTime's Kind. These values
            // are Unspecified, so the local zone's offset applies, and the converter must follow
            // the same rule for the assert to pass.
            Assert.Equal(new DateTimeOffset(source.ItemCreatedDateTime), converted.CreatedDateTime);
            // The wrapper's ItemDateTime becomes the last-modified time of the event, not its
            // start.
            Assert.Equal(new DateTimeOffset(source.ItemDateTime), converted.LastModifiedDateTime);
        }
    }
}
