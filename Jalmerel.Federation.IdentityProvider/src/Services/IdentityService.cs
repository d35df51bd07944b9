/*
 * Serves portal settings and federated users to remote callers over WCF. GetConfiguration and
 * GetUser each identify the caller by client certificate and remote endpoint and log both before
 * reading the shared IdentityProviderContext singleton or asking IdentityFactory for the user.
 * GetRessourcesConfiguration skips the certificate check and logging. IdentityServiceV2 differs
 * only in reading resources from IdentityProviderContextV2.
 */
using System;
using Jalmerel.Federation.IdentityProvider.Context;
using Jalmerel.Federation.Configuration;
using System.ServiceModel;
using System.Security.Cryptography.X509Certificates;
using Jalmerel.Federation.IdentityProvider.Factories;
using Jalmerel.Federation.Diagnostics;
using Jalmerel.Federation.IdentityProvider.Interfaces;
using Jalmerel.Federation.IdentityProvider.Entities;
using System.Security.Authentication;
using System.ServiceModel.Channels;

namespace Jalmerel.Federation.IdentityProvider.Services
{
    public class IdentityService : IIdentityService
    {
        public IdentityServiceConfiguration GetConfiguration()
        {
            // Throws AuthenticationException before anything is built if the certificate's domain
            // does not match the cookie domain.
            string callerThumbprint = CheckCertificate();
            string callerHost = GetCallerHost();
            LogManager.Instance.Info(string.Format("{0}<{1}> Called GetConfiguration", callerHost, callerThumbprint), this);
            // Copies the portal settings field by field, so a setting added to the portal
            // configuration reaches callers only once it is copied here too.
            IdentityServiceConfiguration configuration = new IdentityServiceConfiguration();
            configuration.FederationCookieName = IdentityProviderContext.Instance.PortalConfiguration.FederationCookieName;
            configuration.FederationCookieExpirationTime = IdentityProviderContext.Instance.PortalConfiguration.FederationCookieExpirationTime;
            configuration.FederationLoginUrl = IdentityProviderContext.Instance.PortalConfiguration.FederationLoginUrl;
            configuration.FederationCookieDomain = IdentityProviderContext.Instance.PortalConfiguration.FederationCookieDomain;
            configuration.FederationPortalHostname = IdentityProviderContext.Instance.PortalConfiguration.FederationPortalHostname;
            configuration.HttpsEnabled = IdentityProviderContext.Instance.PortalConfiguration.HttpsEnabled;
            configuration.FederationPortalHomePath = IdentityProviderContext.Instance.PortalConfiguration.FederationPortalHomePath;
            configuration.LoginReturnUrlParam = IdentityProviderContext.Instance.PortalConfiguration.LoginReturnUrlParam;
            configuration.RefreshUrl = IdentityProviderContext.Instance.PortalConfiguration.RefreshUrl;
            return configuration;
        }

        /// <summary>
        /// Virtual so IdentityServiceV2 can switch the source context. No certificate check or
        /// logging happens on this path.
        /// </summary>
        public virtual PortalRessourcesConfiguration GetRessourcesConfiguration()
        {
            return IdentityProviderContext.Instance.PortalResourcesConfiguration;
        }

        public FederationUser GetUser(string token)
        {
            string callerThumbprint = CheckCertificate();
            string callerHost = GetCallerHost();
            LogManager.Instance.Info(string.Format("{0}<{1}> Called GetUser", callerHost, callerThumbprint), this);
            // The token is passed straight to the factory; this layer does not check it.
            return IdentityFactory.Instance.GetUser(token);
        }

        // Returns caller subject name if cert is valid, otherwise throws an exception
        private string CheckCertificate()
        {
            // A missing certificate returns an empty subject and does not reject the call, so the
            // log line shows an empty thumbprint slot.
            X509Certificate2 receivedCertificate = GetCertificate();
            if (receivedCertificate == null)
            {
                // No cert received
                return string.Empty;
            }
            
            string certDomain = GetCertificateDomain(receivedCertificate);
            // The domain passes on an exact match with a leading dot, or as a suffix. Example:
            // cookie domain ".x.y" and certificate name "*.x.y" gives "x.y", and ".x.y" matches;
            // "host.x.y" passes through EndsWith.
            bool certVerified = ("." + certDomain).Equals(IdentityProviderContext.Instance.PortalConfiguration.FederationCookieDomain)
                                        || certDomain.EndsWith(IdentityProviderContext.Instance.PortalConfiguration.FederationCookieDomain);
            if (certVerified)
            {
                return receivedCertificate.SubjectName.Name;
            }
            else
            {
                // Client certificate was not verified
                string callerHost = GetCallerHost();
                LogManager.Instance.Info(string.Format("ERROR: {0}<{1}> Certificate Domain was invalid - {2}", 
                                                        callerHost, certDomain,
                                                        receivedCertificate.SubjectName.Name), this);
                // Logs before throwing so the rejected domain and subject are recorded, since the
                // exception text carries neither.
                throw new AuthenticationException("Certificate was invalid");
            }
        }

        private string GetCallerHost()
        {
            // Get IP address of caller
            string callerHost = string.Empty;
            try
            {
                if (OperationContext.Current != null)
                {
                    // If the property is absent, the cast yields null and the next line throws.
                    // The catch below then logs the error, and the method returns an empty host
                    // rather than failing the call.
                    RemoteEndpointMessageProperty endpointProperty = OperationContext.Current.IncomingMessageProperties[RemoteEndpointMessageProperty.Name]
                                                                                  as RemoteEndpointMessageProperty;
                    callerHost = string.Format("{0}:{1}", endpointProperty.Address, endpointProperty.Port);
                }
            }
            catch (Exception e)
            {
                LogManager.Instance.Error(string.Format("Error Retrieving CallerHost: {0}", e.ToString()), this);
            }
            callerHost = callerHost ?? string.Empty;
            return callerHost;
        }

        private X509Certificate2 GetCertificate()
        {
            if (OperationContext.Current == null ||
                OperationContext.Current.ServiceSecurityContext == null ||
                OperationContext.Current.ServiceSecurityContext.AuthorizationContext == null ||
                OperationContext.Current.ServiceSecurityContext.AuthorizationContext.ClaimSets == null)
                return null;

            // Only the first X.509 claim set is used; any later certificate claim sets are
            // ignored.
            foreach (var set in OperationContext.Current.ServiceSecurityContext.AuthorizationContext.ClaimSets)
            {
                var x509ClaimSet = set as System.IdentityModel.Claims.X509CertificateClaimSet;
                if (x509ClaimSet != null)
                {
                    return x509ClaimSet.X509Certificate;
                }
            }
            return null;
        }

        private string GetCertificateDomain(X509Certificate2 cert)
        {
            // Reads the certificate's DNS name. The false argument selects the subject rather than
            // the issuer.
            String name = cert.GetNameInfo(X509NameType.DnsName, false);
            if (name.StartsWith("*."))
            {
                // Strips a wildcard prefix so "*.x.y" compares as "x.y" against the cookie domain.
                name = name.Substring(2);
            }

            if (Uri.CheckHostName(name) == UriHostNameType.Dns)
            {
                return name;
            }
            else
            {
                // An invalid host name gets a marker suffix, so it no longer ends with the cookie
                // domain and fails the check in CheckCertificate.
                return string.Format("{0}<Invalid>", name);
            }
        }
    }

    public class IdentityServiceV2 : IdentityService
    {
        /// <summary>
        /// Only the resources source changes in V2; configuration and user lookups still come from
        /// the base class.
        /// </summary>
        public override PortalRessourcesConfiguration GetRessourcesConfiguration()
        {
            return IdentityProviderContextV2.Instance.PortalResourcesConfiguration;
        }
    }
}
