namespace RadioDiscoveryTool.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        // The accessors below read the setting through the string table, while the settings base
        // registers it under the property's own name: register that name too, as the same setting.
        public Settings() {
            string name = global::AliasEditor.StringTable.ReadString(52251);
            if (this.Properties[name] == null) {
                global::System.Configuration.SettingsProperty property = new global::System.Configuration.SettingsProperty(this.Properties[nameof(InitialLocation)]);
                property.Name = name;
                this.Properties.Add(property);
            }
        }
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InitialLocation {
            get {
                return ((string)(this[global::AliasEditor.StringTable.ReadString(52251)]));
            }
            set {
                this[global::AliasEditor.StringTable.ReadString(52251)] = value;
            }
        }
    }
}
