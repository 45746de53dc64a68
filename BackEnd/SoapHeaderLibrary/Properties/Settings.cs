/*
 * Hands out one lazily created settings object shared by all callers, built on first access under
 * a lock.
 */
using System.Configuration;

namespace SoapHeaderLibrary.Properties {
    
    
    public class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings m_Value;
        
        static public Settings Value {
            get {
                if ( (m_Value == null) ) {
                    lock ( (m_SyncObject) ) {
                        // Rechecked under the lock so that two threads which both saw null earlier
                        // create only one instance.
                        if ( (m_Value == null) ) {
                            m_Value = new Settings();
                        }
                    }
                }
                return m_Value;
            }
        }
        
        private static object m_SyncObject = new object();
        
        public Settings() {
        }
    }
}
