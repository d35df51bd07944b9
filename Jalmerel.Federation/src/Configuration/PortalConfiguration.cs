using System;
using System.Web.Configuration;

namespace Jalmerel.Federation.Configuration
{
    /// <summary>
    /// The portal's own settings, read from appSettings. The identity provider hands them to the
    /// service providers, which override every property with what the identity provider sends.
    /// </summary>
    public class PortalConfiguration
    {
        /// <summary>
        /// Domain of the federation cookie; empty gives a cookie for the portal host alone
        /// </summary>
        public virtual string FederationCookieDomain
        {
            get
            {
                return GetAppSetting("Federation.Portal.CookieDomain", string.Empty);
            }
        }

        /// <summary>
        /// Minutes that the federation cookie lives
        /// </summary>
        public virtual int FederationCookieExpirationTime
        {
            get
            {
                int minutes = 0;
                if (!int.TryParse(GetAppSetting("Federation.Portal.CookieExpirationTime", "20"), out minutes))
                {
                    minutes = 20;
                }
                return minutes;
            }
        }

        public virtual string FederationCookieName
        {
            get
            {
                return GetAppSetting("Federation.Portal.CookieName", "FederationToken");
            }
        }

        public virtual string FederationLoginUrl
        {
            get
            {
                return GetAppSetting("Federation.Portal.LoginUrl", string.Empty);
            }
        }

        public virtual string FederationPortalHomePath
        {
            get
            {
                return GetAppSetting("Federation.Portal.HomePath", "/");
            }
        }

        /// <summary>
        /// Host name of the portal, with the port where it is not the default one
        /// </summary>
        public virtual string FederationPortalHostname
        {
            get
            {
                return GetAppSetting("Federation.Portal.Hostname", string.Empty);
            }
        }

        public virtual bool HttpsEnabled
        {
            get
            {
                return GetAppSetting("Federation.Portal.HttpsEnabled", "false").Equals("true", StringComparison.OrdinalIgnoreCase);
            }
        }

        public virtual string LoginReturnUrlParam
        {
            get
            {
                return GetAppSetting("Federation.Portal.LoginReturnUrlParam", "returnurl");
            }
        }

        public virtual string RefreshUrl
        {
            get
            {
                return GetAppSetting("Federation.Portal.RefreshUrl", string.Empty);
            }
        }

        /// <summary>
        /// An empty setting counts as missing and yields the default.
        /// </summary>
        protected string GetAppSetting(string key, string defaultValue)
        {
            string val = WebConfigurationManager.AppSettings.Get(key);
            if (string.IsNullOrEmpty(val))
            {
                return defaultValue;
            }
            return val;
        }
    }
}
