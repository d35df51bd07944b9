/*
 * Resolves the service provider's federation user from the session cookie's token. It tries an
 * application-wide cache, then a configured resolver, then the identity web service, and falls
 * back to an anonymous user. A read that finds a cookie and meets no service error re-issues the
 * cookie with a sliding expiry. Every cookie write goes through UpdateFederationCookie, so all
 * writes share name, domain and flags.
 */
using System;
using System.Web;

namespace Jalmerel.Federation.ServiceProvider.Context
{
	using Jalmerel.Federation.ServiceProvider.FederationIdentityService;
	using Diagnostics;
	using Caching;
	using Configuration;

	using FIS = Jalmerel.Federation.ServiceProvider.FederationIdentityService;
	public class UserContext
	{
        public string CurrentUserToken
        {
            get
            {
                HttpCookie cookie = HttpContext.Current.Request.Cookies.Get(ServiceProviderContext.Instance.PortalConfiguration.FederationCookieName);
                if (cookie == null || string.IsNullOrEmpty(cookie.Value))
                {
                    return string.Empty;
                }
                return cookie.Value;
            }
        }
		public FIS.FederationUser CurrentUser
		{
			get {
				HttpContext ctx = HttpContext.Current;
				if (ctx.Request.UrlReferrer != null && !string.IsNullOrEmpty(ctx.Request.UrlReferrer.Host))
				{
					string urlreferrer = ctx.Request.UrlReferrer.Host;
					if(!ServiceProviderContext.Instance.IsValidReferrer(urlreferrer))
					{
						return GetAnonymousUser();
					}
				}
                ServiceProviderContext.Instance.ResolvePageContext();
				HttpCookie cookie = ctx.Request.Cookies.Get(ServiceProviderContext.Instance.PortalConfiguration.FederationCookieName);
				if(cookie == null || string.IsNullOrEmpty(cookie.Value))
				{
					return GetAnonymousUser();
				}
				string token = cookie.Value;
				// Keyed by the raw token in application scope, so all requests with the same
				// cookie share one entry. A hit skips the resolver and the service.
				FIS.FederationUser result = (FIS.FederationUser)CacheUtil.GetCache(token, CacheUtil.CacheScope.Application);
				if(result == null)
				{
					if(ServiceProviderContext.Instance.ServiceConfiguration.UserResolver != null)
					{
						result = ServiceProviderContext.Instance.ServiceConfiguration.UserResolver.ResolveUser(token);
					}
					if(result == null)
					{
						LogManager.Instance.Info("Calling GetUser", this);
						try
						{
							using(FIS.IdentityServiceClient service = new FIS.IdentityServiceClient())
							{
								result = service.GetUser(token);
							}
						}
						catch(Exception ex)
						{
							LogManager.Instance.Error("Failed to GetUser - " + ex.ToString(), this);
							// A service failure returns the anonymous user without caching it or
							// refreshing the cookie, so the next read calls the service again.
							return GetAnonymousUser();
						}
					}
					if(result != null)
					{
						LogManager.Instance.Info("GetUser", this);
					}
				}
				if(result == null)
				{
					result = GetAnonymousUser();
				}
				// Written back even on a cache hit. A token that resolves to no user is cached as
				// the anonymous user, so later reads skip the lookups while that entry lasts.
				CacheUtil.SetCache(token, result, CacheUtil.CacheScope.Application);

				RefreshFederationCookie(ctx);

				return result;
			}
		}
		public void Login(string returnUrl)
		{
			ServiceProviderContext ctx = ServiceProviderContext.Instance;
			string redirectUrl = ctx.PortalConfiguration.FederationLoginUrl + "?" + ctx.PortalConfiguration.LoginReturnUrlParam + "=" + HttpUtility.UrlEncode(returnUrl);
			// Passing true ends the response, so nothing after this call runs for the request.
			HttpContext.Current.Response.Redirect(redirectUrl, true);
		}
		public void LogOut()
		{
			HttpContext ctx = HttpContext.Current;
			ServiceProviderContext portalContext = ServiceProviderContext.Instance;
			HttpCookie cookie = ctx.Request.Cookies.Get(portalContext.PortalConfiguration.FederationCookieName);
			if(cookie != null)
			{
				LogManager.Instance.Info("Logout", this);
			}
			// Removing the cookie from the request makes later CurrentUser reads in this request
			// return the anonymous user, and stops RefreshFederationCookie from re-issuing the
			// token.
			ctx.Request.Cookies.Remove(portalContext.PortalConfiguration.FederationCookieName);
			ClearFederationCookie(ctx);
		}
		public void RefreshFederationCookie(HttpContext ctx) 
		{
			HttpCookie cookie = ctx.Request.Cookies.Get(ServiceProviderContext.Instance.PortalConfiguration.FederationCookieName);
			if (cookie != null)
			{
				string value = cookie.Value;
				if (!string.IsNullOrEmpty(value))
				{
					// The expiry slides forward in minutes: with FederationCookieExpirationTime
					// 20, each read sets it to now plus 20 minutes. A missing or empty cookie
					// writes nothing.
					UpdateFederationCookie(value, DateTime.Now.AddMinutes(ServiceProviderContext.Instance.PortalConfiguration.FederationCookieExpirationTime), ctx);
				}
			}
		}
		private static void ClearFederationCookie(HttpContext ctx)
		{
			UpdateFederationCookie(string.Empty, DateTime.Now.AddMinutes(-1), ctx);
		}
		private static FIS.FederationUser GetAnonymousUser()
		{
			return new FIS.FederationUser() { Name = "Anonymus", IsAuthenticated = false, CPR = string.Empty };
		}
		private static void UpdateFederationCookie(string value, DateTime expires,HttpContext ctx)
		{
			ServiceProviderContext portalContext = ServiceProviderContext.Instance;
			HttpCookie cookie = new HttpCookie(portalContext.PortalConfiguration.FederationCookieName, value);
			cookie.Secure = portalContext.PortalConfiguration.HttpsEnabled;
			cookie.HttpOnly = true;
			cookie.Domain = portalContext.PortalConfiguration.FederationCookieDomain;
			cookie.Expires = expires;
			// Any same-named cookie already queued on the response is dropped first. So if
			// CurrentUser refreshed the cookie earlier in the request, LogOut's expired cookie
			// replaces it and only one is sent.
			if (ctx.Response.Cookies.Get(portalContext.PortalConfiguration.FederationCookieName) != null)
			{
				ctx.Response.Cookies.Remove(portalContext.PortalConfiguration.FederationCookieName);
			}
			ctx.Response.Cookies.Add(cookie);           

		}
	}
}
