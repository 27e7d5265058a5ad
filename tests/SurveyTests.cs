/*
 * Checks survey scheduling, the survey web service's address lookup and the system-information
 * gatherer. The survey test edits the shared Settings, so it keeps the settings file and reloads
 * afterwards. The web service test runs the proxy in a separate AppDomain and reads the result
 * back through domain data. The gatherer test compares the list, string, dictionary and XML forms
 * of one ScreenInfo against each other.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using CalbeTro.Platform.Surveys;
using CalbeTro.Platform.SystemInformation;
using Xunit;

namespace CalbeTro.Tests
{
    [Collection("platform")]
    public class SurveyTests
    {
        [Fact]
        public void SurveysFallDueByRunsDaysAndDeferral()
        {
            // AppInitDate is now and RunsBeforePrompt is 2, so only the run count can make this
            // due: one run is not enough, the second is.
            var oSurvey = new Survey("Accounts", Guid.NewGuid().ToString(), "1.0", SurveyType.Application) { AppInitDate = DateTime.Now, RunsBeforePrompt = 2 };
            // This using wraps the whole try block, so the finally block's Reload runs before the
            // file's earlier content is written back.
            using (new SavedFile(Settings.FilePath))
            try
            {
                Settings.Current.Surveys.Add(oSurvey);
                oSurvey.AddAppRun();
                Assert.False(oSurvey.IsDue);
                oSurvey.AddAppRun();
                Assert.True(oSurvey.IsDue);

                oSurvey.Defer();
                Settings.Current.Save();
                Settings.Reload();
                // The stored copy is looked up with IsEqualTo rather than by reference. It shows
                // that the run count and the deferral both survive a save and reload.
                Survey oStored = Settings.Current.Surveys.Single(s => s.IsEqualTo(oSurvey));
                Assert.Equal(2, oStored.AppRunCount);
                Assert.False(oStored.IsDue);

                // Without runs, age decides: an AppInitDate 31 days back is due and 29 days back
                // is not.
                var oByDays = new Survey { AppInitDate = DateTime.Now.AddDays(-31) };
                Assert.True(oByDays.IsDue);
                oByDays.AppInitDate = DateTime.Now.AddDays(-29);
                Assert.False(oByDays.IsDue);

                // Once run, LastRunDate governs even with an AppInitDate 200 days old: 80 days
                // since the last run is not due, 91 is.
                oByDays.AppInitDate = DateTime.Now.AddDays(-200);
                oByDays.LastRunDate = DateTime.Now.AddDays(-80);
                Assert.False(oByDays.IsDue);
                oByDays.LastRunDate = DateTime.Now.AddDays(-91);
                Assert.True(oByDays.IsDue);

                // Defer with no date suspends a due survey; Defer with a date already past, a day
                // ago here, lets it fall due again.
                oByDays.Defer();
                Assert.True(oByDays.IsDeferred);
                Assert.False(oByDays.IsDue);
                oByDays.Defer(DateTime.Now.AddDays(-1));
                Assert.True(oByDays.IsDue);
            }
            finally
            {
                Settings.Reload();
            }
        }

        static void ReadWebServiceUrl()
        {
            // The URL is passed back as domain data because this static callback runs inside the
            // other domain.
            AppDomain.CurrentDomain.SetData("url", WebService.Instance.Url);
        }

        [Fact]
        public void TheWebServiceAddressComesFromItsConfigurationFile()
        {
            string strFile = Path.Combine(Environment.CurrentDirectory, "SurveyServiceWSConfiguration.xml");
            using (new SavedFile(strFile))
            {
                // Written into the current directory, where the proxy is expected to read its
                // address; SavedFile puts back any earlier copy.
                File.WriteAllText(strFile, "<WSURLConfig><Url>http://127.0.0.1:8732/SurveyService.asmx</Url></WSURLConfig>");
                // The web service proxy starts Mono's web configuration, which then answers for the
                // application settings, so it is made in a domain of its own.
                AppDomain oDomain = AppDomain.CreateDomain("webservice", null, AppDomain.CurrentDomain.SetupInformation);
                try
                {
                    oDomain.DoCallBack(ReadWebServiceUrl);
                    Assert.Equal("http://127.0.0.1:8732/SurveyService.asmx", oDomain.GetData("url"));
                }
                finally
                {
                    // Unloading discards the web configuration that domain started.
                    AppDomain.Unload(oDomain);
                }
            }
        }

        [Fact]
        public void ScreenInformationIsGatheredInEveryFormWithoutHiddenProperties()
        {
            var oScreen = new ScreenInfo();
            var oList = PropertyGatherer.AsList(oScreen);
            // Each entry's name is the text before its first colon; these three screen properties
            // are the only entries.
            Assert.Equal(new[] { "MonitorCount", "Resolution", "VirtualScreenSize" }, oList.Select(s => s.Split(':')[0]).OrderBy(s => s));
            // AsString is the list joined by semicolons with one more at the end.
            Assert.Equal(string.Join(";", oList) + ";", PropertyGatherer.AsString(oScreen));
            Assert.Equal(System.Windows.Forms.SystemInformation.MonitorCount.ToString(), PropertyGatherer.AsDictionary(oScreen)["MonitorCount"]);
            XElement oXml = XElement.Parse(PropertyGatherer.AsXML(oScreen));
            Assert.Equal("Screen", oXml.Name.LocalName);
            Assert.Equal(oScreen.ToDictionary().Keys.OrderBy(k => k), oXml.Elements("Item").Select(e => (string)e.Attribute("Name")).OrderBy(k => k));

            // A property with no value is gathered as empty text.
            Assert.Equal("", (string)XElement.Parse(PropertyGatherer.AsXML(new NoValueInfo())).Element("Item").Attribute("Value"));
        }

        /// <summary>
        /// Its Value property returns null, used to check how a missing value is written to XML.
        /// </summary>
        class NoValueInfo : InfoSupplier
        {
            public override string Name { get { return "Empty"; } }
            public string Value { get { return null; } }
        }
    }
}
