/*
 * Runs Visual Basic modules through Engine and checks what they do to a host object registered
 * under a global name. Each test adds objects, references and code, then calls Run; Reset clears
 * them so a new round can reuse the same names. The library test compiles a real DLL with Roslyn
 * into a folder, so the engine has to find it through BasePath.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.VisualBasic;
using Microsoft.Vsa;
using Sage.Common.ScriptEngine;
using Xunit;

namespace CalbeTro.Tests
{
    /// <summary>
    /// Host object handed to scripts. Each Record call appends its text to Calls, so a test can
    /// read back what ran and in what order.
    /// </summary>
    public class ScriptHost
    {
        public readonly List<string> Calls = new List<string>();
        public void Record(string text) { Calls.Add(text); }
    }

    public class ScriptEngineTests
    {
        /// <summary>
        /// Test module: main records "main", and Add records its string followed by a + 1. So
        /// Add(41, "answer ") records "answer 42".
        /// </summary>
        const string Module = "Module Orders\n  Sub main()\n    Host.Record(\"main\")\n  End Sub\n  Sub Add(a As Integer, b As String)\n    Host.Record(b & (a + 1))\n  End Sub\nEnd Module\n";

        [Fact]
        public void AScriptCallsItsHostObject()
        {
            var oHost = new ScriptHost();
            using (var oEngine = new Engine())
            {
                // The host is exposed under the global name Host, which is the name the module
                // code calls.
                oEngine.AddObject("Host", typeof(ScriptHost).FullName, oHost);
                oEngine.AddCode("Orders", Module);
                // Run with only a module name calls its main. The longer form names the method and
                // passes its arguments in order.
                Assert.True(oEngine.Run("Orders"));
                Assert.True(oEngine.Run("Orders", "Add", new object[] { 41, "answer " }));
                Assert.Equal(new[] { "main", "answer 42" }, oHost.Calls);

                // After Reset the same global name takes a new object.
                oEngine.Reset();
                var oNext = new ScriptHost();
                oEngine.AddObject("Host", typeof(ScriptHost).FullName, oNext);
                oEngine.AddCode("Orders", Module);
                Assert.True(oEngine.Run("Orders"));
                // Only oNext sees the call made after Reset.
                Assert.Equal(new[] { "main" }, oNext.Calls);
            }
        }

        [Fact]
        public void ACompileErrorIsReportedAndTheRunFails()
        {
            using (var oEngine = new Engine())
            {
                // The third line of this source ends in an incomplete expression, so compilation
                // fails before anything runs.
                oEngine.AddCode("Orders", "Module Orders\n  Sub main()\n    Dim x As Integer = \"text\" +\n  End Sub\nEnd Module\n");
                Assert.False(oEngine.Run("Orders"));
                IVsaError oError = (IVsaError)Assert.Single(oEngine.Errors);
                Assert.Equal(3, oError.Line);
                Assert.False(string.IsNullOrEmpty(oError.Description));
            }
        }

        [Fact]
        public void AScriptCallsALibraryFoundThroughBasePath()
        {
            using (var env = new TestEnvironment())
            {
                string strFolder = env.Make("scriptbase");
                // Builds a library with one shared function that subtracts 20, referencing only
                // the core library, so Net(120) returns 100.
                var oLibrary = VisualBasicCompilation.Create("Pricing",
                    new[] { VisualBasicSyntaxTree.ParseText("Public Class Prices\n  Public Shared Function Net(gross As Integer) As Integer\n    Return gross - 20\n  End Function\nEnd Class\n") },
                    new[] { MetadataReference.CreateFromFile(typeof(object).Assembly.Location) }, new VisualBasicCompilationOptions(OutputKind.DynamicallyLinkedLibrary));
                Assert.True(oLibrary.Emit(Path.Combine(strFolder, "Pricing.dll")).Success);

                var oHost = new ScriptHost();
                using (var oEngine = new Engine())
                {
                    oEngine.BasePath = strFolder;
                    // The file name has no folder; the engine resolves it against the BasePath set
                    // just before.
                    Assert.True(oEngine.AddReference("Pricing", "Pricing.dll"));
                    oEngine.AddObject("Host", typeof(ScriptHost).FullName, oHost);
                    oEngine.AddCode("Orders", "Module Orders\n  Sub main()\n    Host.Record(\"net \" & Prices.Net(120))\n  End Sub\nEnd Module\n");
                    Assert.True(oEngine.Run("Orders"));
                    Assert.Equal(new[] { "net 100" }, oHost.Calls);
                }
            }
        }

        [Fact]
        public void UnknownReferencesFailAndResetRemovesTheItems()
        {
            var oHost = new ScriptHost();
            using (var oEngine = new Engine())
            {
                // A reference that cannot be found returns false rather than throwing, while a
                // framework assembly name returns true.
                Assert.False(oEngine.AddReference("Missing", "No.Such.Assembly.dll"));
                Assert.True(oEngine.AddReference("Forms", "System.Windows.Forms.dll"));
                oEngine.Reset();

                oEngine.AddObject("Host", typeof(ScriptHost).FullName, oHost);
                oEngine.AddCode("Orders", Module);
                Assert.True(oEngine.Run("Orders"));
                oEngine.Reset();
                oEngine.AddObject("Recorder", typeof(ScriptHost).FullName, oHost);
                oEngine.AddCode("Other", "Module Other\n  Sub main()\n    Recorder.Record(\"other\")\n  End Sub\nEnd Module\n");
                Assert.True(oEngine.Run("Other"));
                // Orders was added before the last Reset, so running it now throws
                // TypeLoadException instead of returning false.
                Assert.Throws<TypeLoadException>(() => oEngine.Run("Orders"));
                // Both runs record on the same host, once under each global name.
                Assert.Equal(new[] { "main", "other" }, oHost.Calls);
            }
        }
    }
}
