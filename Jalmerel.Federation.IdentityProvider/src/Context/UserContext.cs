/*
 * Tracks the signed-in user through a federation cookie whose name, domain and Secure flag come
 * from IdentityProviderContext.Instance.PortalConfiguration. CurrentUser turns the cookie token
 * into a FederationUser through IdentityFactory, falling back to an anonymous user. Authenticate
 * obtains a token and writes the cookie, RefreshCookie re-sends the existing value, and LogOut
 * sends an expired copy. Every member uses HttpContext.Current, so each needs an active web
 * request.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Jalmerel.Federation.IdentityProvider.Entities;
using Jalmerel.Federation.IdentityProvider.Factories;
using Jalmerel.Federation.Diagnostics;

namespace Jalmerel.Federation.IdentityProvider.Context {
    public class UserContext {
    
        public FederationUser CurrentUser {
            get {
                // A missing or empty cookie, a rejected referrer or an unknown token each ends in
                // a new anonymous user, never null.
                var cookie = HttpContext.Current.Request.Cookies.Get(IdentityProviderContext.Instance.PortalConfiguration.FederationCookieName);
                if (cookie == null || string.IsNullOrEmpty(cookie.Value)) {
                    return this.GetAnonymusUser();
                } else {
                    // The referrer check runs only when a Referer with a host is present; requests
                    // without one go straight to the token lookup.
                    if (HttpContext.Current.Request.UrlReferrer != null && !string.IsNullOrEmpty(HttpContext.Current.Request.UrlReferrer.Host)) {
                        var referrerHost = HttpContext.Current.Request.UrlReferrer.Host;
                        if (!IdentityProviderContext.Instance.IsValidReferrer(referrerHost)) {
                            return this.GetAnonymusUser();
                        }
                    }
                    
                    var token = cookie.Value;
                    var user = IdentityFactory.Instance.GetUser(token);
                    if (user == null) {
                        return this.GetAnonymusUser();
                    } else {
                        return user;
                    }
                }
            }
        }

        /// <summary>
        /// No Expires is set, so browsers keep the cookie only for the session. HttpOnly hides it
        /// from scripts, and Secure is added only when HTTPS is enabled.
        /// </summary>
        public void SetFederationSessionCookie(string token) {
            var cookie = new HttpCookie(IdentityProviderContext.Instance.PortalConfiguration.FederationCookieName, token);
            if (IdentityProviderContext.Instance.PortalConfiguration.HttpsEnabled) {
                cookie.Secure = true;
            }
            cookie.HttpOnly = true;
            cookie.Domain = IdentityProviderContext.Instance.PortalConfiguration.FederationCookieDomain;

            HttpContext.Current.Response.Cookies.Add(cookie);
        }

        public string CurrentUserToken {
            get {
                // Returns string.Empty, never null, when the cookie is absent or empty.
                var cookie = HttpContext.Current.Request.Cookies.Get(IdentityProviderContext.Instance.PortalConfiguration.FederationCookieName);
                if (cookie == null || string.IsNullOrEmpty(cookie.Value)) {
                    return string.Empty;
                }
                return cookie.Value;
            }
        }

		/// <summary>
		/// The cookie is written only when the token is non-empty and the user object passed to the
		/// factory has IsAuthenticated set after the call. The token is returned either way, even
		/// when no cookie is written.
		/// </summary>
		public string Authenticate(AuthenticationContext authContext) {
			var user = this.CurrentUser;
			var token = IdentityFactory.Instance.Authenticate(user, authContext);
			if (!string.IsNullOrEmpty(token) && user.IsAuthenticated) {
				LogManager.Instance.Info("Authenticated", this);
				this.SetFederationSessionCookie(token);
			}
			return token;
		}


        /// <summary>
        /// Each call returns a fresh object, so a caller may change it without affecting others.
        /// </summary>
        public FederationUser GetAnonymusUser() {
            var user = new FederationUser();
            user.Name = "Anonymus";
            user.IsAuthenticated = false;
            user.CPR = string.Empty;
            return user;
        }

        /// <summary>
        /// Removing the request cookie only hides it for the rest of this request. The browser
        /// drops its copy because the response sends an empty cookie with the same name and domain,
        /// dated a minute in the past.
        /// </summary>
        public void LogOut() {
            var cookie = HttpContext.Current.Request.Cookies.Get(IdentityProviderContext.Instance.PortalConfiguration.FederationCookieName);
            if (cookie != null) {
                LogManager.Instance.Info("Logout", this);
            }
            HttpContext.Current.Request.Cookies.Remove(IdentityProviderContext.Instance.PortalConfiguration.FederationCookieName);

            var logoutCookie = new HttpCookie(IdentityProviderContext.Instance.PortalConfiguration.FederationCookieName, string.Empty);
            if (IdentityProviderContext.Instance.PortalConfiguration.HttpsEnabled) {
                logoutCookie.Secure = true;
            }
            logoutCookie.HttpOnly = true;
            logoutCookie.Domain = IdentityProviderContext.Instance.PortalConfiguration.FederationCookieDomain;
            logoutCookie.Expires = DateTime.Now.AddMinutes(-1);

            HttpContext.Current.Response.Cookies.Add(logoutCookie);
        }

        /// <summary>
        /// Re-sends the current value with the current domain and Secure settings. Nothing is sent
        /// when the cookie is missing or empty.
        /// </summary>
        public void RefreshCookie() {
            var cookie = HttpContext.Current.Request.Cookies.Get(IdentityProviderContext.Instance.PortalConfiguration.FederationCookieName);
            if (cookie != null && !string.IsNullOrEmpty(cookie.Value)) {
                var value = cookie.Value;
                if (!string.IsNullOrEmpty(value)) {
                    var refreshCookie = new HttpCookie(IdentityProviderContext.Instance.PortalConfiguration.FederationCookieName, value);
                    if (IdentityProviderContext.Instance.PortalConfiguration.HttpsEnabled) {
                        refreshCookie.Secure = true;
                    }
                    refreshCookie.HttpOnly = true;
                    refreshCookie.Domain = IdentityProviderContext.Instance.PortalConfiguration.FederationCookieDomain;
                    HttpContext.Current.Response.Cookies.Add(refreshCookie);
                }
            }
        }
    }
}
