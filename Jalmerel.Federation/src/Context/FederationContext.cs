using System;
using System.Web;
using Jalmerel.Federation.Configuration;

namespace Jalmerel.Federation.Context
{
    /// <summary>
    /// Base of the identity provider's and the service providers' contexts: the portal's
    /// configuration and resources, the referrer rule, and the language and municipality that the
    /// visitor asked for.
    /// </summary>
    public class FederationContext
    {
        private const string LanguageKey = "language";
        private const string MunicipalityKey = "municipality";
        private const string CookiePrefix = "Federation.";

        private PortalConfiguration portalConfiguration = null;
        private PortalRessourcesConfiguration portalResourcesConfiguration = null;

        #region Configuration

        public PortalConfiguration PortalConfiguration
        {
            get
            {
                if (portalConfiguration == null)
                {
                    portalConfiguration = GetPortalConfiguration();
                }
                return portalConfiguration;
            }
        }

        public PortalRessourcesConfiguration PortalResourcesConfiguration
        {
            get
            {
                if (portalResourcesConfiguration == null)
                {
                    portalResourcesConfiguration = GetPortalRessourcesConfiguration();
                }
                return portalResourcesConfiguration;
            }
        }

        protected virtual PortalConfiguration GetPortalConfiguration()
        {
            return new PortalConfiguration();
        }

        protected virtual PortalRessourcesConfiguration GetPortalRessourcesConfiguration()
        {
            return new PortalRessourcesConfiguration(this, 1);
        }

        #endregion

        #region Security

        /// <summary>
        /// The portal's own hosts are valid referrers: its hostname, and hosts within the cookie
        /// domain where one is set.
        /// </summary>
        /// <param name="referrer">Host name of the referrer</param>
        public virtual bool IsValidReferrer(string referrer)
        {
            if (string.IsNullOrEmpty(referrer))
            {
                return false;
            }

            string hostname = PortalConfiguration.FederationPortalHostname;
            if (!string.IsNullOrEmpty(hostname) && referrer.Equals(new Uri("http://" + hostname).Host, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            string domain = (PortalConfiguration.FederationCookieDomain ?? string.Empty).TrimStart('.');
            if (!string.IsNullOrEmpty(domain))
            {
                return referrer.Equals(domain, StringComparison.OrdinalIgnoreCase) || referrer.EndsWith("." + domain, StringComparison.OrdinalIgnoreCase);
            }
            return false;
        }

        /// <summary>
        /// With https enabled, a plain http request is redirected to https and ends here.
        /// </summary>
        public void EnsureHttps(HttpContext context)
        {
            if (PortalConfiguration.HttpsEnabled && !context.Request.IsSecureConnection)
            {
                UriBuilder secureUrl = new UriBuilder(context.Request.Url);
                secureUrl.Scheme = Uri.UriSchemeHttps;
                secureUrl.Port = -1;
                context.Response.Redirect(secureUrl.Uri.ToString(), true);
            }
        }

        #endregion

        #region Page context

        /// <summary>
        /// The language that the request asks for, or that was chosen before; empty when none
        /// </summary>
        public string CurrentLanguage
        {
            get
            {
                return GetPageContextValue(LanguageKey);
            }
        }

        /// <summary>
        /// The municipality that the request asks for, or that was chosen before; empty when none
        /// </summary>
        public string CurrentMunicipality
        {
            get
            {
                return GetPageContextValue(MunicipalityKey);
            }
        }

        /// <summary>
        /// Keeps the language and municipality that the request asks for, for the next requests
        /// </summary>
        public void ResolvePageContext()
        {
            KeepPageContextValue(LanguageKey);
            KeepPageContextValue(MunicipalityKey);
        }

        private string GetPageContextValue(string key)
        {
            HttpContext ctx = HttpContext.Current;
            if (ctx == null)
            {
                return string.Empty;
            }
            string value = ctx.Request.QueryString[key];
            if (string.IsNullOrEmpty(value))
            {
                HttpCookie cookie = ctx.Request.Cookies.Get(CookiePrefix + key);
                value = cookie == null ? string.Empty : cookie.Value;
            }
            return value ?? string.Empty;
        }

        private void KeepPageContextValue(string key)
        {
            HttpContext ctx = HttpContext.Current;
            string value = ctx == null ? null : ctx.Request.QueryString[key];
            if (!string.IsNullOrEmpty(value))
            {
                HttpCookie cookie = new HttpCookie(CookiePrefix + key, value);
                cookie.HttpOnly = true;
                ctx.Response.Cookies.Set(cookie);
            }
        }

        #endregion
    }
}
