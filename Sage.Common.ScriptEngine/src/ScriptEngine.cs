namespace Sage.Common.ScriptEngine
{
    using System;
    using System.Collections;
    using System.Reflection;

    using Microsoft.Vsa;
    using Microsoft.VisualBasic.Vsa;
    using Sage.Common.Locking;

    /// <summary>
    /// Exception class for script compilation errors.
    /// </summary>
    public class ScriptEngineCompileException : System.ApplicationException
    {
        private IVsaError _error;

        /// <summary>
        /// Constructor for exception.
        /// </summary>
        /// <param name="error"></param>
        public ScriptEngineCompileException(IVsaError error)
            : base(error.Description)
        {
            _error = error;
        }

        /// <summary>
        /// Gets the VSA error.
        /// </summary>
        public IVsaError VsaError
        {
            get { return _error; }
        }
    }
    /// <summary>
    /// Class for script engine functionality.
    /// </summary>
    public class Engine :
        BaseVsaSite, IDisposable
    {
        /// <summary>
        /// Instance of engine.
        /// </summary>
        private IVsaEngine _engine;

        /// <summary>
        /// Instance of items.
        /// </summary>
        private IVsaItems _items;

        /// <summary>
        /// Name string.
        /// </summary>
        private string _name;

        /// <summary>
        /// Namespace string.
        /// </summary>
        private string _rootNamespace;

        /// <summary>
        /// Boolean for compiling.
        /// </summary>
        private bool _codeRequiresCompiling;

        /// <summary>
        /// ArrayList object for errors.
        /// </summary>
        private ArrayList _errors;

        /// <summary>
        /// Hash object for globals.
        /// </summary>
        private Hashtable _globals;

        /// <summary>
        /// Static string for engine moniker.
        /// </summary>
        public static string VSAENGINE_MONIKER = "ScriptEngine://com.sage/ScriptEngine";

        /// <summary>
        /// Counter used to make each engine moniker unique.
        /// </summary>
        public static int ID = 0;

        /// <summary>
        /// Public static string for engine name.
        /// </summary>
        public static string VSAENGINE_NAME = "ScriptEngine";

        /// <summary>
        /// Public static string for root namespace.
        /// </summary>
        public static string VSAENGINE_ROOTNAMESPACE = "Script";

        /// <summary>
        /// Public static string main.
        /// </summary>
        public static string VSAENGINE_MAIN = "main";

        /// <summary>
        /// Locking object to lock class methods.
        /// </summary>
        private static LockingObject _oLockObject = LockingObject.CreateNew();

        /// <summary>
        /// Public static string for opt app base
        /// </summary>
        public static string VSAOPTION_APPLICATIONBASE = "ApplicationBase";

        /// <summary>
        /// Constructor for engine.
        /// </summary>
        public Engine()
        {
            _engine = null;

            _name = VSAENGINE_NAME;
            _rootNamespace = VSAENGINE_ROOTNAMESPACE;

            _codeRequiresCompiling = true;

            _errors = null;
            _globals = null;

            _init();
        }

        /// <summary>
        /// Mutator for name.
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// Mutator for root namespace.
        /// </summary>
        public string RootNamespace
        {
            get
            {
                return _rootNamespace;
            }
            set
            {
                _rootNamespace = value;
            }
        }

        /// <summary>
        /// Accessor method for ArrayList
        /// </summary>
        public ArrayList Errors
        {
            get
            {
                return _errors;
            }
        }

        /// <summary>
        /// Mutator for BasePath - the ApplicationBase, which provides the default root for AddReference assembly resolution.
        /// </summary>
        public string BasePath
        {
            get
            {
                // Reads and writes go straight to the engine, so this throws after Dispose has
                // cleared _engine.
                return (string)_engine.GetOption(VSAOPTION_APPLICATIONBASE);
            }
            set
            {
                _engine.SetOption(VSAOPTION_APPLICATIONBASE, value);
            }
        }

        /// <summary>
        /// Convenience function for running engine.
        /// </summary>
        /// <param name="module">string for module.</param>
        /// <returns>true if no errors are present.</returns>
        public bool Run(string module)
        {
            return Run(module, VSAENGINE_MAIN);
        }

        /// <summary>
        /// Convenience function for running module and does error checking.
        /// </summary>
        /// <param name="module">string for module.</param>
        /// <param name="method">string for method.</param>
        /// <returns>true if no errors are present.</returns>
        public bool Run(string module, string method)
        {
            return Run(module, method, null);
        }

        /// <summary>
        /// Convenience function for running module and does error checking.
        /// </summary>
        /// <param name="module">string for module.</param>
        /// <param name="method">string for method.</param>
        /// <param name="args">array of objects for arguments.</param>
        /// <returns>true if no errors are present.</returns>
        public bool Run(string module, string method, object[] args)
        {
            // The list is reused between runs, so an error list held by a caller is cleared here.
            if (_errors == null)
            {
                _errors = new ArrayList();
            }
            else
            {
                _errors.Clear();
            }

            // Compiling happens only after an item has been added since the last successful
            // compile; a failed compile keeps the flag set so the next Run compiles again.
            if (_codeRequiresCompiling)
            {
                // Compile reports each error through OnCompilerError, which fills _errors, so the
                // list must exist before this call.
                if (!_engine.Compile())
                {
                    return false;
                }

                _codeRequiresCompiling = false;
            }

            // A successful run leaves the engine running, and a running engine cannot be run
            // again, so it is reset first.
            Stop();
            _engine.Run();

            // With throwOnError set, GetType throws TypeLoadException for an unknown module rather
            // than returning null, and matching ignores case; the lookup name is the root
            // namespace plus the module, e.g. "Script.Module1".
            Type t = _engine.Assembly.GetType(_rootNamespace + "." + module, true, true);

            if (t == null)
            {
                throw new ArgumentException("Invalid Argument passed", module);
            }

            MethodInfo m = t.GetMethod(method);
            if (m == null)
            {
                throw new ArgumentException("Unable to invoke method", method);
            }
            // Static script routines ignore the target; the argument count and types in args must
            // match the routine or Invoke throws.
            m.Invoke(this, args);

            // Errors can also arrive while the routine runs, so the list is checked again; any
            // entry stops the engine.
            bool ret = (_errors == null || _errors.Count == 0);
            if (!ret)
            {
                Stop();
            }

            return ret;
        }

        /// <summary>
        /// Convenience function for stopping engine.
        /// </summary>
        public void Stop()
        {
            // Safe to call after Dispose; reset returns the engine to a state where items can
            // change.
            if (_engine != null)
            {
                _engine.Reset();
            }
        }

        /// <summary>
        /// Convenience function for resetting.
        /// </summary>
        public void Reset()
        {
            // The engine is reset before items are removed, since a running engine cannot have
            // items removed.
            Stop();

            int i;

            // Removing from the highest index down keeps lower indexes valid while the collection
            // shrinks.
            for (i = _items.Count - 1; i >= 0; i--)
            {
                _items.Remove(i);
            }

            // The globals named by the removed items go with them, so their names can be added
            // again.
            _globals = null;
        }

        /// <summary>
        /// Adds a code item with the given source text.
        /// </summary>
        /// <param name="name">name of the item.</param>
        /// <param name="code">string for code.</param>
        /// <returns>true</returns>
        public bool AddCode(string name, string code)
        {
            IVsaCodeItem item = (IVsaCodeItem)_addItem(name, VsaItemType.Code, VsaItemFlag.Class);
            item.SourceText = code;

            return true;
        }

        /// <summary>
        /// Adds a global object that scripts can access.
        /// </summary>
        /// <param name="name">name of the item.</param>
        /// <param name="type">of object.</param>
        /// <param name="global">The global object</param>
        /// <returns>true</returns>
        public bool AddObject(string name, string type, object global)
        {
            IVsaGlobalItem item = (IVsaGlobalItem)_addItem(name, VsaItemType.AppGlobal, VsaItemFlag.None);
            item.TypeString = type;

            if (_globals == null)
            {
                _globals = new Hashtable();
            }

            // Hashtable.Add throws on a duplicate name, after the engine item has already been
            // created.
            _globals.Add(name, global);

            return true;
        }

        /// <summary>
        /// Adds an assembly reference.
        /// </summary>
        /// <param name="name">name of the item.</param>
        /// <param name="assembly">information.</param>
        /// <returns>true or false.</returns>
        public bool AddReference(string name, string assembly)
        {
            try
            {
                IVsaReferenceItem item = (IVsaReferenceItem)_addItem(name, VsaItemType.Reference, VsaItemFlag.None);
                bool success = false;
                if (null != assembly)
                {
                    do
                    {
                        try
                        {
                            item.AssemblyName = assembly;
                            success = true;
                        }
                        catch (VsaException)
                        {
                            // On failure the name is shortened by dropping its last two
                            // dot-separated parts and retried with ".dll", e.g. "A.B.C.dll"
                            // becomes "A.dll"; the loop ends when assignment succeeds or nothing
                            // is left.
                            string[] tmp = assembly.Split(new char[] { '.' });
                            assembly = "";
                            for (int i = 0; i < tmp.Length - 2; i++)
                            {
                                if ("" != assembly) { assembly += "."; }

                                assembly += tmp[i];
                            }
                            // Returning here leaves the reference item in the engine; the caller
                            // only sees false.
                            if ("" == assembly) { return false; }

                            assembly += ".dll";
                        }
                    } while (!success);
                }
                return success;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// OnCompilerError()
        /// </summary>
        /// <param name="error">The VSA error.</param>
        public override bool OnCompilerError(IVsaError error)
        {
            // Returning false tells the engine not to continue reporting after this error. This
            // relies on _errors having been created by Run before compiling.
            _errors.Add(error);
            return false;
        }

        /// <summary>
        /// GetGlobalInstance()
        /// </summary>
        /// <param name="name">The name to use for the instance.</param>
        /// <returns>The instance with the name specified.</returns>
        public override object GetGlobalInstance(string name)
        {
            // Called by the engine to resolve each global added with AddObject; an unknown name
            // yields null.
            if (_globals != null)
            {
                return _globals[name];
            }
            return null;
        }

        /// <summary>
        /// _init()
        /// This creates an engine dynamically.
        /// </summary>
        /// <returns>true if initialized</returns>
        internal bool _init()
        {
            if (_engine != null)
            {
                return true;
            }

            _engine = new VsaEngine();

            // ID is shared by all engines, so the increment and read are locked together to give
            // each engine its own moniker, e.g. the third engine gets the moniker ending in
            // "ScriptEngine3".
            lock (_oLockObject)
            {
                ID++;
                _engine.RootMoniker = VSAENGINE_MONIKER + ID.ToString();
            }

            // The site must be set before InitNew so the engine can call back for globals and
            // errors.
            _engine.Site = this;
            _engine.InitNew();

            _items = _engine.Items;

            // Later changes to RootNamespace are not passed to the engine, since _init returns
            // early once an engine exists; they only change the type lookup in Run.
            _engine.RootNamespace = _rootNamespace;

            return true;
        }

        /// <summary>
        /// Creates a new item in the engine.
        /// </summary>
        /// <param name="name">The name to use.</param>
        /// <param name="type">The type.</param>
        /// <param name="flag">The flag.</param>
        /// <returns>The IVsaItem object.</returns>
        internal IVsaItem _addItem(string name, VsaItemType type, VsaItemFlag flag)
        {
            if (!_init())
            {
                return null;
            }

            // Items cannot be added to a running engine, so it is reset first, and the flag forces
            // a recompile on the next Run.
            Stop();

            _codeRequiresCompiling = true;

            return _items.CreateItem(name, type, flag);
        }

        /// <summary>
        /// Dispose a instance of the script engine
        /// </summary>
        public void Dispose()
        {
            // The engine is closed and dropped; any later call that uses it will throw.
            if (_engine != null)
            {
                _engine.Close();
            }
            _engine = null;
            _items = null;
            _errors = null;
            _globals = null;
        }
    }
}
