namespace GamestudioUpdater.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost/ixvidor_updater/")]
        [global::System.Configuration.SettingsDescriptionAttribute("The URL where the updates are located in the web.")]
        public string UpdaterURL {
            get {
                return ((string)(this["UpdaterURL"]));
            }
            set {
                this["UpdaterURL"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Z:\\Ixvidor\\FlyffUpdate\\")]
        [global::System.Configuration.SettingsDescriptionAttribute("The path where the files will be downloaded.")]
        public string UpdaterPath {
            get {
                return ((string)(this["UpdaterPath"]));
            }
            set {
                this["UpdaterPath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Update....")]
        [global::System.Configuration.SettingsDescriptionAttribute("The title of the updater window.")]
        public string AppTitle {
            get {
                return ((string)(this["AppTitle"]));
            }
            set {
                this["AppTitle"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("version.txt")]
        [global::System.Configuration.SettingsDescriptionAttribute("The file where the version is stored .")]
        public string VersionFile {
            get {
                return ((string)(this["VersionFile"]));
            }
            set {
                this["VersionFile"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Update finished!\r\nDo you want to start the game now?")]
        [global::System.Configuration.SettingsDescriptionAttribute("The message which is shown when the download finishs.")]
        public string FinishedMessage {
            get {
                return ((string)(this["FinishedMessage"]));
            }
            set {
                this["FinishedMessage"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.SettingsDescriptionAttribute("Should the program ask \"Yes/No\". If \"Yes\" the game will start.")]
        public bool AskForGameStart {
            get {
                return ((bool)(this["AskForGameStart"]));
            }
            set {
                this["AskForGameStart"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("acknex.exe")]
        [global::System.Configuration.SettingsDescriptionAttribute("The file which is executed when the download is finished and the user sais that " +
            "the game should start now.")]
        public string GameFile {
            get {
                return ((string)(this["GameFile"]));
            }
            set {
                this["GameFile"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.SettingsDescriptionAttribute("The parameters which are given to the game executable.")]
        public string GameParams {
            get {
                return ((string)(this["GameParams"]));
            }
            set {
                this["GameParams"] = value;
            }
        }
    }
}
