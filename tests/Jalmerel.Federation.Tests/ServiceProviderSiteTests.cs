using System;
using System.Linq;
using System.Text.RegularExpressions;
using Jalmerel.Federation.ServiceProvider.UserResolver;
using Xunit;

namespace Jalmerel.Federation.Tests
{
    /// <summary>
    /// The SP example site on 127.0.0.1:8082 against the IdP site on 127.0.0.1:8081 (start.sh starts both):
    /// the current user, sign in and out, the header, the step list's postback and the status.
    /// </summary>
    public class ServiceProviderSiteTests
    {
        private const string Page = "http://127.0.0.1:8082/Default.aspx";
        private const string EncodedPage = "http%3a%2f%2f127.0.0.1%3a8082%2fDefault.aspx";

        private static string User(Http page)
        {
            return Regex.Match(page.Body, "<span id=\"username\">(.*)</span>,\\s*CPR: <span id=\"cpr\">(.*)</span>,\\s*FederationPid: <span id=\"federationpid\">(.*)</span>")
                .Groups.Cast<Group>().Skip(1).Aggregate(string.Empty, (all, group) => all + group.Value + ";");
        }

        [Fact]
        public void SignInAtTheIdPGivesThePageTheIdPsUser()
        {
            Http signIn = Http.Request("http://127.0.0.1:8081/Login.aspx?returnurl=" + EncodedPage);
            Assert.Equal(Page, signIn.Location);
            string cookie = signIn.FederationCookie;
            Assert.Equal("Anders And;010101-0000;;", User(Http.Request(Page, cookie)));
        }

        [Fact]
        public void TestUserTokenGivesThatUserUnlessTheReferrerIsForeign()
        {
            string cookie = "JalmerelFederation=" + new TestUserResolver().CreateUserToken(TestUserResolver.TestUser.JohnMogensen);
            Assert.Equal("John Mogensen;0606606068;8D03458F-A042-4E8D-B6BD-B220EA7BD596;", User(Http.Request(Page, cookie, "http://localhost/")));
            Assert.Equal("Anonymus;;;", User(Http.Request(Page, cookie, "http://example.org/")));
        }

        [Fact]
        public void LoginRedirectsToTheIdPAndLogOutExpiresTheCookie()
        {
            Assert.Equal("http://127.0.0.1:8081/Login.aspx?returnurl=" + EncodedPage, Http.Request(Page + "?login=true").Location);

            Http logout = Http.Request(Page + "?logout=true", "JalmerelFederation=" + new TestUserResolver().CreateUserToken(TestUserResolver.TestUser.Andersine));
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
            Assert.Contains("<a class=\"loginlogout\" href=\"http://127.0.0.1:8081/Login.aspx?returnurl=" + EncodedPage + "%3flanguage%3dda-DK\">Log ind</a>", body);
        }

        [Theory]
        [InlineData("address", "<li class=\"selected completed\">Adresse</li><li onclick=\"__doPostBack(&#39;StepList&#39;,&#39;income&#39;)\" class=\"\">Indkomst</li>")]
        [InlineData("income", "<li onclick=\"__doPostBack(&#39;StepList&#39;,&#39;address&#39;)\" class=\"completed\">Adresse</li><li class=\"selected\">Indkomst</li>")]
        public void BreadcrumbPostbackSelectsTheStepAndKeepsTheSteps(string key, string steps)
        {
            string body = Http.Request(Page).Body;
            // A first post to the other step, then one to this: the steps come through the view state each time.
            foreach (string argument in new[] { key == "address" ? "income" : "address", key })
            {
                string viewState = Regex.Match(body, "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value;
                body = Http.Request(Page, form: "__EVENTTARGET=StepList&__EVENTARGUMENT=" + argument + "&__VIEWSTATE=" + Uri.EscapeDataString(viewState)).Body;
            }
            Assert.Equal(steps + "<li class=\"disabled\">Send</li><li class=\"\"><a href=\"http://127.0.0.1:8081/Default.aspx\">Hjælp</a></li>",
                Regex.Match(body, "breadcrumbsteplist\">\\s*(.*?)\\s*</ul>").Groups[1].Value);
            Assert.Contains("<span id=\"selectedstep\">" + key + "</span>", body);
        }

        [Fact]
        public void StatusShowsTheIdPConnectionAndTheMissingBuildFiles()
        {
            string body = Http.Request(Page).Body;
            Assert.Contains("<li>Connection to IP Webservice: : <span style=\"color:#00FF00;\">Success</span></li>", body);
            Assert.Contains("<li>BuildFolderFiles: <span style=\"color:#FF0000;\">Failed</span></li>", body);
        }
    }
}
