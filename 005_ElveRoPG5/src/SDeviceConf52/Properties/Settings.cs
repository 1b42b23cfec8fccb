/*
 * Declares an internal settings class whose constructor and two handlers, for a setting changing
 * and settings saving, have empty bodies.
 */
namespace SDeviceConf52.Properties {
    
    internal sealed class Settings {
        
        public Settings() {
        }
        
        private void SettingChangingEventHandler(object sender, System.Configuration.SettingChangingEventArgs e) {
        }
        
        private void SettingsSavingEventHandler(object sender, System.ComponentModel.CancelEventArgs e) {
        }
    }
}
