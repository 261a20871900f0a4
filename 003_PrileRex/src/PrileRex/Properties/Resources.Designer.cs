namespace PrileRex.Properties {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("VpnShield.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap emptyLogo {
            get {
                object obj = ResourceManager.GetObject("emptyLogo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Facebook_alt_1 {
            get {
                object obj = ResourceManager.GetObject("Facebook alt 1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Facebook_logo {
            get {
                object obj = ResourceManager.GetObject("Facebook-logo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Icon IcoApp {
            get {
                object obj = ResourceManager.GetObject("IcoApp", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IcoAppConnected16 {
            get {
                object obj = ResourceManager.GetObject("IcoAppConnected16", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IcoAppConnected20 {
            get {
                object obj = ResourceManager.GetObject("IcoAppConnected20", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IcoAppConnected24 {
            get {
                object obj = ResourceManager.GetObject("IcoAppConnected24", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IcoAppConnected32 {
            get {
                object obj = ResourceManager.GetObject("IcoAppConnected32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IcoAppConnected64 {
            get {
                object obj = ResourceManager.GetObject("IcoAppConnected64", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IcoAppIssue16 {
            get {
                object obj = ResourceManager.GetObject("IcoAppIssue16", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IcoAppIssue20 {
            get {
                object obj = ResourceManager.GetObject("IcoAppIssue20", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IcoAppIssue24 {
            get {
                object obj = ResourceManager.GetObject("IcoAppIssue24", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IcoAppIssue32 {
            get {
                object obj = ResourceManager.GetObject("IcoAppIssue32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IcoAppIssue64 {
            get {
                object obj = ResourceManager.GetObject("IcoAppIssue64", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IcoAppNoSubscription16 {
            get {
                object obj = ResourceManager.GetObject("IcoAppNoSubscription16", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IcoAppNoSubscription20 {
            get {
                object obj = ResourceManager.GetObject("IcoAppNoSubscription20", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IcoAppNoSubscription24 {
            get {
                object obj = ResourceManager.GetObject("IcoAppNoSubscription24", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IcoAppNoSubscription32 {
            get {
                object obj = ResourceManager.GetObject("IcoAppNoSubscription32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IcoAppNoSubscription64 {
            get {
                object obj = ResourceManager.GetObject("IcoAppNoSubscription64", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IcoAppReadySecure16 {
            get {
                object obj = ResourceManager.GetObject("IcoAppReadySecure16", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IcoAppReadySecure20 {
            get {
                object obj = ResourceManager.GetObject("IcoAppReadySecure20", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IcoAppReadySecure24 {
            get {
                object obj = ResourceManager.GetObject("IcoAppReadySecure24", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IcoAppReadySecure32 {
            get {
                object obj = ResourceManager.GetObject("IcoAppReadySecure32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IcoAppReadySecure64 {
            get {
                object obj = ResourceManager.GetObject("IcoAppReadySecure64", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IcoAppReadyUnsecure16 {
            get {
                object obj = ResourceManager.GetObject("IcoAppReadyUnsecure16", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IcoAppReadyUnsecure20 {
            get {
                object obj = ResourceManager.GetObject("IcoAppReadyUnsecure20", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IcoAppReadyUnsecure24 {
            get {
                object obj = ResourceManager.GetObject("IcoAppReadyUnsecure24", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IcoAppReadyUnsecure32 {
            get {
                object obj = ResourceManager.GetObject("IcoAppReadyUnsecure32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon IcoAppReadyUnsecure64 {
            get {
                object obj = ResourceManager.GetObject("IcoAppReadyUnsecure64", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ImgAppIcon128 {
            get {
                object obj = ResourceManager.GetObject("ImgAppIcon128", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ImgLoading {
            get {
                object obj = ResourceManager.GetObject("ImgLoading", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ImgMessageError32 {
            get {
                object obj = ResourceManager.GetObject("ImgMessageError32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ImgMessageInfo32 {
            get {
                object obj = ResourceManager.GetObject("ImgMessageInfo32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ImgMessageWarning32 {
            get {
                object obj = ResourceManager.GetObject("ImgMessageWarning32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ImgProfileConnect48 {
            get {
                object obj = ResourceManager.GetObject("ImgProfileConnect48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ImgProfileDisconnect48 {
            get {
                object obj = ResourceManager.GetObject("ImgProfileDisconnect48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ImgSysNetwork48 {
            get {
                object obj = ResourceManager.GetObject("ImgSysNetwork48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ImgSysNetworkConnections48 {
            get {
                object obj = ResourceManager.GetObject("ImgSysNetworkConnections48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ImgTabAdvanced32 {
            get {
                object obj = ResourceManager.GetObject("ImgTabAdvanced32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ImgTabGeneral32 {
            get {
                object obj = ResourceManager.GetObject("ImgTabGeneral32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ImgTabSubscription32 {
            get {
                object obj = ResourceManager.GetObject("ImgTabSubscription32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Twitter_alt_4 {
            get {
                object obj = ResourceManager.GetObject("Twitter alt 4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Twitter_logo {
            get {
                object obj = ResourceManager.GetObject("Twitter-logo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
