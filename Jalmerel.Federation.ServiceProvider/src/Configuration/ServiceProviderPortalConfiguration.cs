/*
 * Supplies portal settings by forwarding every overridden property to an
 * IdentityServiceConfiguration fetched from the identity service. The first property read makes a
 * single GetConfiguration call, and the reply is cached per instance, so later reads on the same
 * instance make no remote call.
 */
using Jalmerel.Federation.ServiceProvider.FederationIdentityService;

namespace Jalmerel.Federation.ServiceProvider.Configuration
{
	using Jalmerel.Federation.Configuration;
	using FIS = Jalmerel.Federation.ServiceProvider.FederationIdentityService;

	public class ServiceProviderPortalConfiguration : PortalConfiguration
	{
		IdentityServiceConfiguration serviceConfiguration = null;
		public override string FederationCookieDomain
		{
			get {
				return ServiceConfiguration.FederationCookieDomain;
			}
		}
		public override int FederationCookieExpirationTime
		{
			get
			{
				return ServiceConfiguration.FederationCookieExpirationTime;
			}
		}
		public override string FederationCookieName
		{
			get
			{
				return ServiceConfiguration.FederationCookieName;
			}
		}
		public override string FederationLoginUrl
		{
			get
			{
				return ServiceConfiguration.FederationLoginUrl;
			}
		}
		public override string FederationPortalHomePath
		{
			get
			{
				return ServiceConfiguration.FederationPortalHomePath;
			}
		}
		public override string FederationPortalHostname
		{
			get
			{
				return ServiceConfiguration.FederationPortalHostname;
			}
		}
		public override bool HttpsEnabled
		{
			get {
				return ServiceConfiguration.HttpsEnabled;
			}
		}
		public override string LoginReturnUrlParam
		{
			get
			{
				return ServiceConfiguration.LoginReturnUrlParam;
			}
		}
		public override string RefreshUrl
		{
			get {
                return ServiceConfiguration.RefreshUrl;
			}
		}
		/// <summary>
		/// If the call throws or returns null, nothing is cached and the next read calls the
		/// service again.
		/// </summary>
		IdentityServiceConfiguration ServiceConfiguration
		{
			get
			{
				if (serviceConfiguration == null)
				{
					// The client is disposed right after the one call, which closes its channel.
					using (IdentityServiceClient client = new IdentityServiceClient())
					{
						serviceConfiguration = client.GetConfiguration();
					}
				}
				return serviceConfiguration;
			}
		}
	}
}
