/*
 * Exercises the service provider library's rules in-process, without a web host. StepList
 * subclasses the step list to expose its protected view-state save and load. It also renders the
 * list into a string through Write, which captures whatever a render delegate writes to an
 * HtmlTextWriter. ThreeSteps builds the shared fixture, and Describe flattens a list into one
 * string so two lists can be compared with a single equality. The referrer test runs inside
 * ConfiguredDomain with an added AllowedReferrers setting.
 */
using System;
using System.IO;
using System.Linq;
using System.Web.UI;
using Jalmerel.Federation.ServiceProvider.Context;
using Jalmerel.Federation.ServiceProvider.Extensions;
using Jalmerel.Federation.ServiceProvider.UI.Webcontrols;
using Jalmerel.Federation.ServiceProvider.UI.Webcontrols.BreadcrumbSteps;
using Jalmerel.Federation.ServiceProvider.UserResolver;
using Xunit;

namespace Jalmerel.Federation.Tests
{
    /// <summary>
    /// The service provider library's rules without a web host: test-user tokens, the referrer rule,
    /// the step list's view state, postback and rendering, and the writer extensions.
    /// </summary>
    public class ServiceProviderRulesTests
    {
        /// <summary>
        /// Opens the step list's protected members
        /// </summary>
        private class StepList : BreadcrumbStepList
        {
            public StepList(params BreadcrumbStep[] steps)
            {
                // The ID appears in the rendered postback calls, as in __doPostBack('steps','a')
                // in the rendering test.
                ID = "steps";
                Steps.AddRange(steps);
            }

            public object SaveState()
            {
                return SaveViewState();
            }

            public void LoadState(object state)
            {
                LoadViewState(state);
            }

            public string Html()
            {
                // The list is put on a new Page before rendering so that it has a page while
                // Render runs; each call adds it to a fresh one.
                new Page().Controls.Add(this);
                return Write(Render);
            }

            public string Describe()
            {
                // Gives the flag, then for each step its key, title, link, selected, enabled and
                // completed values joined by '|', with steps separated by ','. A null LinkUrl
                // appears as empty, so the string covers every field the view-state test needs to
                // compare.
                return EnablePostbackEvents + ":" + string.Join(",", Steps.Select(s => string.Join("|", s.Key, s.Title, s.LinkUrl, s.Selected, s.Enabled, s.Completed)));
            }
        }

        /// <summary>
        /// Renders into a StringWriter and returns what was written.
        /// </summary>
        private static string Write(Action<HtmlTextWriter> render)
        {
            StringWriter text = new StringWriter();
            render(new HtmlTextWriter(text));
            return text.ToString();
        }

        /// <summary>
        /// Step a is enabled and completed, b is enabled and selected, and c only has a link;
        /// together they cover the completed, selected and disabled rendering cases.
        /// </summary>
        private static StepList ThreeSteps()
        {
            return new StepList(
                new BreadcrumbStep { Key = "a", Title = "A", Enabled = true, Completed = true },
                new BreadcrumbStep { Key = "b", Title = "B", Enabled = true, Selected = true },
                new BreadcrumbStep { Key = "c", Title = "C", LinkUrl = "/c" });
        }

        [Fact]
        public void EachTestUsersTokenResolvesToThatUser()
        {
            TestUserResolver resolver = new TestUserResolver();
            // Enum.GetValues walks every declared test user, so a user added to the enum is
            // checked without changing the test.
            foreach (TestUserResolver.TestUser user in Enum.GetValues(typeof(TestUserResolver.TestUser)))
            {
                Assert.Equal(resolver.CreateUser(user).FederationPid, resolver.ResolveUser(resolver.CreateUserToken(user)).FederationPid);
            }
        }

        [Theory]
        [InlineData(0, "")]
        [InlineData(40, "TestUser[0606606066]")]
        [InlineData(60, "TestUser[1234567890]")]
        public void ShortOrForeignTokensResolveToNone(int randomPart, string suffix)
        {
            // The token is randomPart '0' characters followed by the suffix, so 40 gives forty
            // zeros and then the bracketed part; each case must resolve to null.
            Assert.Null(new TestUserResolver().ResolveUser(new string('0', randomPart) + suffix));
        }

        [Theory]
        [InlineData("127.0.0.1", true)]
        [InlineData("localhost", true)]
        [InlineData("sp.test", true)]
        [InlineData("example.org", false)]
        public void PortalHostsAndAllowedReferrersAreValid(string host, bool valid)
        {
            Assert.Equal(valid, ConfiguredDomain.Run(referrer => ServiceProviderContext.Instance.IsValidReferrer(referrer), host, "Security.Federation.AllowedReferrers=localhost,sp.test"));
        }

        [Fact]
        public void ViewStateKeepsTheStepsAndTheFlag()
        {
            StepList saved = ThreeSteps();
            saved.EnablePostbackEvents = true;
            StepList loaded = new StepList();
            // loaded starts with no steps and an untouched flag, so matching Describe strings show
            // that the steps and the true flag both came through the saved state.
            loaded.LoadState(saved.SaveState());
            Assert.Equal(saved.Describe(), loaded.Describe());
        }

        [Theory]
        [InlineData("a", "a", 1)]
        [InlineData("x", "", 0)]
        public void PostbackSelectsTheStepAndRaisesTheEventOnce(string key, string selected, int events)
        {
            StepList list = ThreeSteps();
            string reported = string.Empty;
            // Each key is one character, so the handler's concatenation also counts events: one
            // raise leaves a string of length 1.
            list.BreadcrumbStepSelected += (sender, e) => reported += e.SelectedStep.Key;
            list.RaisePostBackEvent(key);
            Assert.Equal(selected, reported);
            // With key x no step matches, and b, which the fixture created selected, must not stay
            // selected either.
            Assert.Equal(selected, string.Concat(list.Steps.Where(s => s.Selected).Select(s => s.Key)));
            Assert.Equal(events, reported.Length);
        }

        [Fact]
        public void RenderingMarksTheStepsAndPostsBackOnlyFromSelectableOnes()
        {
            StepList list = ThreeSteps();
            list.Steps.Add(new BreadcrumbStep { Key = "d", Title = "D", Completed = true });
            // d is completed but not enabled and e is enabled only, adding the disabled-completed
            // and plain enabled cases.
            list.Steps.Add(new BreadcrumbStep { Key = "e", Title = "E", Enabled = true });
            list.EnablePostbackEvents = true;
            string html = list.Html();
            Assert.Contains("<ul class=\"breadcrumbsteplist\">", html);
            // Enabled steps that are not selected get an onclick postback with the list's ID and
            // their key, with quotes encoded as &#39;; b is enabled but gets none because it is
            // selected.
            Assert.Contains("<li onclick=\"__doPostBack(&#39;steps&#39;,&#39;a&#39;)\" class=\"completed\">A</li>", html);
            Assert.Contains("<li class=\"selected\">B</li>", html);
            Assert.Contains("<li class=\"disabled\"><a href=\"/c\">C</a></li>", html);
            Assert.Contains("<li class=\"disabled completed\">D</li>", html);
            Assert.Contains("<li onclick=\"__doPostBack(&#39;steps&#39;,&#39;e&#39;)\" class=\"\">E</li>", html);
            // Splitting on onclick gives one piece more than there are occurrences, so 2 means
            // only a and e post back.
            Assert.Equal(2, html.Split(new[] { "onclick" }, StringSplitOptions.None).Length - 1);
        }

        [Fact]
        public void WriterExtensionsLeaveEmptyAttributesOut()
        {
            Assert.Equal("<a href=\"/x\">", Write(w => w.RenderLinkTagBegin("/x", "")));
            Assert.Equal("<img src=\"/i.png\" />", Write(w => w.RenderImageTagBegin("/i.png", null, "")));
            // The select tag's output is trimmed at the end before comparing, since only the tag
            // itself is checked.
            Assert.Equal("<select name=\"s\">", Write(w => w.RenderSelectTagBegin("", "s", null)).TrimEnd());
            Assert.Equal("<input name=\"q\" placeholder=\"Find\" />", Write(w => w.RenderInputTagBegin(null, "q", "", "Find", "")));
            // With all values given, the attributes come out in the order class, alt, src.
            Assert.Equal("<img class=\"c\" alt=\"t\" src=\"/i.png\" />", Write(w => w.RenderImageTagBegin("/i.png", "c", "t")));
        }
    }
}
