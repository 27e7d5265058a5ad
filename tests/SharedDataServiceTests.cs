/*
 * Drives SharedDataService hosted by a UserInterfaceService, both directly and through the
 * settings dialog CommonOptionsForm. Each test starts a service on a host built over a bare
 * Control and writes or changes values. It then reads them back through a new service, the same
 * service or ProxySettingsHelper, so the dialog is judged by what it stores. UseDialog opens the
 * form, applies one change and closes it with OK or Cancel. The last test instead raises the
 * activation operation on the service and inspects the menu it builds.
 */
using System;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using CalbeTro.Platform.Common;
using CalbeTro.Platform.SharedData;
using CalbeTroPlatformInterfaces;
using Desktop;
using Xunit;

namespace CalbeTro.Tests
{
    [Collection("platform")]
    public class SharedDataServiceTests
    {
        /// <summary>
        /// Every service in these tests is started through its host before any value is set or
        /// read.
        /// </summary>
        static SharedDataService Hosted(UserInterfaceService oHost)
        {
            var oService = new SharedDataService();
            oHost.StartService(oService);
            return oService;
        }

        /// <summary>
        /// SetValue takes the value by ref, so it goes through the parameter; this lets callers
        /// pass literals.
        /// </summary>
        static void Set(ISBDSharedDataService oService, string strKey, object oValue)
        {
            oService.SetValue(strKey, ref oValue);
        }

        static T Find<T>(Control oParent, string strName) where T : Control
        {
            // Searches all nested controls. Single throws if the name matches no control or more
            // than one, so a renamed control fails the test at once.
            return (T)oParent.Controls.Find(strName, true).Single();
        }

        /// <summary>
        /// Shows the settings dialog over the service as ShowCommonOptionsForm builds it, lets
        /// the test change it, then presses OK or Cancel.
        /// </summary>
        static void UseDialog(SharedDataService oService, Action<CommonOptionsForm> oChange, bool bOK = true)
        {
            using (var oForm = new CommonOptionsForm(oService) { ShowSoftwareUpdatesTab = true })
            {
                // DoEvents lets the messages queued by showing the form run before the test
                // touches its controls.
                oForm.Show();
                Application.DoEvents();
                oChange(oForm);
                // The click goes through the button itself, so the form's OK or Cancel handling
                // runs as it would for a user. The second DoEvents processes what the click queued
                // before the form is disposed.
                Find<Button>(oForm, bOK ? "oOKButton" : "oCancelButton").PerformClick();
                Application.DoEvents();
            }
        }

        [Fact]
        public void ValuesAreKeptAcrossServiceInstances()
        {
            using (var env = new TestEnvironment())
            using (var oWindow = new Control())
            {
                SharedDataService oService = Hosted(new UserInterfaceService(oWindow));
                Set(oService, "COMPANY", "Acme Ltd");
                Assert.Contains("COMPANY", oService.GetKeys());
                // The first service is shut down before a second one is started on a new host.
                oService.Shutdown();

                SharedDataService oNext = Hosted(new UserInterfaceService(oWindow));
                Assert.Equal("Acme Ltd", oNext.GetValue("COMPANY"));
                // After the restart, the key set here is the only key found.
                Assert.Equal(new[] { "COMPANY" }, oNext.GetKeys());
            }
        }

        [Fact]
        public void TheDialogsUpdateChoicesAreSavedAndLoadedBack()
        {
            using (var env = new TestEnvironment())
            using (var oWindow = new Control())
            {
                SharedDataService oService = Hosted(new UserInterfaceService(oWindow));
                // Both dialog tests give these three keys empty strings before the form is opened.
                foreach (string strKey in new[] { "SAGEHOST", "SAGEUSERNAME", "SAGEPASSWORD" })
                    Set(oService, strKey, string.Empty);
                // Each entry is a radio button name, then the AUTOCHECK, AUTODOWNLOAD and
                // AUTOINSTALL values expected after choosing it and pressing OK.
                var oChoices = new[]
                {
                    Tuple.Create("oManualRadioButton", false, false, false),
                    Tuple.Create("oAskDownloadAskInstallRadioButton", true, false, false),
                    Tuple.Create("oSilentDownloadAskInstallRadioButton", true, true, false),
                    Tuple.Create("oSilentDownloadSilentInstallRadioButton", true, true, true)
                };
                foreach (var oChoice in oChoices)
                {
                    UseDialog(oService, f => Find<RadioButton>(f, oChoice.Item1).Checked = true);
                    Assert.Equal(new object[] { oChoice.Item2, oChoice.Item3, oChoice.Item4 },
                        new[] { oService.GetValue("AUTOCHECK"), oService.GetValue("AUTODOWNLOAD"), oService.GetValue("AUTOINSTALL") });
                    // Reopening the dialog and cancelling checks that the saved choice is the one
                    // selected when the form loads.
                    UseDialog(oService, f => Assert.True(Find<RadioButton>(f, oChoice.Item1).Checked), false);
                }

                UseDialog(oService, f => Find<RadioButton>(f, "oAskDownloadAskInstallRadioButton").Checked = true, false);
                // Cancel stores nothing. AUTOINSTALL keeps the true written by the last loop
                // choice, although the cancelled choice would have made it false.
                Assert.Equal(true, oService.GetValue("AUTOINSTALL"));
            }
        }

        [Fact]
        public void TheNetworkTabsProxyIsTheOneTheProgramUses()
        {
            using (var env = new TestEnvironment())
            using (var oWindow = new Control())
            {
                SharedDataService oService = Hosted(new UserInterfaceService(oWindow));
                foreach (string strKey in new[] { "SAGEHOST", "SAGEUSERNAME", "SAGEPASSWORD" })
                    Set(oService, strKey, string.Empty);
                UseDialog(oService, f =>
                {
                    Find<RadioButton>(f, "oProxySettingsRadioButton").Checked = true;
                    Find<MaskedTextBox>(f, "oProxyAddressTextBox").Text = "http://127.0.0.1:3128";
                    Find<CheckBox>(f, "oProxyCredentialsCheckBox").Checked = true;
                    // Switching to browser settings and back must leave the credential fields
                    // usable, because the credentials box stays checked.
                    Find<RadioButton>(f, "oBrowserSettingsRadioButton").Checked = true;
                    Find<RadioButton>(f, "oProxySettingsRadioButton").Checked = true;
                    Assert.True(Find<MaskedTextBox>(f, "oProxyUsernameTextBox").Enabled);
                    Find<MaskedTextBox>(f, "oProxyUsernameTextBox").Text = "proxyuser";
                    Find<MaskedTextBox>(f, "oProxyPasswordTextBox").Text = "secret";
                    // The password box masks its input with '*'.
                    Assert.Equal('*', Find<MaskedTextBox>(f, "oProxyPasswordTextBox").PasswordChar);
                });

                // The proxy is read through ProxySettingsHelper, not the dialog, so the values the
                // form saved on OK are the ones the program's web requests get.
                var oProxy = (WebProxy)new ProxySettingsHelper().GetWebProxy();
                Assert.Equal(new Uri("http://127.0.0.1:3128"), oProxy.Address);
                Assert.Equal("proxyuser", ((NetworkCredential)oProxy.Credentials).UserName);
                Assert.Equal("secret", ((NetworkCredential)oProxy.Credentials).Password);
            }
        }

        [Fact]
        public void ActivationRegistersToolsSettingsOnce()
        {
            using (var env = new TestEnvironment())
            using (var oWindow = new Control())
            {
                var oHost = new UserInterfaceService(oWindow);
                var oProduct = new ProductApplication { Site = oHost };
                oHost.ActiveApplication = oProduct;
                SharedDataService oService = Hosted(oHost);

                oService.OnOperationInvoked(DALRONOOperationType._dalrono_op_ActivatedApplication, oProduct, null);
                // Activation is raised twice on purpose: the menu must still hold one Tools entry
                // with one settings child.
                oService.OnOperationInvoked(DALRONOOperationType._dalrono_op_ActivatedApplication, oProduct, null);

                Option oTools = Assert.Single((Options)oHost.Menu.Options);
                Assert.Equal(SharedDataService.TOOLS, oTools.Command.Name);
                Option oSettings = Assert.Single((Options)oTools.Children);
                Assert.Equal(CalbeTro.Platform.DotNet.DesktopCommands.CommonOptions, oSettings.Command.Name);
            }
        }
    }
}
