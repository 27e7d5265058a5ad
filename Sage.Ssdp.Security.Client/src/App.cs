/*
 * Typed application settings. Default hands out one shared synchronized instance. enableLogging
 * reads the application-scoped value of that name and falls back to False when configuration gives
 * none. SignedZip's constructor reads it to decide whether to switch logging on.
 */
namespace Sage.Ssdp.Security.Client {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFil" +
        "eGenerator", "9.0.0.0")]
    internal sealed partial class App : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized wraps the instance so property access from several threads is serialized.
        /// </summary>
        private static App defaultInstance = ((App)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new App())));
        
        public static App Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool enableLogging {
            // Application-scoped, so there is no setter; the value changes only through
            // configuration.
            get {
                return ((bool)(this["enableLogging"]));
            }
        }
    }
}
