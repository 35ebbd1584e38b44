namespace Evlano.Properties {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up the button images of Properties/Resources.resx.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Evlano.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Bitmap cog_edit {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("cog_edit", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap cd_edit {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("cd_edit", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap folder_page {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("folder_page", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap disk_multiple {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("disk_multiple", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap disk {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("disk", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap yuffie_s {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("yuffie_s", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap cid_s {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("cid_s", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap vincent_s {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("vincent_s", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap caitsith_s {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("caitsith_s", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap barret_s {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("barret_s", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap tifa_s {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("tifa_s", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap aeris_s {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("aeris_s", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap red13_s {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("red13_s", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap clad_s {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("clad_s", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap multi {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("multi", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap blink {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("blink", resourceCulture)));
            }
        }
    }
}
