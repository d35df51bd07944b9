/*
 * Acts as the service provider's federation context: one shared instance lazily creates the embed,
 * configuration and user sub-contexts and gives the base class its portal and resource
 * configuration. Portal settings come through ServiceProviderPortalConfiguration and resource
 * settings from a direct identity-service call. Referrer checks fall back to the configured
 * allowed list.
 */
namespace Jalmerel.Federation.ServiceProvider.Context
{
	using System;
	using System.Linq;
    using Jalmerel.Federation.ServiceProvider.FederationIdentityService;
    using Configuration;
    using Caching;
	using Security;
	using UserResolver.Interfaces;

	public class ServiceProviderContext : Jalmerel.Federation.Context.FederationContext
	{
		public static ServiceProviderContext Instance
		{
			// Created on first read and then reused for the rest of the process.
			get {
				if(instance == null)
				{
					instance = new ServiceProviderContext();
				}
				return instance;
			}
		}
		public EmbedContext Embed
		{
			get {
				if(embed == null)
				{
					embed = new EmbedContext(this);
				}
				return embed;
			}
		}
        public ServiceProviderConfiguration ServiceConfiguration
		{
			get {
                if (serviceConfiguration == null) serviceConfiguration = new ServiceProviderConfiguration();
                return serviceConfiguration;
			}
		}
		public UserContext Users
		{
			get {
				if(userContext == null)
				{
					userContext = new UserContext();
				}
				return userContext;
			}
		}
		public override bool IsValidReferrer(string referrer)
		{
			// A referrer the base check rejects is accepted only if it exactly and
			// case-sensitively matches a trimmed entry of AllowedReferrers, which re-reads the
			// setting on each call.
			if(!base.IsValidReferrer(referrer))
			{
				return ServiceConfiguration.AllowedReferrers.Contains(referrer);
			}
			return true;
		}
		protected override Jalmerel.Federation.Configuration.PortalConfiguration GetPortalConfiguration()
		{
			return new ServiceProviderPortalConfiguration();
        }
        protected override Jalmerel.Federation.Configuration.PortalRessourcesConfiguration GetPortalRessourcesConfiguration()
        {
            // Each call opens a new client, makes one remote request and disposes the client, so
            // nothing is cached here.
            using (IdentityServiceClient ic = new IdentityServiceClient())
            {
                return ic.GetRessourcesConfiguration();
            }
        }
		private EmbedContext embed = null;
		private ServiceProviderConfiguration serviceConfiguration = null;
		private UserContext userContext = null;
		private static ServiceProviderContext instance = null;
    }
}
