/*
 * Data contract of cookie, login and portal settings, returned by
 * IIdentityService.GetConfiguration.
 */
using System;

using System.Runtime.Serialization;

namespace Jalmerel.Federation.IdentityProvider.Entities {
    [Serializable()]
    [DataContract()]
	public class IdentityServiceConfiguration {
        /// <summary>
        /// Only four properties get defaults here. FederationCookieDomain,
        /// FederationPortalHomePath, LoginReturnUrlParam and RefreshUrl start as null and
        /// HttpsEnabled starts as false, so callers must handle null for those strings.
        /// </summary>
        public IdentityServiceConfiguration() {
            this.FederationLoginUrl = string.Empty;
            this.FederationCookieName = string.Empty;
            this.FederationCookieExpirationTime = 0;
            this.FederationPortalHostname = string.Empty;
        }

        [DataMember()]
        public string FederationCookieDomain { get; set; }

        /// <summary>
        /// Defaults to 0 in the constructor.
        /// </summary>
        [DataMember()]
        public int FederationCookieExpirationTime { get; set; }

        [DataMember()]
        public string FederationCookieName { get; set; }

        [DataMember()]
        public string FederationLoginUrl { get; set; }
        
        [DataMember()]
        public string FederationPortalHomePath { get; set; }

        [DataMember()]
        public string FederationPortalHostname { get; set; }

        [DataMember()]
        public bool HttpsEnabled { get; set; }

        [DataMember()]
        public string LoginReturnUrlParam { get; set; }

        [DataMember()]
        public string RefreshUrl { get; set; }
    }
}
