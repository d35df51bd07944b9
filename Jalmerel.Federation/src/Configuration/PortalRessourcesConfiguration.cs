using System;
using Jalmerel.Federation.Context;

namespace Jalmerel.Federation.Configuration
{
    /// <summary>
    /// The portal's script and stylesheet tags, for service providers to put in their pages.
    /// Serialized by its two backing fields.
    /// </summary>
    [Serializable]
    public class PortalRessourcesConfiguration
    {
        /// <summary>
        /// Tags for the portal host of the context; the version is part of each resource's URL
        /// </summary>
        public PortalRessourcesConfiguration(FederationContext context, int version)
        {
            string portalUrl = string.Format("{0}://{1}", context.PortalConfiguration.HttpsEnabled ? "https" : "http", context.PortalConfiguration.FederationPortalHostname);
            Javascripts = string.Format("<script type=\"text/javascript\" src=\"{0}/build/js/script.js?v={1}\"></script>", portalUrl, version);
            Stylesheets = string.Format("<link rel=\"stylesheet\" type=\"text/css\" href=\"{0}/build/css/styles.css?v={1}\" />", portalUrl, version);
        }

        public string Javascripts { get; set; }

        public string Stylesheets { get; set; }
    }
}
