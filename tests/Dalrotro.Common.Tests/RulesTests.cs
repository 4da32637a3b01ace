/*
 * Checks the rules that need no running service: date and time formatting, configuration values,
 * the properties that models derive from their fields, and the plug-in helpers that pick icons and
 * decide which files an Office application may open. Each test builds its inputs inline and
 * compares against literal expected values. Test parallelisation is turned off for the whole
 * assembly. One reason is that a test here changes the thread culture. Another is that the service
 * tests in this assembly share one fixed port.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using Dalrotro.Common.Configuration;
using Dalrotro.Common.Data;
using Dalrotro.Common.Formatting;
using Dalrotro.Common.ServiceHelper;
using Xunit;
using Utils = Dalrotro.Common.PluginUtils.PluginUtils;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dalrotro.Common.Tests
{
    /// <summary>
    /// The rules that need no service: formatting, settings, models and the plug-in helpers.
    /// </summary>
    public class RulesTests
    {
        [Fact]
        public void DateToDisplayIsDayMonthYearWithSlashesInAnyCulture()
        {
            // The culture is saved so the finally block can put it back, so that the German
            // culture does not leak into other tests on this thread.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // German short dates normally use dots, so expecting slashes checks that the
                // output ignores the current culture. The expected value also has no time part.
                Assert.Equal("05/03/2026", DateFormatter.DateToDisplay(new DateTime(2026, 3, 5, 14, 30, 0)));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void TimeConversionRoundsTheMinutesAndHandlesNegatives()
        {
            // 95 minutes is 1.5833 hours, rounded here to two places. A negative input keeps its
            // sign.
            Assert.Equal(1.58m, TimeFormatter.ConvertToHours(95));
            Assert.Equal(-1.58m, TimeFormatter.ConvertToHours(-95));
            Assert.Equal("2:05", TimeFormatter.ConvertToHHMMFormat(125));
            // A negative minute count is expected to display as zero rather than as a negative
            // time.
            Assert.Equal("0:00", TimeFormatter.ConvertToHHMMFormat(-5));
        }

        [Fact]
        public void SettingsComeFromTheAppConfigWithBuiltInFallbacks()
        {
            Assert.True(ApplicationConfiguration.SandBoxMode);
            Assert.Equal("http://127.0.0.1:5091/", ApplicationConfiguration.ServiceUri);
            Assert.Equal("UseDevelopmentStorage=true", ApplicationConfiguration.StorageConnection);
            Assert.Equal("http://127.0.0.1:5091/", AppConfig.ServiceUrl);
            Assert.Equal("https://app.docservice.example/ws/", AppConfig.ProdServiceUrl);
            // The hub address is expected to be the service address with "hub" appended.
            Assert.Equal("http://127.0.0.1:5091/hub", AppConfig.HubProxy);
        }

        [Fact]
        public void ModelRulesDeriveNamesSizesAndOptions()
        {
            // The size is taken as kilobytes: 512 stays KB, and 1536 is shown as 1536 / 1024 =
            // 1.50 MB.
            Assert.Equal("512.00 KB", new DocumentListModel { DocumentSize = 512 }.DocumentSizeDisplay);
            Assert.Equal("1.50 MB", new DocumentListModel { DocumentSize = 1536 }.DocumentSizeDisplay);
            Assert.Equal(".pdf", new DocumentListModel { DocumentName = "brief.pdf" }.Extension);

            DocumentModel document = new DocumentModel { Name = "brief.docx" };
            Assert.Equal("brief", document.DocumentNameWithoutExtension);
            Assert.Equal(".docx", document.FileExtension);

            // A folder with a parent is shown as "/Parent/Name", but a folder without one gets no
            // leading slash.
            Assert.Equal("/Pleadings/Drafts", new FolderModel { Name = "Drafts", ParentFolder = new FolderModel { Name = "Pleadings" } }.FolderNameWithParent);
            Assert.Equal("Drafts", new FolderModel { Name = "Drafts" }.FolderNameWithParent);

            Assert.Equal("Ann Lee", new UserModel { FirstName = "Ann", LastName = "Lee" }.FullName);
            Assert.Equal("Ann", new UserModel { FirstName = "Ann" }.FullName);
            // An empty last name is treated like a missing one, so no trailing space is left.
            Assert.Equal("Ann", new SessionManager { FirstName = "Ann", LastName = "" }.FullName);

            // The default customer offers two week-day options, each with equal value and text.
            Assert.Equal(new[] { "5:5", "6:6" }, new CustomerModel().WeekDaysCollection.Select(d => d.Value + ":" + d.Text));
        }

        [Fact]
        public void DocumentIconsFollowTheExtensionAndNeverLookLikeAFolder()
        {
            // Extension matching ignores case, so ".DOCX" maps like ".docx".
            Assert.Equal(4, Utils.GetImageIndex("Brief.DOCX"));
            Assert.Equal(2, Utils.GetImageIndex("budget.csv"));
            Assert.Equal(5, Utils.GetImageIndex("scan.pdf"));
            Assert.Equal(14, Utils.GetImageIndex("mail.eml"));
            // A name with no extension and an unrecognised extension both map to index 7.
            Assert.Equal(7, Utils.GetImageIndex("folder"));
            Assert.Equal(7, Utils.GetImageIndex("icon.ico"));
        }

        [Fact]
        public void EachOfficeApplicationOpensOnlyItsOwnTypes()
        {
            // The extension check ignores case here too.
            Assert.True(Utils.IsThisFileAllowedToOpen("notes.TXT", OfficeApplicationType.Word));
            Assert.False(Utils.IsThisFileAllowedToOpen("budget.xlsx", OfficeApplicationType.Word));
            Assert.True(Utils.IsThisFileAllowedToOpen("budget.xlsx", OfficeApplicationType.Excel));
            Assert.False(Utils.IsThisFileAllowedToOpen("deck.pptx", OfficeApplicationType.Excel));
            Assert.True(Utils.IsThisFileAllowedToOpen("deck.ppt", OfficeApplicationType.PPT));
            // Outlook accepts its message files but, as the next line shows, not Word documents.
            Assert.True(Utils.IsThisFileAllowedToOpen("mail.msg", OfficeApplicationType.Outlook));
            Assert.False(Utils.IsThisFileAllowedToOpen("brief.docx", OfficeApplicationType.Outlook));
        }
    }
}
