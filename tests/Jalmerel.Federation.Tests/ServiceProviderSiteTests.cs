/*
 * Drives the running SP and IdP sites over HTTP through the Http helper and checks what the SP
 * page shows. User pulls the user name, CPR and FederationPid spans out of a page and joins them
 * with ';', so a signed-out page reads as 'Anonymus;;;'. One test works in this process instead.
 * There, an HttpListener relay forwards the identity service's SOAP calls to the IdP but fails the
 * first GetUser, and CurrentUserTwice reads the current user twice inside a ConfiguredDomain whose
 * endpoint points at the relay. The relay must be listening before that read starts, and it stops
 * when the listener is disposed.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Web;
using Jalmerel.Federation.ServiceProvider.Context;
using Jalmerel.Federation.ServiceProvider.UserResolver;
using Xunit;

namespace Jalmerel.Federation.Tests
{
    /// <summary>
    /// The SP example site on 127.0.0.1:8082 against the IdP site on 127.0.0.1:8081 (start.sh starts both):
    /// the current user, sign in and out, the header, the step list's postback and the status; and, in this
    /// process through a relay on 127.0.0.1:8084, the current user when a GetUser call fails.
    /// </summary>
    public class ServiceProviderSiteTests
    {
        private const string Page = "http://127.0.0.1:8082/Default.aspx";
        /// <summary>
        /// The page URL as it appears in a returnurl query value, with lowercase escapes.
        /// </summary>
        private const string EncodedPage = "http%3a%2f%2f127.0.0.1%3a8082%2fDefault.aspx";

        private static string User(Http page)
        {
            // Skip(1) drops group 0, the whole match, leaving the three captured values, each
            // followed by ';'.
            return Regex.Match(page.Body, "<span id=\"username\">(.*)</span>,\\s*CPR: <span id=\"cpr\">(.*)</span>,\\s*FederationPid: <span id=\"federationpid\">(.*)</span>")
                .Groups.Cast<Group>().Skip(1).Aggregate(string.Empty, (all, group) => all + group.Value + ";");
        }

        [Fact]
        public void SignInAtTheIdPGivesThePageTheIdPsUser()
        {
            Http signIn = Http.Request("http://127.0.0.1:8081/Login.aspx?returnurl=" + EncodedPage);
            // Signing in with a returnurl answers with a redirect back to the SP page.
            Assert.Equal(Page, signIn.Location);
            string cookie = signIn.FederationCookie;
            // The IdP's user arrives with a CPR but an empty FederationPid.
            Assert.Equal("Anders And;010101-0000;;", User(Http.Request(Page, cookie)));
        }

        /// <summary>
        /// Passes each call on to the IdP's identity service, but answers the first GetUser with an error
        /// </summary>
        private static void RelayFailingFirstGetUser(HttpListener relay)
        {
            // Shared across loop iterations, so only the first GetUser call fails and every later
            // call is forwarded.
            bool failed = false;
            while (true)
            {
                HttpListenerContext call;
                try
                {
                    // GetContext blocks until a call arrives; once the listener is closed it
                    // throws and the loop ends.
                    call = relay.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                // The body is read in full, ContentLength64 bytes, so it can be resent unchanged.
                byte[] body = new BinaryReader(call.Request.InputStream).ReadBytes((int)call.Request.ContentLength64);
                string action = call.Request.Headers["SOAPAction"];
                if (!failed && action.Contains("GetUser"))
                {
                    failed = true;
                    // A 503 with no body makes that one GetUser call fail at the client.
                    call.Response.StatusCode = 503;
                    call.Response.Close();
                    continue;
                }
                using (WebClient client = new WebClient())
                {
                    client.Headers["Content-Type"] = call.Request.ContentType;
                    client.Headers["SOAPAction"] = action;
                    // Forwarded to the IdP at the same path and query with the original content
                    // type and SOAPAction; the IdP's reply and content type go back to the caller.
                    byte[] reply = client.UploadData("http://127.0.0.1:8081" + call.Request.RawUrl, body);
                    call.Response.ContentType = client.ResponseHeaders["Content-Type"];
                    call.Response.Close(reply, false);
                }
            }
        }

        private static object CurrentUserTwice(string token)
        {
            // Under Mono a hand-made HttpContext reads the config as a web application's, and cookies need one:
            // this domain's config file, ConfiguredDomain's Web.config, becomes its application's
            AppDomain domain = AppDomain.CurrentDomain;
            domain.SetData(".appVPath", "/");
            domain.SetData(".appPath", Path.GetDirectoryName(domain.SetupInformation.ConfigurationFile) + "/");
            domain.SetData(".:!MonoAspNetHostedApp!:.", "yes");
            // A hand-made request for the SP page, with a response written into a StringWriter, so
            // code that reads HttpContext.Current has a request to work with.
            HttpContext.Current = new HttpContext(new HttpRequest(string.Empty, Page, string.Empty), new HttpResponse(new StringWriter()));
            // The token goes in the JalmerelFederation cookie, the one the site tests send.
            HttpContext.Current.Request.Cookies.Add(new HttpCookie("JalmerelFederation", token));
            // The first read meets the failing GetUser and the second the forwarded one. The
            // expected 'Anonymus;Anders And' therefore shows the failure affects that read only
            // and is not kept for the next.
            string first = ServiceProviderContext.Instance.Users.CurrentUser.Name;
            return first + ";" + ServiceProviderContext.Instance.Users.CurrentUser.Name;
        }

        [Fact]
        public void AFailedGetUserGivesAnonymusForThatCallOnly()
        {
            // Signing in without a returnurl still sets the cookie; the part after '=' is the
            // token alone.
            string token = Http.Request("http://127.0.0.1:8081/Login.aspx").FederationCookie.Split('=')[1];
            using (HttpListener relay = new HttpListener())
            {
                relay.Prefixes.Add("http://127.0.0.1:8084/");
                relay.Start();
                // The relay loop runs on a pool thread; disposing the listener at the end of the
                // using block makes GetContext throw and the loop return.
                Task.Run(() => RelayFailingFirstGetUser(relay));
                // The endpoint setting sends the identity service client to the relay instead of
                // the IdP.
                Assert.Equal("Anonymus;Anders And", ConfiguredDomain.Run(CurrentUserTwice, token, "endpoint:FederationIdentityService.IIdentityService=http://127.0.0.1:8084/IdentityService.svc"));
            }
        }

        [Fact]
        public void TestUserTokenGivesThatUserUnlessTheReferrerIsForeign()
        {
            string cookie = "JalmerelFederation=" + new TestUserResolver().CreateUserToken(TestUserResolver.TestUser.JohnMogensen);
            // The third argument is the referrer; a localhost referrer lets the token's user
            // through with that user's CPR and FederationPid.
            Assert.Equal("John Mogensen;0606606068;8D03458F-A042-4E8D-B6BD-B220EA7BD596;", User(Http.Request(Page, cookie, "http://localhost/")));
            // The same cookie with a foreign referrer gives the anonymous user.
            Assert.Equal("Anonymus;;;", User(Http.Request(Page, cookie, "http://example.org/")));
        }

        [Fact]
        public void LoginRedirectsToTheIdPAndLogOutExpiresTheCookie()
        {
            // login=true redirects to the IdP's login with the page as returnurl.
            Assert.Equal("http://127.0.0.1:8081/Login.aspx?returnurl=" + EncodedPage, Http.Request(Page + "?login=true").Location);

            Http logout = Http.Request(Page + "?logout=true", "JalmerelFederation=" + new TestUserResolver().CreateUserToken(TestUserResolver.TestUser.Andersine));
            // Log-out answers with the cookie emptied and given an expiry, and the same response
            // already shows the anonymous user.
            Assert.Matches("JalmerelFederation=;.*expires=", logout.SetCookie);
            Assert.Equal("Anonymus;;;", User(logout));
        }

        [Fact]
        public void HeaderAndResourcesComeFromTheIdP()
        {
            string body = Http.Request(Page + "?language=da-DK").Body;
            Assert.Contains("<link rel=\"stylesheet\" type=\"text/css\" href=\"http://127.0.0.1:8081/build/css/styles.css?v=1\" />", body);
            Assert.Contains("<script type=\"text/javascript\" src=\"http://127.0.0.1:8081/build/js/script.js?v=1\"></script>", body);
            Assert.Contains("<div id=\"portalheader\" class=\"portalheader \" lang=\"da-DK\">", body);
            // The login link's returnurl carries the page's own query too, encoded as
            // %3flanguage%3dda-DK.
            Assert.Contains("<a class=\"loginlogout\" href=\"http://127.0.0.1:8081/Login.aspx?returnurl=" + EncodedPage + "%3flanguage%3dda-DK\">Log ind</a>", body);
        }

        [Theory]
        [InlineData("address", "<li class=\"selected completed\">Adresse</li><li onclick=\"__doPostBack(&#39;StepList&#39;,&#39;income&#39;)\" class=\"\">Indkomst</li>")]
        [InlineData("income", "<li onclick=\"__doPostBack(&#39;StepList&#39;,&#39;address&#39;)\" class=\"completed\">Adresse</li><li class=\"selected\">Indkomst</li>")]
        public void BreadcrumbPostbackSelectsTheStepAndKeepsTheSteps(string key, string steps)
        {
            // The first GET gives the starting view state.
            string body = Http.Request(Page).Body;
            // A first post to the other step, then one to this: the steps come through the view state each time.
            foreach (string argument in new[] { key == "address" ? "income" : "address", key })
            {
                // Each post sends back the view state of the previous response.
                string viewState = Regex.Match(body, "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value;
                // EscapeDataString keeps characters such as '+', '/' and '=' in the view state
                // intact in the form body.
                body = Http.Request(Page, form: "__EVENTTARGET=StepList&__EVENTARGUMENT=" + argument + "&__VIEWSTATE=" + Uri.EscapeDataString(viewState)).Body;
            }
            // After both posts only the selected step differs between the cases: Adresse stays
            // completed either way, and the disabled Send step and the Hjælp link to the IdP
            // follow.
            Assert.Equal(steps + "<li class=\"disabled\">Send</li><li class=\"\"><a href=\"http://127.0.0.1:8081/Default.aspx\">Hjælp</a></li>",
                Regex.Match(body, "breadcrumbsteplist\">\\s*(.*?)\\s*</ul>").Groups[1].Value);
            Assert.Contains("<span id=\"selectedstep\">" + key + "</span>", body);
        }

        [Fact]
        public void StatusShowsTheIdPConnectionAndTheMissingBuildFiles()
        {
            string body = Http.Request(Page).Body;
            // The status list reports the IdP web service as reachable and the build folder files
            // as failed.
            Assert.Contains("<li>Connection to IP Webservice: : <span style=\"color:#00FF00;\">Success</span></li>", body);
            Assert.Contains("<li>BuildFolderFiles: <span style=\"color:#FF0000;\">Failed</span></li>", body);
        }
    }
}
