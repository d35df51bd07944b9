/*
 * Authenticates users and resolves tokens to users through an IIdentityProvider implementation
 * that is created by reflection from the configured IdentityProviderType. Each token that is
 * issued or resolved is stored in the application-scope cache with the user-cache timeout, and the
 * active-user count is read back from that cache. Static state holds a running login total and two
 * settings read lazily from appSettings. Each of these is guarded by its own lock, and the set
 * methods can override them.
 */
using System;
using System.Web.Configuration;
using Jalmerel.Federation.Caching;
using Jalmerel.Federation.Diagnostics;
using Jalmerel.Federation.IdentityProvider.Context;
using Jalmerel.Federation.IdentityProvider.Entities;
using Jalmerel.Federation.IdentityProvider.Interfaces;


namespace Jalmerel.Federation.IdentityProvider.Factories
{
    public class IdentityFactory : IIdentityProvider
    {
        #region Instance

        private static IIdentityProvider identityProvider = null;

        private static IdentityFactory instance = new IdentityFactory();

        /// <summary>
        /// This is loaded in the same way as the address provider: "Type, Assembly" is split on the
        /// comma, and if there is no comma the value stays null and the load is retried on each
        /// access.
        /// </summary>
        public static IIdentityProvider IdentityProvider
        {
            get
            {
                if (identityProvider == null)
                {
                    string[] assemblyInfo = IdentityProviderContext.Instance.ServiceConfiguration.IdentityProviderType.Split(',');
                    if (assemblyInfo.Length > 1)
                    {
                        identityProvider = (IIdentityProvider)Activator.CreateInstance(assemblyInfo[1].Trim(), assemblyInfo[0].Trim()).Unwrap();

                    }
                }
                return identityProvider;
            }
        }

        public static IdentityFactory Instance
        {
            get
            {
                return instance;
            }
        }

        #endregion

        #region IIdentityProvider Members

        /// <summary>
        /// Only a non-empty token is cached and counted. A null or empty token from the provider is
        /// returned with no side effects.
        /// </summary>
        public string Authenticate(FederationUser identity, AuthenticationContext context)
        {
            string token = IdentityProvider.Authenticate(identity, context);
            if (!string.IsNullOrEmpty(token))
            {
                CacheUtil.SetCache(token, identity, CacheUtil.CacheScope.Application, GetUserCacheTimeout());
                lock (totalUsersLoggedInCountLockHandle)
                {
                    totalUsersLoggedInCount++;
                }
                LogManager.Instance.Info($"Authenticate - CurrentlyLoggedInUsersCount: {GetActiveUserCount()}, TotalLoggedInUsersCount: {GetTotalUsersLoggedInCount()}", this);
            }
            return token;
        }

        /// <summary>
        /// The cache is checked first. A null from the provider is not cached, so an unknown token
        /// reaches the provider on every call.
        /// </summary>
        public FederationUser GetUser(string token)
        {
            FederationUser user = (FederationUser)CacheUtil.GetCache(token, CacheUtil.CacheScope.Application);

            // User was in the cache, return it.
            if (user != null)
            {
                return user;
            }

            user = IdentityProvider.GetUser(token);
            if (user != null)
            {
                CacheUtil.SetCache(token, user, CacheUtil.CacheScope.Application, GetUserCacheTimeout());
                LogManager.Instance.Info("GetUser", this);
            }
            return user;
        }

        #endregion

        /// <summary>
        /// This is the entry count that CacheUtil reports for the whole application scope, so it is
        /// not limited to entries added by this class.
        /// </summary>
        public int GetActiveUserCount()
        {
            return CacheUtil.GetCacheCount(CacheUtil.CacheScope.Application);
        }

        /// <summary>
        /// The comparison is strict. With the default limit of 10000000, the count must reach
        /// 10000001 before this returns true.
        /// </summary>
        public bool ActiveUsersExceedAllowedUserCount()
        {
            return GetActiveUserCount() > GetMaxActiveUsersAllowed();
        }

        /// <summary>
        /// This total is only ever incremented, once for each successful Authenticate. It is
        /// guarded by the string held in the field below.
        /// </summary>
        private static int totalUsersLoggedInCount = 0;
        private static string totalUsersLoggedInCountLockHandle = "Jalmerel.Federation.IdentityProvider.Factories.IdentityFactory.totalUsersLoggedInCountLockHandle";

        public int GetTotalUsersLoggedInCount()
        {
            int returnValue = 0;
            lock (totalUsersLoggedInCountLockHandle)
            {
                returnValue = totalUsersLoggedInCount;
            }
            return returnValue;
        }

        /// <summary>
        /// A negative value means the timeout has not been loaded yet.
        /// </summary>
        private static int userCacheTimeout = -1;
        private static string userCacheTimeoutLockHandle = "Jalmerel.Federation.IdentityProvider.Factories.IdentityFactory.userCacheTimeoutHandle";
        /// <summary>
        /// Returns the timeout length for how long session data with the IdP will be
        /// kept in the cache before being scrubbed 
        /// </summary>
        /// <remarks>Can be set in the web.config like so: &lt;add key="IdentityFactory.UserCacheTimeout" value="600" /&gt;</remarks>
        /// <returns></returns>
        public int GetUserCacheTimeout()
        {
            int returnValue = 0;
            lock (userCacheTimeoutLockHandle)
            {
                if (userCacheTimeout < 0)
                {
                    int r = 0;
                    // If the appSetting is missing or empty, the portal's
                    // FederationCookieExpirationTime is used. If the text does not parse, the
                    // value is 20. For example, "600" gives 600 and "abc" gives 20. A parsed
                    // negative such as "-5" is stored, but because it is below zero the setting is
                    // read again on the next call.
                    string sTimeout = GetAppSetting("IdentityFactory.UserCacheTimeout", IdentityProviderContext.Instance.PortalConfiguration.FederationCookieExpirationTime.ToString());
                    if (!int.TryParse(sTimeout, out r))
                    {
                        r = 20;
                    }
                    userCacheTimeout = r;
                }
                returnValue = userCacheTimeout;
            }
            return returnValue;
        }

        private static int _maxActiveUsersAllowed = -1;
        private static string _maxActiveUsersAllowedLockHandle = "Jalmerel.Federation.IdentityProvider.Factories.IdentityFactory._maxActiveUsersAllowed";
        /// <summary>
        /// Returns the total number of active users allowed to be active in the backend's cache.
        /// </summary>
        /// <remarks>Can be set in the web.config like so: &lt;add key="IdentityFactory.MaxActiveUsersAllowed" value="10000000" /&gt;</remarks>
        /// <returns></returns>
        public int GetMaxActiveUsersAllowed()
        {
            int returnValue = 0;
            lock (_maxActiveUsersAllowedLockHandle)
            {
                if (_maxActiveUsersAllowed < 0)
                {
                    int r = 0;
                    // The default and the fallback for unparsable text are both 10000000. As with
                    // the timeout, a negative parsed value is read again on every call.
                    string sCount = GetAppSetting("IdentityFactory.MaxActiveUsersAllowed", "10000000");
                    if (!int.TryParse(sCount, out r))
                    {
                        r = 10000000;
                    }
                    _maxActiveUsersAllowed = r;
                }
                returnValue = _maxActiveUsersAllowed;
            }
            return returnValue;
        }

        /// <summary>
        /// This overrides the configured limit. Passing a negative value makes the next
        /// GetMaxActiveUsersAllowed reload the limit from appSettings.
        /// </summary>
        public void SetMaxActiveUsersAllowed(int newValue)
        {
            lock (_maxActiveUsersAllowedLockHandle)
            {
                _maxActiveUsersAllowed = newValue;
            }
        }

        /// <summary>
        /// Passing a negative value makes the next GetUserCacheTimeout reload the timeout from
        /// appSettings.
        /// </summary>
        public void SetUserCacheTimeout(int newTimeout)
        {
            lock (userCacheTimeoutLockHandle)
            {
                userCacheTimeout = newTimeout;
            }
        }

        /// <summary>
        /// The default is returned both when the key is absent and when its value is an empty
        /// string.
        /// </summary>
        private static string GetAppSetting(string key, string defaultValue)
        {
            string returnValue = WebConfigurationManager.AppSettings.Get(key);
            if (string.IsNullOrEmpty(returnValue))
            {
                return defaultValue;
            }
            return returnValue;
        }
    }
}
