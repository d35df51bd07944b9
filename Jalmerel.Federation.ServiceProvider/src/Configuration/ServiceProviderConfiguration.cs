/*
 * Reads the web configuration's app settings to provide a user resolver and a list of allowed
 * referrers, both through GetAppSetting, which turns a missing or empty value into the given
 * default. The resolver is built once by reflection and kept in a static field shared by every
 * instance, while the referrer list is rebuilt from the setting on every read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Configuration;
using Jalmerel.Federation.ServiceProvider.UserResolver.Interfaces;

namespace Jalmerel.Federation.ServiceProvider.Configuration
{
    public class ServiceProviderConfiguration	{
		static IUserResolver userResolver = null;
		public IUserResolver UserResolver
		{
			get
			{
				if(userResolver != null)
				{
					return userResolver;
				}
				else
				{
					string userResolverConfig = GetAppSetting("Federation.ServiceProvider.UserResolver", string.Empty);
					if(!string.IsNullOrEmpty(userResolverConfig))
					{
						string[] resolverInfo = userResolverConfig.Split(new char[] { ',' });
						if(resolverInfo.Length > 1)
						{
							// The setting is read as "type, assembly", so "My.Resolver, MyLib"
							// creates My.Resolver from MyLib. With fewer than two parts the field
							// stays null and the next read tries again.
							userResolver = (IUserResolver)Activator.CreateInstance(resolverInfo[1].Trim(), resolverInfo[0].Trim()).Unwrap();
						}
					}
				}
				return userResolver;
			}
		}
		public System.Collections.Generic.List<string> AllowedReferrers
		{
			get
			{
				System.Collections.Generic.List<string> referrers = new System.Collections.Generic.List<string>();
				string[] configuredReferrers = GetAppSetting("Security.Federation.AllowedReferrers", string.Empty).Split(new char[] { ',' });
				foreach (string referrer in configuredReferrers.Select(r => r.Trim()))
				{
					// Trims entries, skips empty ones and drops duplicates, so "a, b,,a" gives [a,
					// b].
					if(!string.IsNullOrEmpty(referrer) && !referrers.Contains(referrer)) referrers.Add(referrer);
				}
				return referrers;
			}
		}
        protected string GetAppSetting(string key, string defaultValue)
        {
            string value = WebConfigurationManager.AppSettings.Get(key);
            if (string.IsNullOrEmpty(value))
            {
                return defaultValue;
            }
            return value;
        }
    }
}
