using System;
using System.IO;
using Microsoft.Win32;
using CalbeTro.Platform.Persistence;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace CalbeTro.Tests
{
    /// <summary>
    /// Points the platform's folders (the Persistence keys) at a fresh temporary folder.
    /// </summary>
    public class TestEnvironment : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "calbetro-test-" + Guid.NewGuid().ToString("N"));

        public TestEnvironment()
        {
            Directory.CreateDirectory(Path.Combine(Root, "local"));
            Directory.CreateDirectory(Path.Combine(Root, "data"));
            using (RegistryKey oKey = Registry.CurrentUser.CreateSubKey(PersistenceHelper.PLATFORM_KEY))
            {
                oKey.SetValue("Local", Path.Combine(Root, "local"));
                oKey.SetValue("DataRoot", Path.Combine(Root, "data"));
            }
        }

        public string Make(params string[] parts)
        {
            string strPath = Path.Combine(Root, Path.Combine(parts));
            Directory.CreateDirectory(strPath);
            return strPath;
        }

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(PersistenceHelper.PLATFORM_KEY, false);
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }
    }

    [Xunit.CollectionDefinition("platform", DisableParallelization = true)]
    public class PlatformCollection { }
}
