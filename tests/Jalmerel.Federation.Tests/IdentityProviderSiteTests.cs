/*
 * Checks the running IdP site over HTTP with the Http helper, never following redirects, and its
 * identity web service through the service providers' IdentityServiceClient. Each test signs in
 * afresh through SignIn, so no session is shared between tests. The service tests run once against
 * IdentityService.svc and once against IdentityServiceV2.svc, and the same client contract must
 * work with both.
 */
using System;
using System.Net;
using System.ServiceModel;
using Jalmerel.Federation.ServiceProvider.FederationIdentityService;
using Xunit;

namespace Jalmerel.Federation.Tests
{
    /// <summary>
    /// The IdP site on 127.0.0.1:8081 (start.sh starts it): sign in, current user, sign out, refresh,
    /// header and the identity web service, called through the service providers' client.
    /// </summary>
    public class IdentityProviderSiteTests
    {
        private const string Site = "http://127.0.0.1:8081";
        private const string Home = Site + "/Default.aspx";

        /// <summary>
        /// Signs in and returns the federation cookie, "name=token"
        /// </summary>
        private static string SignIn()
        {
            // Login.aspx without a returnurl still signs in; the cookie is taken from the
            // redirect's Set-Cookie.
            return Http.Request(Site + "/Login.aspx").FederationCookie;
        }

        private static IdentityServiceClient Client(string service)
        {
            // A plain BasicHttpBinding matches the site's unsecured http endpoint, and the path
            // picks the service version.
            return new IdentityServiceClient(new BasicHttpBinding(), new EndpointAddress(Site + "/" + service));
        }

        [Fact]
        public void SignInRedirectsToTheReturnUrlWithATokenCookie()
        {
            Http page = Http.Request(Site + "/Login.aspx?returnurl=" + Uri.EscapeDataString("http://127.0.0.1:8082/Default.aspx?a=1"));
            Assert.Equal(HttpStatusCode.Found, page.Status);
            Assert.Equal("http://127.0.0.1:8082/Default.aspx?a=1", page.Location);
            // The token is a 36-character run of hex digits and dashes.
            Assert.Matches("JalmerelFederation=[0-9a-f-]{36};", page.SetCookie);
            // Without a returnurl the redirect goes to the portal's home path, given as a relative
            // URL.
            Assert.Equal("/Default.aspx", Http.Request(Site + "/Login.aspx").Location);
        }

        [Fact]
        public void HomePageShowsTheSignedInUserUntilLogOut()
        {
            string cookie = SignIn();
            Http page = Http.Request(Home, cookie);
            Assert.Contains("<span id=\"username\">Anders And</span>", page.Body);
            Assert.Contains("portalheader loggedin", page.Body);
            Assert.Contains(">Anineq</a>", page.Body);

            // Logging out answers with an emptied, expiring cookie and renders the page as
            // anonymous already.
            Http logout = Http.Request(Home + "?logout=true", cookie);
            Assert.Matches("JalmerelFederation=;.*expires=", logout.SetCookie);
            Assert.Contains("<span id=\"username\">Anonymus</span>", logout.Body);
            // A later request without the cookie stays anonymous.
            Assert.Contains("<span id=\"username\">Anonymus</span>", Http.Request(Home).Body);
        }

        [Fact]
        public void OnlyThePortalsOwnHostsMayReferTheSignedInUser()
        {
            string cookie = SignIn();
            // A foreign Referer makes the page treat the cookie's user as anonymous, while a
            // loopback referrer on another port keeps the user.
            Assert.Contains(">Anonymus<", Http.Request(Home, cookie, "http://example.org/page").Body);
            Assert.Contains(">Anders And<", Http.Request(Home, cookie, "http://127.0.0.1:8082/page").Body);
        }

        [Fact]
        public void RefreshRenewsTheCookieOfASignedInUserOnly()
        {
            string cookie = SignIn();
            Http refresh = Http.Request(Site + "/Refresh.ashx", cookie);
            Assert.Equal("text/javascript", refresh.ContentType);
            // The handler writes no script; it only renews the cookie.
            Assert.Equal(string.Empty, refresh.Body);
            // The renewed cookie carries the same token, followed by its attributes.
            Assert.StartsWith(cookie + ";", refresh.SetCookie);

            // An unknown token still gets the JavaScript content type but no cookie.
            Http anonymous = Http.Request(Site + "/Refresh.ashx", "JalmerelFederation=unknown");
            Assert.Equal("text/javascript", anonymous.ContentType);
            Assert.DoesNotContain("JalmerelFederation", anonymous.SetCookie);
        }

        [Fact]
        public void HeaderFollowsTheLanguageAndMunicipalityAsked()
        {
            // Language and municipality come from the query string, and both are marked active in
            // the header.
            string header = Http.Request(Home + "?language=da-DK&municipality=960&returnurl=http%3a%2f%2fsp").Body;
            Assert.Contains("lang=\"da-DK\"", header);
            Assert.Contains("<li class=\"active\"><a href=\"?language=da-DK\">", header);
            Assert.Contains("<li class=\"active\"><a href=\"?municipality=960\">Avannaata Kommunia</a>", header);
            // The login link returns to this page with its query, URL-encoded.
            Assert.Contains("href=\"http://127.0.0.1:8081/Login.aspx?returnurl=http%3a%2f%2f127.0.0.1%3a8081%2fDefault.aspx%3flanguage", header);
            Assert.Contains(">Log ind</a>", header);
            // The returnurl parameter is echoed into a form value still encoded.
            Assert.Contains("value=\"http%3a%2f%2fsp\"", header);
            // Without a language the login link shows a different text, so da-DK is not the
            // default.
            Assert.Contains(">Iserfissaq</a>", Http.Request(Home).Body);
        }

        [Theory]
        [InlineData("IdentityService.svc")]
        [InlineData("IdentityServiceV2.svc")]
        public void GetUserResolvesSignedInTokensOnly(string service)
        {
            // The cookie is "name=token", so the second part of the split is the token.
            string token = SignIn().Split('=')[1];
            using (IdentityServiceClient client = Client(service))
            {
                FederationUser user = client.GetUser(token);
                Assert.Equal(new object[] { "Anders And", "010101-0000", true }, new object[] { user.Name, user.CPR, user.IsAuthenticated });
                Assert.Null(client.GetUser("unknown"));
            }
        }

        [Theory]
        [InlineData("IdentityService.svc")]
        [InlineData("IdentityServiceV2.svc")]
        public void GetConfigurationHandsOutThePortalSettings(string service)
        {
            using (IdentityServiceClient client = Client(service))
            {
                IdentityServiceConfiguration config = client.GetConfiguration();
                // The lifetime is 20 minutes, the hostname includes the port, and HttpsEnabled is
                // false because the site runs on plain http.
                Assert.Equal(new object[] { "JalmerelFederation", 20, Site + "/Login.aspx", "/Default.aspx", "127.0.0.1:8081", false, "returnurl", Site + "/Refresh.ashx" },
                    new object[] { config.FederationCookieName, config.FederationCookieExpirationTime, config.FederationLoginUrl, config.FederationPortalHomePath, config.FederationPortalHostname, config.HttpsEnabled, config.LoginReturnUrlParam, config.RefreshUrl });
            }
        }

        [Theory]
        [InlineData("IdentityService.svc", "v=1")]
        [InlineData("IdentityServiceV2.svc", "v=2")]
        public void RessourcesConfigurationCarriesTheServiceVersion(string service, string version)
        {
            using (IdentityServiceClient client = Client(service))
            {
                Configuration.PortalRessourcesConfiguration resources = client.GetRessourcesConfiguration();
                // The query string appended to the script and stylesheet URLs tells the service
                // versions apart.
                Assert.Contains("src=\"http://127.0.0.1:8081/build/js/script.js?" + version + "\"", resources.Javascripts);
                Assert.Contains("href=\"http://127.0.0.1:8081/build/css/styles.css?" + version + "\"", resources.Stylesheets);
            }
        }
    }
}
