namespace Vector.CANoe.ILConfiguration.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Vector.CANoe.ILConfiguration.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap CANFrame {
            get {
                object obj = ResourceManager.GetObject("CANFrame", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap CANSignal {
            get {
                object obj = ResourceManager.GetObject("CANSignal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} of {1}.
        /// </summary>
        internal static string A_of_B {
            get {
                return ResourceManager.GetString("A_of_B", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        internal static string BtnCancel {
            get {
                return ResourceManager.GetString("BtnCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Help.
        /// </summary>
        internal static string BtnHelp {
            get {
                return ResourceManager.GetString("BtnHelp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OK.
        /// </summary>
        internal static string BtnOK {
            get {
                return ResourceManager.GetString("BtnOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset.
        /// </summary>
        internal static string BtnReset {
            get {
                return ResourceManager.GetString("BtnReset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enabled.
        /// </summary>
        internal static string ChkEnabled {
            get {
                return ResourceManager.GetString("ChkEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset to Database.
        /// </summary>
        internal static string CmdResetToDatabase {
            get {
                return ResourceManager.GetString("CmdResetToDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To Database.
        /// </summary>
        internal static string CmdResetToDatabaseInMenu {
            get {
                return ResourceManager.GetString("CmdResetToDatabaseInMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset to Default.
        /// </summary>
        internal static string CmdResetToDefault {
            get {
                return ResourceManager.GetString("CmdResetToDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To Default.
        /// </summary>
        internal static string CmdResetToDefaultInMenu {
            get {
                return ResourceManager.GetString("CmdResetToDefaultInMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ({0} and all its {1}).
        /// </summary>
        internal static string CmdSuffixAll {
            get {
                return ResourceManager.GetString("CmdSuffixAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General.
        /// </summary>
        internal static string DefaultCategoryName {
            get {
                return ResourceManager.GetString("DefaultCategoryName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to '{0}' is no hex number..
        /// </summary>
        internal static string ErrNoHexNumber {
            get {
                return ResourceManager.GetString("ErrNoHexNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The value {0} has no symbolic value..
        /// </summary>
        internal static string ErrValueNoSymbol {
            get {
                return ResourceManager.GetString("ErrValueNoSymbol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The value {0} is outside the range from {1} to {2}..
        /// </summary>
        internal static string ErrValueOutOfRange {
            get {
                return ResourceManager.GetString("ErrValueOutOfRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Properties of {0}.
        /// </summary>
        internal static string PropertyGridHeader {
            get {
                return ResourceManager.GetString("PropertyGridHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Properties.
        /// </summary>
        internal static string PropertyGridHeaderEmpty {
            get {
                return ResourceManager.GetString("PropertyGridHeaderEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &apos;{0}&apos; is not a whole number..
        /// </summary>
        internal static string ErrNoWholeNumber {
            get {
                return ResourceManager.GetString("ErrNoWholeNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &apos;{0}&apos; is not a number..
        /// </summary>
        internal static string ErrNoNumber {
            get {
                return ResourceManager.GetString("ErrNoNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &apos;{0}&apos; is not one of the values..
        /// </summary>
        internal static string ErrNoSymbol {
            get {
                return ResourceManager.GetString("ErrNoSymbol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The value can&apos;t be changed now..
        /// </summary>
        internal static string ErrObjectRefused {
            get {
                return ResourceManager.GetString("ErrObjectRefused", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        internal static string ColumnHeaderName {
            get {
                return ResourceManager.GetString("ColumnHeaderName", resourceCulture);
            }
        }
    }
}
