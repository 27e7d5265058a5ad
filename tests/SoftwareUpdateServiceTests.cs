/*
 * Exercises the software update service as the desktop hosts it. Each test wraps a bare Control in
 * a UserInterfaceService, sites a ProductApplication in it and starts the service through Hosted.
 * It then drives the service through attach, attribute registration and activation operations, and
 * checks the host's registered applications, menu, commands and images. One test runs a full
 * DesktopForm and waits on its automatic check, and one calls IsVersionValid against a data
 * folder's watermark file. Every test runs inside a TestEnvironment, so the registry-backed
 * platform folders point at a temporary tree.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CalbeTro.Platform.Common;
using CalbeTro.Platform.Installation.SoftwareUpdates;
using CalbeTro.Platform.Installation.SoftwareUpdates.Model;
using CalbeTroPlatformInterfaces;
using CalbeTroPlatformUIInterfaces;
using Desktop;
using Xunit;

namespace CalbeTro.Tests
{
    /// <summary>
    /// Joins the "platform" collection, declared with parallelization off, because these tests
    /// change per-user registry values and process environment variables that other tests also
    /// read.
    /// </summary>
    [Collection("platform")]
    public class SoftwareUpdateServiceTests
    {
        /// <summary>
        /// The service sited in the stand-in desktop's host services and started, as the desktop does.
        /// </summary>
        static SoftwareUpdateService Hosted(UserInterfaceService oHost)
        {
            var oService = new SoftwareUpdateService();
            // Starting through the host sites the service. The first test calls Hosted a second
            // time on the same host and expects that new start to clear the applications
            // registered earlier.
            oHost.StartService(oService);
            return oService;
        }

        [Fact]
        public void AttachedApplicationsAreRegisteredAndStartupClearsThem()
        {
            using (var env = new TestEnvironment())
            using (var oWindow = new Control())
            {
                var oHost = new UserInterfaceService(oWindow);
                var oProduct = new ProductApplication { Site = oHost };
                SoftwareUpdateService oService = Hosted(oHost);
                // Attach returns a per-application context; the test later checks that a second
                // Attach for the same product returns this same object.
                ISBDService oContext = oService.Attach(oProduct);
                oContext.Startup();
                ((ISBDContextDependentService)oContext).RegisterAttributes(oProduct, (ISBDAttributes2)oProduct.Attributes);

                // The result is indexed by application name and then attribute name; the help file
                // value checked is the one RegisterAttributes recorded for the product just above.
                var oRegistered = new RegisteredApplicationsHelper().GetRegisteredApplications();
                Assert.Equal("Accounts.chm", oRegistered["Accounts"]["__DALRONO__DesktopHelpFileName"]);
                Assert.Same(oContext, oService.Attach(oProduct));

                // Starting another service on the same host is expected to empty the
                // registered-applications store, so one hosting's registrations do not carry into
                // the next.
                Hosted(oHost);
                Assert.Empty(new RegisteredApplicationsHelper().GetRegisteredApplications());
            }
        }

        [Fact]
        public void ActivationRegistersCheckForUpdatesOnceAndDeactivationRemovesIt()
        {
            using (var env = new TestEnvironment())
            using (var oWindow = new Control())
            {
                var oHost = new UserInterfaceService(oWindow);
                var oProduct = new ProductApplication { Site = oHost };
                oHost.ActiveApplication = oProduct;
                SoftwareUpdateService oService = Hosted(oHost);
                oService.RegisterAttributes(oProduct, (ISBDAttributes2)oProduct.Attributes);

                // Activation is sent twice on purpose: the assertions below expect one Help option
                // with one Check for Updates child, so a repeated activation must add nothing.
                oService.OnOperationInvoked(DALRONOOperationType.DALRONO_OP_ActivatedApplication, oProduct, null);
                oService.OnOperationInvoked(DALRONOOperationType.DALRONO_OP_ActivatedApplication, oProduct, null);

                var oMenu = (Options)oHost.Menu.Options;
                Option oHelp = Assert.Single(oMenu);
                Assert.Equal(SoftwareUpdateService.HELP, oHelp.Command.Name);
                Option oCheck = Assert.Single((Options)oHelp.Children);
                Assert.Equal("Check for &Updates", ((ISBDCommandButton)oCheck.Command).Caption);
                Assert.Same(oProduct, oCheck.Command.Application);
                // Exactly three commands are expected after two activations; a duplicate
                // registration would raise this count.
                Assert.Equal(3, oHost.Commands.Cast<ISBDCommand>().Count());
                Assert.True(oHost.Images.Images.ContainsKey(SoftwareUpdateService.CHECKFORUPDATES));

                object oBefore = null;
                // A host-owned option is added after Help so deactivation can be shown to remove
                // only the service's child, leaving Help and the host option in that order.
                oMenu.Add(new CalbeTroPlatformUI.CCommandButton { Name = "HostOption" }, ref oBefore);
                oService.OnOperationInvoked(DALRONOOperationType.DALRONO_OP_DeactivatedApplication, oProduct, null);
                Assert.Equal(new[] { SoftwareUpdateService.HELP, "HostOption" }, oMenu.Select(o => o.Command.Name));
                Assert.Empty((Options)oHelp.Children);

                // Reactivating after deactivation puts exactly one child back under the same Help
                // option.
                oService.OnOperationInvoked(DALRONOOperationType.DALRONO_OP_ActivatedApplication, oProduct, null);
                Assert.Single((Options)oHelp.Children);
            }
        }

        [Fact]
        public void TheDesktopsAutomaticCheckCountsAFailedCheckAndFindsNoUpdates()
        {
            using (var env = new TestEnvironment())
            using (var oDesktop = new DesktopForm())
            {
                // The settings are stored before the desktop starts, so the check it starts reads
                // DisplayConfirmation as false.
                new SoftwareUpdateServiceSettingsHelper().SetSoftwareUpdateServiceSettings(new SoftwareUpdateFacadeSettings { DisplayConfirmation = false });
                // The exception log is redirected into the test root. The earlier value is kept in
                // strSaved and restored in the finally block, and setting null there removes the
                // variable if it was unset.
                string strLog = Path.Combine(env.Root, "exceptions.log"), strSaved = Environment.GetEnvironmentVariable("CALBETRO_EXCEPTION_LOG");
                Environment.SetEnvironmentVariable("CALBETRO_EXCEPTION_LOG", strLog);
                var oInvoked = new List<string>();
                // Records each command the desktop UI invokes, so the wait below can see whether
                // UPDATESFOUND ever ran.
                oDesktop.UI.Invoked += c => oInvoked.Add(c.Name);
                try
                {
                    oDesktop.Start();
                    DateTime tEnd = DateTime.Now.AddSeconds(20);
                    // Waits up to 20 seconds, in 20 ms steps, until UPDATESFOUND runs or the log
                    // mentions RunWorkerCompleted. DoEvents lets completion work posted to the UI
                    // thread run while this thread waits.
                    while (!oInvoked.Contains(SoftwareUpdateService.UPDATESFOUND) && !(File.Exists(strLog) && File.ReadAllText(strLog).Contains("RunWorkerCompleted")) && DateTime.Now < tEnd)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(20);
                    }
                    Assert.DoesNotContain(SoftwareUpdateService.UPDATESFOUND, oInvoked);
                    // No UpdateServerFixture is started here, and the logged RunWorkerCompleted
                    // entry is what the test counts as a failed check.
                    Assert.Contains("RunWorkerCompleted", File.ReadAllText(strLog));
                }
                finally
                {
                    Environment.SetEnvironmentVariable("CALBETRO_EXCEPTION_LOG", strSaved);
                    oDesktop.Stop();
                }
            }
        }

        [Fact]
        public void IsVersionValidComparesWithTheDataFoldersWatermark()
        {
            using (var env = new TestEnvironment())
            {
                var oService = new SoftwareUpdateService();
                string strData = env.Make("company");
                string strWatermark = Path.Combine(strData, SoftwareUpdateService.WATERMARK_FILENAME);

                // With no watermark yet, the version is accepted and written as the file's first
                // line.
                Assert.True(oService.IsVersionValid(strData, "1.2"));
                Assert.Equal("1.2", File.ReadAllLines(strWatermark)[0]);
                Assert.True(oService.IsVersionValid(strData, "1.2"));
                Assert.True(oService.IsVersionValid(strData, "1.3"));
                Assert.Equal("1.3", File.ReadAllLines(strWatermark)[0]);
                // Trace: 1.2 is accepted and written, 1.2 again is accepted, 1.3 is accepted and
                // replaces it, then 1.2.9 is older than 1.3, so it is refused and the watermark
                // stays 1.3.
                Assert.False(oService.IsVersionValid(strData, "1.2.9"));
                Assert.Equal("1.3", File.ReadAllLines(strWatermark)[0]);
                // An empty data folder path is refused outright.
                Assert.False(oService.IsVersionValid(string.Empty, "1.2"));
            }
        }
    }
}
