using System.Configuration;

namespace CodeTracker.Properties {
    
    // Mono's settings provider writes every setting into user.config and leaves the unchanged ones empty, and it reads
    // an empty value back in place of the default: a save marks each setting changed, a load takes the default back.
    internal sealed partial class Settings {
        
        public Settings() {
            this.SettingsLoaded += (sender, e) => {
                foreach (SettingsPropertyValue value in this.PropertyValues) {
                    if ("".Equals(value.SerializedValue) && !"".Equals(value.Property.DefaultValue)) {
                        value.SerializedValue = value.Property.DefaultValue;
                    }
                }
            };
            this.SettingsSaving += (sender, e) => {
                foreach (SettingsProperty property in this.Properties) {
                    this[property.Name] = this[property.Name];
                }
            };
        }
    }
}
