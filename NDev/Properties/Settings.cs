/*
 * Adds to the generated settings class a public parameterless constructor and empty handlers
 * shaped for setting-changing and settings-saving events.
 */
namespace Renravo.NDev.Properties {
    
    internal sealed partial class Settings {
        
        public Settings() {
        }
        
        private void SettingChangingEventHandler(object sender, global::System.Configuration.SettingChangingEventArgs e) {
        }
        
        private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e) {
        }
    }
}
