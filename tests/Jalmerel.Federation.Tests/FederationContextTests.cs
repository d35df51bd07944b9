using Jalmerel.Federation.Context;
using Xunit;

namespace Jalmerel.Federation.Tests
{
    public class FederationContextTests
    {
        [Theory]
        [InlineData("127.0.0.1", true)]
        [InlineData("portal.test", true)]
        [InlineData("www.portal.test", true)]
        [InlineData("evilportal.test", false)]
        [InlineData("example.org", false)]
        public void PortalHostsAreValidReferrers(string host, bool valid)
        {
            // The cookie domain and its subdomains pass, as does 127.0.0.1. A host that only ends
            // in the same letters without a dot does not.
            Assert.Equal(valid, ConfiguredDomain.Run(referrer => new FederationContext().IsValidReferrer(referrer), host, "Federation.Portal.CookieDomain=.portal.test"));
        }
    }
}
