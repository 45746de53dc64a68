using System.Resources;
using System.Globalization;
using System.ComponentModel;
namespace SoapHeaderLibrary.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal class Resources {
        /// <summary>
        /// Stays null until ResourceManager is first read, and after that holds the one manager
        /// that is returned.
        /// </summary>
        private static ResourceManager _resMgr;
        /// <summary>
        /// Null until a caller assigns a culture.
        /// </summary>
        private static CultureInfo _resCulture;
        internal Resources() {
        }
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(_resMgr, null)) {
                    // Resources are looked up under the base name "Resources" in the assembly that
                    // holds this class, and the manager is kept for later reads.
                    _resMgr = new ResourceManager("Resources", typeof(Resources).Assembly);
                }
                return _resMgr;
            }
        }
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public static CultureInfo Culture {
            get {
                return _resCulture;
            }
            // Stored exactly as given, and null is accepted.
            set {
                _resCulture = value;
            }
        }
    }
}
