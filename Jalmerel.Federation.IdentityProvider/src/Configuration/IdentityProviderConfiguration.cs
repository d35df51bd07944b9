/*
 * Exposes two provider type names, read from web app settings on every access, falling back to
 * built-in defaults when a setting is missing or empty.
 */
namespace Jalmerel.Federation.IdentityProvider.Configuration {
    public class IdentityProviderConfiguration {

        public string AddressInfoProviderType {
            get {
                // The value has the assembly-qualified form "Namespace.Type, Assembly", naming
                // both the type and the assembly that holds it.
                return this.GetAppSetting("Federation.AddressInfo.ProviderType", "Jalmerel.Federation.IdentityProvider.CPRAddressInfoProviders.SKATAddressInfoProvider, Jalmerel.Federation.IdentityProvider");
            }
        }

        public string IdentityProviderType {
            get {
                return this.GetAppSetting("Federation.IdentityService.ProviderType", "Jalmerel.Federation.IdentityProvider.IdentityProviders.DummyIdentityProvider, Jalmerel.Federation.IdentityProvider");
            }
        }

        protected string GetAppSetting(string key, string defaultValue) {
            var val = System.Web.Configuration.WebConfigurationManager.AppSettings.Get(key);
            if (string.IsNullOrEmpty(val)) {
                return defaultValue;
            } else {
                return val;
            }
        }
    }
}
