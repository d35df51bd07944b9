/*
 * Checks how IdentityFactory.Instance takes its user cache timeout and active-user limit from
 * appSettings or their fallbacks, how its setters override them, and how signed-in users are held
 * by token. Every case runs through ConfiguredDomain.Run with a null argument, and the factory is
 * read inside the lambda.
 */
using Jalmerel.Federation.IdentityProvider.Entities;
using Jalmerel.Federation.IdentityProvider.Factories;
using Xunit;

namespace Jalmerel.Federation.Tests
{
    /// <summary>
    /// IdentityFactory's rules, each in a fresh AppDomain: its settings are read once per process.
    /// </summary>
    public class IdentityFactoryTests
    {
        [Theory]
        [InlineData("IdentityFactory.UserCacheTimeout=600", 600)]
        [InlineData("IdentityFactory.UserCacheTimeout", 35)]
        [InlineData("IdentityFactory.UserCacheTimeout=soon", 20)]
        public void UserCacheTimeoutComesFromItsSettingOrTheCookieLifetime(string setting, int minutes)
        {
            // 600 comes from the setting; with the setting removed the 35-minute cookie lifetime
            // is used, but an unparsable value gives 20, so a bad value and a missing one fall
            // back differently.
            Assert.Equal(minutes, ConfiguredDomain.Run(arg => IdentityFactory.Instance.GetUserCacheTimeout(), null, setting, "Federation.Portal.CookieExpirationTime=35"));
        }

        [Theory]
        [InlineData("IdentityFactory.MaxActiveUsersAllowed=5", 5)]
        [InlineData("IdentityFactory.MaxActiveUsersAllowed", 10000000)]
        [InlineData("IdentityFactory.MaxActiveUsersAllowed=many", 10000000)]
        public void MaxActiveUsersComesFromItsSettingOrTheDefault(string setting, int count)
        {
            // A missing and an unparsable limit both give the default of 10000000.
            Assert.Equal(count, ConfiguredDomain.Run(arg => IdentityFactory.Instance.GetMaxActiveUsersAllowed(), null, setting));
        }

        [Fact]
        public void NegativeValuesMakeTheSettingsBeReadAgain()
        {
            int[] values = (int[])ConfiguredDomain.Run(arg =>
            {
                IdentityFactory factory = IdentityFactory.Instance;
                factory.SetUserCacheTimeout(5);
                factory.SetMaxActiveUsersAllowed(7);
                int[] set = { factory.GetUserCacheTimeout(), factory.GetMaxActiveUsersAllowed() };
                // After -1 the getters no longer return 5 and 7 but read the settings again,
                // giving 600 and 9.
                factory.SetUserCacheTimeout(-1);
                factory.SetMaxActiveUsersAllowed(-1);
                return new[] { set[0], set[1], factory.GetUserCacheTimeout(), factory.GetMaxActiveUsersAllowed() };
            }, null, "IdentityFactory.UserCacheTimeout=600", "IdentityFactory.MaxActiveUsersAllowed=9");
            Assert.Equal(new[] { 5, 7, 600, 9 }, values);
        }

        [Fact]
        public void SignedInUsersAreCachedByTokenAndCountedAgainstTheStrictLimit()
        {
            // The fresh domain starts with no users, so after two sign-ins two are active: a limit
            // of 2 is not exceeded and a limit of 1 is, which shows the count must be strictly
            // above the limit.
            object[] result = (object[])ConfiguredDomain.Run(arg =>
            {
                IdentityFactory factory = IdentityFactory.Instance;
                string token = factory.Authenticate(new FederationUser(), new AuthenticationContext());
                factory.Authenticate(new FederationUser(), new AuthenticationContext());
                factory.SetMaxActiveUsersAllowed(2);
                bool atLimit = factory.ActiveUsersExceedAllowedUserCount();
                factory.SetMaxActiveUsersAllowed(1);
                return new object[] { factory.GetUser(token).Name, factory.GetUser("unknown"), atLimit, factory.ActiveUsersExceedAllowedUserCount() };
            }, null);
            // A token never handed out gives null, not an exception.
            Assert.Equal(new object[] { "Anders And", null, false, true }, result);
        }
    }
}
