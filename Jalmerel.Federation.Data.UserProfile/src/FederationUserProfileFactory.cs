using System;
using System.Web.Configuration;
using Jalmerel.Federation.Data.UserProfile.Interfaces;
using Jalmerel.Federation.Data.UserProfile.Providers.Sql;

namespace Jalmerel.Federation.Data.UserProfile
{

    /// <summary>
    /// Factory class to return the configured user profile provider
    /// </summary>
    public class FederationUserProfileFactory : IFederationUserProfileProvider
    {
        private IFederationUserProfileProvider provider = null;

        /// <summary>
        /// Public and writable, so a caller can replace the shared instance, for example with one
        /// built around a different provider.
        /// </summary>
        public static FederationUserProfileFactory instance = null;

        protected string GetAppSetting(string key, string defaultValue)
        {
            string rc = WebConfigurationManager.AppSettings.Get(key);
            // An empty value counts as missing, so the default is returned for both.
            if (String.IsNullOrEmpty(rc))
                return defaultValue;
            return rc;
        }

        public static FederationUserProfileFactory Instance
        {
            get
            {
                // Lazy creation with no lock, so two threads on first use can each build a
                // factory; the last one assigned wins.
                return instance ?? (instance = new FederationUserProfileFactory());
            }
        }

        public FederationUserProfileFactory()
        {
            // Get user profile provider from config
            string providerTypeText = GetAppSetting("Federation.IdentityService.UserProfileProvider", string.Empty);

            if (!string.IsNullOrWhiteSpace(providerTypeText))
            {
                // The setting is "TypeName, AssemblyName": the first part is the type and the
                // second the assembly, which is why the indices are swapped in the call below.
                string[] typeParameters = providerTypeText.Split(',');
                if (typeParameters.Length > 1)
                {
                    // A setting with no comma is ignored and falls through to the SQL provider; a
                    // type that cannot be loaded or cast throws out of the constructor.
                    provider = (IFederationUserProfileProvider)Activator.CreateInstance(typeParameters[1].Trim(), typeParameters[0].Trim()).Unwrap();
                }
            }
            
            // default user profile provider
            if (provider == null)
            {
                provider = new FederationUserProfileProviderSql();
            }
        }

        /// <summary>
        /// Retrieves user profile from given Identity Server Pid
        /// </summary>
        /// <param name="externalPid">External Identiy Server Pid</param>
        /// <returns>Profile if found else null</returns>
        public FederationUserProfile GetProfileFromPid(string externalPid)
        {
            return provider.GetProfileFromPid(externalPid);
        }

        /// <summary>
        /// Creates new profile from given Identity Server Pid
        /// </summary>
        /// <param name="externalPid">External Identiy Server Pid</param>
        /// <returns>New Profile</returns>
        public FederationUserProfile CreateProfileFromPid(string externalPid)
        {
            return provider.CreateProfileFromPid(externalPid);
        }

        /// <summary>
        /// GetOrCreate profile from given Identity Server Pid
        /// </summary>
        /// <param name="externalPid">External Identiy Server Pid</param>
        /// <returns>Profile</returns>
        public FederationUserProfile GetOrCreateProfileFromPid(string externalPid)
        {
            return provider.GetOrCreateProfileFromPid(externalPid);
        }
    }
}
