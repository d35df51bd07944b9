using Jalmerel.Federation.IdentityProvider.Context;

namespace Jalmerel.Federation.IdentityProvider.Refresh
{
    /// <summary>
    /// It simply refreshes the expiration period of the users authentication cookie.
    /// It is sent back to the client as a JavaScript file (ContentType = "text/javascript")
    /// </summary>
    public class RefreshHandler : System.Web.IHttpHandler
    {
        #region IHttpHandler Members

        public bool IsReusable
        {
            get { return false; }
        }

        public void ProcessRequest(System.Web.HttpContext context)
        {
            // Runs before anything else, so a request that EnsureHttps rejects or redirects never
            // reaches the cookie refresh.
            IdentityProviderContext.Instance.EnsureHttps(context);
            // Only an authenticated user gets a renewed cookie; anonymous callers still receive
            // the same empty script response.
            if (IdentityProviderContext.Instance.Users.CurrentUser.IsAuthenticated)
            {
                IdentityProviderContext.Instance.Users.RefreshCookie();
            }
            System.Web.HttpContext.Current.Response.Headers.Add("Access-Control-Allow-Origin", "*");
            System.Web.HttpContext.Current.Response.ContentType = "text/javascript";
            // The body is always empty; the caller only needs the request to complete and the
            // cookie header to arrive.
            System.Web.HttpContext.Current.Response.End();
            System.Web.HttpContext.Current.Response.Flush();
        }

        #endregion
    }
}
