namespace ObroVik.AddIns.Templates.Localization {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ui {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ui() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AddIns.Templates.Localization.ui", typeof(ui).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string barBtnAbout {
            get {
                return ResourceManager.GetString("barBtnAbout", resourceCulture);
            }
        }

        public static string barBtnAboutHint {
            get {
                return ResourceManager.GetString("barBtnAboutHint", resourceCulture);
            }
        }

        public static string barBtnHelp {
            get {
                return ResourceManager.GetString("barBtnHelp", resourceCulture);
            }
        }
        
        public static string barBtnHelpHint {
            get {
                return ResourceManager.GetString("barBtnHelpHint", resourceCulture);
            }
        }
        
        public static string barBtnHome {
            get {
                return ResourceManager.GetString("barBtnHome", resourceCulture);
            }
        }

        public static string barBtnHomeHint {
            get {
                return ResourceManager.GetString("barBtnHomeHint", resourceCulture);
            }
        }

        public static string barBtnOptions {
            get {
                return ResourceManager.GetString("barBtnOptions", resourceCulture);
            }
        }

        public static string barBtnOptionsHint {
            get {
                return ResourceManager.GetString("barBtnOptionsHint", resourceCulture);
            }
        }

        public static string barBtnReg {
            get {
                return ResourceManager.GetString("barBtnReg", resourceCulture);
            }
        }

        public static string barBtnRegHint {
            get {
                return ResourceManager.GetString("barBtnRegHint", resourceCulture);
            }
        }

        public static string barBtnShowNotice {
            get {
                return ResourceManager.GetString("barBtnShowNotice", resourceCulture);
            }
        }

        public static string barBtnShowNoticeHint {
            get {
                return ResourceManager.GetString("barBtnShowNoticeHint", resourceCulture);
            }
        }

        public static string barBtnSupport {
            get {
                return ResourceManager.GetString("barBtnSupport", resourceCulture);
            }
        }

        public static string barBtnSupportHint {
            get {
                return ResourceManager.GetString("barBtnSupportHint", resourceCulture);
            }
        }
        
        public static string barName {
            get {
                return ResourceManager.GetString("barName", resourceCulture);
            }
        }
        
        public static string buttonCancel {
            get {
                return ResourceManager.GetString("buttonCancel", resourceCulture);
            }
        }
        
        public static string buttonNo {
            get {
                return ResourceManager.GetString("buttonNo", resourceCulture);
            }
        }
        
        public static string buttonOK {
            get {
                return ResourceManager.GetString("buttonOK", resourceCulture);
            }
        }
        
        public static string buttonYes {
            get {
                return ResourceManager.GetString("buttonYes", resourceCulture);
            }
        }

        public static string copyrightMessage {
            get {
                return ResourceManager.GetString("copyrightMessage", resourceCulture);
            }
        }

        public static string FreeMessage {
            get {
                return ResourceManager.GetString("FreeMessage", resourceCulture);
            }
        }
        
        public static string FreeMessage2 {
            get {
                return ResourceManager.GetString("FreeMessage2", resourceCulture);
            }
        }
        
        public static string SupportEmailBodyCursorAfter {
            get {
                return ResourceManager.GetString("SupportEmailBodyCursorAfter", resourceCulture);
            }
        }
        
        public static string SupportEmailBodyFormat {
            get {
                return ResourceManager.GetString("SupportEmailBodyFormat", resourceCulture);
            }
        }

        public static string SupportEmailBodyTrialFormat {
            get {
                return ResourceManager.GetString("SupportEmailBodyTrialFormat", resourceCulture);
            }
        }

        public static string SupportEmailSubjectFormat {
            get {
                return ResourceManager.GetString("SupportEmailSubjectFormat", resourceCulture);
            }
        }
        
        public static string threadErrorMessage {
            get {
                return ResourceManager.GetString("threadErrorMessage", resourceCulture);
            }
        }

        public static string TooltipHeaderSortFormat {
            get {
                return ResourceManager.GetString("TooltipHeaderSortFormat", resourceCulture);
            }
        }
        
        public static string trialExpiredMessage {
            get {
                return ResourceManager.GetString("trialExpiredMessage", resourceCulture);
            }
        }
        
        public static string trialExpiredMessage2 {
            get {
                return ResourceManager.GetString("trialExpiredMessage2", resourceCulture);
            }
        }

        public static string trialVersionMessage {
            get {
                return ResourceManager.GetString("trialVersionMessage", resourceCulture);
            }
        }

        public static string unregistredUserName {
            get {
                return ResourceManager.GetString("unregistredUserName", resourceCulture);
            }
        }
    }
}
