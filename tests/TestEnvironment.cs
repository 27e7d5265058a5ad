/*
 * Supplies the fixtures the platform tests share. TestEnvironment swaps the Local and DataRoot
 * values under the platform registry key for folders in a unique temporary root, and restores them
 * on dispose. SavedFile snapshots a file's bytes so a test may overwrite it. PlatformCollection
 * names the non-parallel collection the tests join, and the assembly attribute turns parallel runs
 * off across collections too.
 */
using System;
using System.IO;
using Microsoft.Win32;
using CalbeTro.Platform.Persistence;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace CalbeTro.Tests
{
    /// <summary>
    /// Points the platform's folders (the Persistence keys) at a fresh temporary folder, and
    /// puts back the user's own values afterwards.
    /// </summary>
    public class TestEnvironment : IDisposable
    {
        /// <summary>
        /// Each name is both a registry value under PLATFORM_KEY and the subfolder made for it
        /// under Root.
        /// </summary>
        static readonly string[] Names = { "Local", "DataRoot" };
        /// <summary>
        /// A new GUID per instance keeps roots apart; format N gives 32 hex digits without dashes.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "calbetro-test-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Indexed like Names; null means the value was absent, so Dispose deletes it rather than
        /// writing it back.
        /// </summary>
        readonly object[] _oSaved = new object[Names.Length];

        public TestEnvironment()
        {
            using (RegistryKey oKey = Registry.CurrentUser.CreateSubKey(PersistenceHelper.PLATFORM_KEY))
            {
                for (int i = 0; i < Names.Length; i++)
                {
                    // Read before the overwrite so Dispose can restore the user's value.
                    _oSaved[i] = oKey.GetValue(Names[i]);
                    oKey.SetValue(Names[i], Make(Names[i]));
                }
            }
        }

        public string Make(params string[] parts)
        {
            // With no parts, the inner Combine gives an empty string, so Make creates and returns
            // Root itself.
            string strPath = Path.Combine(Root, Path.Combine(parts));
            Directory.CreateDirectory(strPath);
            return strPath;
        }

        public void Dispose()
        {
            using (RegistryKey oKey = Registry.CurrentUser.CreateSubKey(PersistenceHelper.PLATFORM_KEY))
            {
                for (int i = 0; i < Names.Length; i++)
                {
                    if (_oSaved[i] == null) oKey.DeleteValue(Names[i], false); else oKey.SetValue(Names[i], _oSaved[i]);
                }
            }
            // An IOException from the delete, such as from a file still in use, is swallowed so
            // disposal does not throw after the registry is restored.
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }
    }

    /// <summary>
    /// Keeps a file's content; disposing puts it back, or deletes the file where there was none.
    /// </summary>
    public sealed class SavedFile : IDisposable
    {
        readonly string _strPath;
        readonly byte[] _oContent;

        public SavedFile(string strPath)
        {
            _strPath = strPath;
            // Null marks a file that did not exist, which Dispose then deletes.
            _oContent = File.Exists(strPath) ? File.ReadAllBytes(strPath) : null;
        }

        public void Dispose()
        {
            if (_oContent == null) File.Delete(_strPath); else File.WriteAllBytes(_strPath, _oContent);
        }
    }

    [Xunit.CollectionDefinition("platform", DisableParallelization = true)]
    public class PlatformCollection { }
}
