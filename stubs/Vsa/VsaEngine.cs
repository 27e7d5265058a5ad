// Stand-in for Microsoft's Visual Basic script engine (Microsoft.VisualBasic.Vsa.VsaEngine). It
// compiles the code items as Visual Basic under the root namespace with Roslyn, makes each global
// item a read-only property that asks the site for its instance, resolves references to
// assemblies (under ApplicationBase first), reports compile errors to the site, and loads the
// compiled assembly on Run (which a running engine refuses until it is reset), its references
// from the paths they were resolved to.
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.VisualBasic;
using Microsoft.Vsa;

namespace Microsoft.VisualBasic.Vsa
{
    public class VsaEngine : IVsaEngine
    {
        private static readonly ConcurrentDictionary<string, IVsaSite> sites = new ConcurrentDictionary<string, IVsaSite>();
        private static readonly ConcurrentDictionary<string, string> referencePaths = new ConcurrentDictionary<string, string>();
        private readonly Dictionary<string, object> options = new Dictionary<string, object>();
        private readonly ItemList items;
        private byte[] image;

        static VsaEngine()
        {
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
            {
                string path;
                return referencePaths.TryGetValue(new AssemblyName(args.Name).Name, out path) ? Assembly.LoadFrom(path) : null;
            };
        }

        public VsaEngine()
        {
            items = new ItemList(this);
        }

        public string RootMoniker { get; set; }
        public string RootNamespace { get; set; }
        public IVsaSite Site { get; set; }
        public IVsaItems Items { get { return items; } }
        public Assembly Assembly { get; private set; }

        /// <summary>
        /// The instance of a global item, for the code the engine generates.
        /// </summary>
        public static object GetGlobal(string moniker, string name)
        {
            return sites[moniker].GetGlobalInstance(name);
        }

        public void InitNew()
        {
            sites[RootMoniker] = Site;
            options["ApplicationBase"] = AppDomain.CurrentDomain.BaseDirectory;
        }

        /// <summary>
        /// Here an option name that was never set throws KeyNotFoundException, and SetOption
        /// accepts any name, whereas the Microsoft.Vsa engine throws VsaException for an option it
        /// does not support.
        /// </summary>
        public object GetOption(string name) { return options[name]; }

        public void SetOption(string name, object value) { options[name] = value; }

        internal string ApplicationBase { get { return (string)options["ApplicationBase"]; } }

        /// <summary>
        /// Compile here does not check whether the engine is running, whereas the Microsoft.Vsa
        /// engine refuses to compile while it runs and throws VsaException.
        /// </summary>
        public bool Compile()
        {
            var trees = new List<SyntaxTree>();
            var paths = new HashSet<string> { typeof(object).Assembly.Location, typeof(Uri).Assembly.Location,
                Path.Combine(Path.GetDirectoryName(typeof(object).Assembly.Location), "Microsoft.VisualBasic.dll"), typeof(VsaEngine).Assembly.Location };
            var globals = new StringBuilder("Public Module VsaGlobals\n");
            foreach (Item item in items.List)
            {
                if (item is CodeItem)
                    trees.Add(VisualBasicSyntaxTree.ParseText(((CodeItem)item).SourceText ?? string.Empty, path: item.Name));
                else if (item is ReferenceItem && ((ReferenceItem)item).Path != null)
                    paths.Add(((ReferenceItem)item).Path);
                else if (item is GlobalItem)
                {
                    object instance = Site.GetGlobalInstance(item.Name);
                    if (instance != null)
                        paths.Add(instance.GetType().Assembly.Location);
                    globals.AppendFormat("Public ReadOnly Property {0} As {1}\nGet\nReturn CType(Microsoft.VisualBasic.Vsa.VsaEngine.GetGlobal(\"{2}\", \"{0}\"), {1})\nEnd Get\nEnd Property\n",
                        item.Name, ((GlobalItem)item).TypeString, RootMoniker);
                }
            }
            trees.Add(VisualBasicSyntaxTree.ParseText(globals.Append("End Module\n").ToString()));

            var compilation = VisualBasicCompilation.Create("Script" + Guid.NewGuid().ToString("N"), trees,
                paths.Select(p => (MetadataReference)MetadataReference.CreateFromFile(p)),
                new VisualBasicCompilationOptions(OutputKind.DynamicallyLinkedLibrary, rootNamespace: RootNamespace ?? string.Empty));
            using (var stream = new MemoryStream())
            {
                var result = compilation.Emit(stream);
                foreach (Diagnostic diagnostic in result.Diagnostics.Where(d => d.Severity == DiagnosticSeverity.Error))
                {
                    if (!Site.OnCompilerError(new VsaError(diagnostic)))
                        break;
                }
                image = result.Success ? stream.ToArray() : null;
                return result.Success;
            }
        }

        public void Run()
        {
            if (image == null)
                throw new VsaException("The engine has not been compiled");
            if (Assembly != null)
                throw new VsaException("The engine is already running");
            foreach (ReferenceItem item in items.List.OfType<ReferenceItem>().Where(r => r.Path != null))
                referencePaths[AssemblyName.GetAssemblyName(item.Path).Name] = item.Path;
            Assembly = Assembly.Load(image);
        }

        public void Reset()
        {
            Assembly = null;
        }

        /// <summary>
        /// Stops the engine and lets go of its compiled code, items and site.
        /// </summary>
        public void Close()
        {
            // Nothing here marks the engine as closed, so InitNew, Compile and Run still work
            // afterwards, unlike the Microsoft.Vsa engine, which throws VsaException for any use
            // after Close.
            Reset();
            image = null;
            items.List.Clear();
            IVsaSite site;
            sites.TryRemove(RootMoniker, out site);
        }

        private class VsaError : IVsaError
        {
            private readonly Diagnostic diagnostic;
            public VsaError(Diagnostic diagnostic) { this.diagnostic = diagnostic; }
            public string Description { get { return diagnostic.GetMessage(); } }
            public int Line { get { return diagnostic.Location.GetLineSpan().StartLinePosition.Line + 1; } }
            public override string ToString() { return diagnostic.ToString(); }
        }

        private class ItemList : IVsaItems
        {
            internal readonly List<Item> List = new List<Item>();
            private readonly VsaEngine engine;
            public ItemList(VsaEngine engine) { this.engine = engine; }
            public int Count { get { return List.Count; } }
            public void Remove(int index) { List.RemoveAt(index); }

            public IVsaItem CreateItem(string name, VsaItemType itemType, VsaItemFlag itemFlag)
            {
                Item item = itemType == VsaItemType.Code ? new CodeItem() : itemType == VsaItemType.AppGlobal ? (Item)new GlobalItem() : new ReferenceItem(engine);
                item.Name = name;
                List.Add(item);
                return item;
            }
        }

        private class Item : IVsaItem
        {
            public string Name { get; set; }
        }

        private class CodeItem : Item, IVsaCodeItem
        {
            public string SourceText { get; set; }
        }

        private class GlobalItem : Item, IVsaGlobalItem
        {
            public string TypeString { get; set; }
        }

        private class ReferenceItem : Item, IVsaReferenceItem
        {
            private readonly VsaEngine engine;
            private string assemblyName;
            internal string Path;

            public ReferenceItem(VsaEngine engine) { this.engine = engine; }

            /// <summary>
            /// Resolved as a file (under ApplicationBase, as given, or in the runtime's folder) or
            /// a loaded assembly's name; a name that resolves to nothing throws VsaException.
            /// </summary>
            public string AssemblyName
            {
                get { return assemblyName; }
                set
                {
                    string based = System.IO.Path.Combine(engine.ApplicationBase, value);
                    string runtime = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(object).Assembly.Location), value);
                    Assembly loaded = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name + ".dll" == value || a.GetName().Name == value);
                    if (File.Exists(based))
                        Path = System.IO.Path.GetFullPath(based);
                    else if (File.Exists(value))
                        Path = System.IO.Path.GetFullPath(value);
                    else if (File.Exists(runtime))
                        Path = runtime;
                    else if (loaded != null && !string.IsNullOrEmpty(loaded.Location))
                        Path = loaded.Location;
                    else
                        throw new VsaException("Cannot find the assembly " + value);
                    assemblyName = value;
                }
            }
        }
    }
}
