using System;
using System.Web;
using System.Web.Caching;

namespace Jalmerel.Federation.Caching
{
    /// <summary>
    /// Reads and writes cached values; the application scope is the application cache of System.Web.
    /// </summary>
    public static class CacheUtil
    {
        public enum CacheScope
        {
            Application
        }

        /// <summary>
        /// Returns the cached value of the key, or null when there is none
        /// </summary>
        public static object GetCache(string key, CacheScope scope)
        {
            return HttpRuntime.Cache.Get(key);
        }

        /// <summary>
        /// Caches the value until the application cache scrubs it
        /// </summary>
        public static void SetCache(string key, object value, CacheScope scope)
        {
            HttpRuntime.Cache.Insert(key, value);
        }

        /// <summary>
        /// Caches the value until it has not been read for the given number of minutes
        /// </summary>
        public static void SetCache(string key, object value, CacheScope scope, int minutes)
        {
            HttpRuntime.Cache.Insert(key, value, null, Cache.NoAbsoluteExpiration, TimeSpan.FromMinutes(minutes));
        }

        /// <summary>
        /// Number of entries in the scope
        /// </summary>
        public static int GetCacheCount(CacheScope scope)
        {
            return HttpRuntime.Cache.Count;
        }
    }
}
