/*
 * Exercises the helpers the other tests build on: the encrypted shared-data store, the proxy read
 * from it, the installer runner and the help-file lookup. Every test but the help-file one runs
 * inside a disposable TestEnvironment. Values are written with SharedDataHelper.Serialise and read
 * back by fresh helpers, so the assertions check what was stored, not what one helper holds in
 * memory. WriteInstaller makes small shell scripts with chosen exit codes and is also used by the
 * facade tests.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using CalbeTro.Platform.Common;
using CalbeTro.Platform.Installation.Install;
using CalbeTro.Platform.Installation.SoftwareUpdates.Model;
using CalbeTroPlatformUI;
using Xunit;

namespace CalbeTro.Tests
{
    /// <summary>
    /// xUnit runs tests in the "platform" collection one after another, not in parallel, so tests
    /// that touch the same stored settings do not overlap.
    /// </summary>
    [Collection("platform")]
    public class FoundationTests
    {
        [Fact]
        public void SharedDataIsStoredEncryptedAndReadBackByANewHelper()
        {
            using (var env = new TestEnvironment())
            {
                var oHelper = new SharedDataHelper();
                oHelper.SetValue("PLAINVALUEKEY", "the-secret-value");
                oHelper.Serialise();

                // A second helper is created so the value has to come back from the serialised
                // file, not from the first helper's dictionary.
                Assert.Equal("the-secret-value", new SharedDataHelper().GetValue("PLAINVALUEKEY"));
                // The raw file is read as text. The key must appear in it but the stored value
                // must not, so keys are written plainly and values are not.
                string strFile = Encoding.UTF8.GetString(File.ReadAllBytes(oHelper.GetPath()));
                Assert.Contains("PLAINVALUEKEY", strFile);
                Assert.DoesNotContain("the-secret-value", strFile);

                // A value that cannot be encrypted is refused, not kept in plain form.
                Assert.ThrowsAny<Exception>(() => oHelper.SetValue("UNSERIALISABLE", new Stopwatch()));
                // The failed set leaves no entry behind under that key.
                Assert.False(oHelper.SharedData.ContainsKey("UNSERIALISABLE"));

                // A file holding any other type is not read.
                using (FileStream oFile = File.Create(oHelper.GetPath()))
                    new BinaryFormatter().Serialize(oFile, new Dictionary<string, object> { { "OTHER", new StringBuilder("x") } });
                // A fresh helper over a file holding a dictionary with an unexpected value type
                // ends up with an empty SharedData rather than throwing.
                Assert.Empty(new SharedDataHelper().SharedData);
            }
        }

        [Fact]
        public void ProxyComesFromTheAdvancedProxyKeysOnlyWhenTheyAreSet()
        {
            using (var env = new TestEnvironment())
            {
                // With no proxy keys stored, no proxy is returned.
                Assert.Null(new ProxySettingsHelper().GetWebProxy());

                var oHelper = new SharedDataHelper();
                oHelper.SetValue(SharedDataHelper.USE_PROXY_KEY, true);
                oHelper.SetValue(SharedDataHelper.PROXY_ADDRESS_KEY, "http://127.0.0.1:3128");
                oHelper.SetValue(SharedDataHelper.USE_PROXY_CREDENTIALS_KEY, true);
                oHelper.SetValue(SharedDataHelper.PROXY_USERNAME_KEY, "user");
                oHelper.SetValue(SharedDataHelper.PROXY_PASSWORD_KEY, "pass");
                // All five proxy keys are saved before a new ProxySettingsHelper reads them, so
                // both the address and the credentials come from the store.
                oHelper.Serialise();

                var oProxy = (WebProxy)new ProxySettingsHelper().GetWebProxy();
                Assert.Equal(new Uri("http://127.0.0.1:3128"), oProxy.Address);
                var oCredential = (NetworkCredential)oProxy.Credentials;
                Assert.Equal("user", oCredential.UserName);
                Assert.Equal("pass", oCredential.Password);
            }
        }

        /// <summary>
        /// Writes an executable shell script into strFolder and returns its path. Given a marker
        /// file, the script appends its own name to that file before exiting, which lets a test
        /// read back the order in which scripts ran. For example, WriteInstaller(dir, "bad.sh", 3)
        /// yields a script that only exits with 3.
        /// </summary>
        internal static string WriteInstaller(string strFolder, string strName, int iExitCode, string strMarker = null)
        {
            string strPath = Path.Combine(strFolder, strName);
            File.WriteAllText(strPath, "#!/bin/sh\n" + (strMarker == null ? "" : "echo " + strName + " >> '" + strMarker + "'\n") + "exit " + iExitCode + "\n");
            // chmod is waited for, so the script is executable before anything tries to start it.
            Process.Start("chmod", "+x '" + strPath + "'").WaitForExit();
            return strPath;
        }

        [Fact]
        public void InstallRunsTheInstallerAndMovesOnlyASuccessfulOne()
        {
            using (var env = new TestEnvironment())
            {
                var oController = new InstallController { InstallationRepository = env.Make("install"), InstalledRepository = env.Make("installed") };
                WriteInstaller(oController.InstallationRepository, "good.sh", 0);
                WriteInstaller(oController.InstallationRepository, "bad.sh", 3);
                // This script sits in the environment root, one level above the installation
                // repository, and is reached only through a "../" file name.
                WriteInstaller(env.Root, "outside.sh", 0);

                // Exit code 0 counts as success and moves the script to InstalledRepository. A
                // non-zero code, or a path that leaves the installation repository, returns false
                // and leaves the file where it was.
                Assert.True(oController.Install(new SoftwareUpdateTicket { Filename = "good.sh" }));
                Assert.False(oController.Install(new SoftwareUpdateTicket { Filename = "bad.sh" }));
                Assert.False(oController.Install(new SoftwareUpdateTicket { Filename = "../outside.sh" }));

                Assert.True(File.Exists(Path.Combine(oController.InstalledRepository, "good.sh")));
                Assert.True(File.Exists(Path.Combine(oController.InstallationRepository, "bad.sh")));
                Assert.True(File.Exists(Path.Combine(env.Root, "outside.sh")));
                // Each of the three outcomes is written to the log file in InstalledRepository.
                string strLog = File.ReadAllText(Path.Combine(oController.InstalledRepository, "installedsoftwareupdates.log"));
                Assert.Contains("Install completed for", strLog);
                Assert.Contains("ExitCode = 3", strLog);
                Assert.Contains("outside the installation repository", strLog);

                // Logging into a missing folder does not throw to the caller.
                oController.InstalledRepository = Path.Combine(env.Root, "missing");
                Assert.False(oController.Install(new SoftwareUpdateTicket { Filename = "../outside.sh" }));
            }
        }

        [Fact]
        public void HelpFilePathComesFromTheApplicationAttributes()
        {
            var oAttributes = new SimpleAttributes();
            string strDirectory = Path.GetDirectoryName(typeof(HelpFileHelper).Assembly.Location);
            // Without a help-file attribute, the default file name is joined to the folder of the
            // assembly that holds HelpFileHelper.
            Assert.Equal(Path.Combine(strDirectory, "Sage_help.chm"), HelpFileHelper.GetHelpFilePath(oAttributes));

            object oName = "Accounts.chm";
            // Add takes its value by ref, so the name is held in an object local first.
            oAttributes.Add(HelpFileHelper.ATTRIB_HELP_FILE_NAME, ref oName);
            Assert.Equal(Path.Combine(strDirectory, "Accounts.chm"), HelpFileHelper.GetHelpFilePath(oAttributes));
        }
    }
}
