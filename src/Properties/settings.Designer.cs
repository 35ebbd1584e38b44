namespace soldier.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("28")]
        public byte SIZE_HEADER {
            get {
                return ((byte)(this["SIZE_HEADER"]));
            }
            set {
                this["SIZE_HEADER"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public byte NB_NAMES {
            get {
                return ((byte)(this["NB_NAMES"]));
            }
            set {
                this["NB_NAMES"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public byte NB_EntityS {
            get {
                return ((byte)(this["NB_EntityS"]));
            }
            set {
                this["NB_EntityS"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("4")]
        public byte ADR_TABLE {
            get {
                return ((byte)(this["ADR_TABLE"]));
            }
            set {
                this["ADR_TABLE"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("6")]
        public byte NB_DATA {
            get {
                return ((byte)(this["NB_DATA"]));
            }
            set {
                this["NB_DATA"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("16")]
        public byte START_NAMES {
            get {
                return ((byte)(this["START_NAMES"]));
            }
            set {
                this["START_NAMES"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("255")]
        public byte END_TEXT {
            get {
                return ((byte)(this["END_TEXT"]));
            }
            set {
                this["END_TEXT"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("231")]
        public byte EOL {
            get {
                return ((byte)(this["EOL"]));
            }
            set {
                this["EOL"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("232")]
        public byte PAUSE {
            get {
                return ((byte)(this["PAUSE"]));
            }
            set {
                this["PAUSE"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("224")]
        public byte CHOICE {
            get {
                return ((byte)(this["CHOICE"]));
            }
            set {
                this["CHOICE"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("121598400")]
        public long START_FAT {
            get {
                return ((long)(this["START_FAT"]));
            }
            set {
                this["START_FAT"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("129291792")]
        public long END_FAT {
            get {
                return ((long)(this["END_FAT"]));
            }
            set {
                this["END_FAT"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("292")]
        public ushort END_FILE {
            get {
                return ((ushort)(this["END_FILE"]));
            }
            set {
                this["END_FILE"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2352")]
        public ushort S_SIZE {
            get {
                return ((ushort)(this["S_SIZE"]));
            }
            set {
                this["S_SIZE"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("24")]
        public byte H_SIZE {
            get {
                return ((byte)(this["H_SIZE"]));
            }
            set {
                this["H_SIZE"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("280")]
        public short B_SIZE {
            get {
                return ((short)(this["B_SIZE"]));
            }
            set {
                this["B_SIZE"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2048")]
        public short D_SIZE {
            get {
                return ((short)(this["D_SIZE"]));
            }
            set {
                this["D_SIZE"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("12")]
        public byte PH_SIZE {
            get {
                return ((byte)(this["PH_SIZE"]));
            }
            set {
                this["PH_SIZE"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("4")]
        public byte MH_SIZE {
            get {
                return ((byte)(this["MH_SIZE"]));
            }
            set {
                this["MH_SIZE"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("8")]
        public byte SH_SIZE {
            get {
                return ((byte)(this["SH_SIZE"]));
            }
            set {
                this["SH_SIZE"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("85470")]
        public int FIELD_SIZE {
            get {
                return ((int)(this["FIELD_SIZE"]));
            }
            set {
                this["FIELD_SIZE"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("249")]
        public byte FLG_COMP {
            get {
                return ((byte)(this["FLG_COMP"]));
            }
            set {
                this["FLG_COMP"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("24416")]
        public ushort MAX_LEN_KERNEL {
            get {
                return ((ushort)(this["MAX_LEN_KERNEL"]));
            }
            set {
                this["MAX_LEN_KERNEL"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("312")]
        public ushort WINDOW_MAX_X {
            get {
                return ((ushort)(this["WINDOW_MAX_X"]));
            }
            set {
                this["WINDOW_MAX_X"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("208")]
        public ushort WINDOW_MAX_Y {
            get {
                return ((ushort)(this["WINDOW_MAX_Y"]));
            }
            set {
                this["WINDOW_MAX_Y"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("77824")]
        public int MAX_DAT_SIZE {
            get {
                return ((int)(this["MAX_DAT_SIZE"]));
            }
            set {
                this["MAX_DAT_SIZE"] = value;
            }
        }
    }
}
