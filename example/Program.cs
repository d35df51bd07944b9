/*
 * Takes a command and one argument, passes the argument to the profile factory, the address
 * factory or the test-user resolver, and prints the result. The exit code gives the outcome: 0 on
 * success, 1 when no address record comes back, and 2 for a wrong argument count or an unknown
 * command.
 */
using System;
using Jalmerel.Federation.Data.UserProfile;
using Jalmerel.Federation.IdentityProvider.Factories;
using Jalmerel.Federation.IdentityProvider.Interfaces;
using Jalmerel.Federation.ServiceProvider.UserResolver;

namespace Jalmerel.Federation.Example
{
    /// <summary>
    /// Runs the project's library calls from the command line; App.config chooses the providers,
    /// as a site's Web.config does.
    /// </summary>
    public class Program
    {
        public static int Main(string[] args)
        {
            // Every command takes exactly one argument, so any other count prints the usage line.
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: Jalmerel.Federation.Example.exe profile <externalPid> | address <cpr> | testtoken <TestUser>");
                return 2;
            }

            switch (args[0])
            {
                case "profile":
                    Console.WriteLine(FederationUserProfileFactory.Instance.GetOrCreateProfileFromPid(args[1]).FederationPid);
                    return 0;
                case "address":
                    return PrintAddress(CPRAddressInfoFactory.Instance.GetAddressInfo(args[1]));
                case "testtoken":
                    // The name is matched without regard to case; a name that is not a member
                    // makes Enum.Parse throw instead of returning 2.
                    TestUserResolver.TestUser user = (TestUserResolver.TestUser)Enum.Parse(typeof(TestUserResolver.TestUser), args[1], true);
                    Console.WriteLine(new TestUserResolver().CreateUserToken(user));
                    return 0;
                default:
                    Console.Error.WriteLine("unknown command: {0}", args[0]);
                    return 2;
            }
        }

        private static int PrintAddress(ICPRAddressInfo info)
        {
            if (info == null)
            {
                Console.WriteLine("No address info came back");
                return 1;
            }
            // The record's own properties: besides ICPRAddressInfo's, BYGDENAVN and MunicipalityId.
            foreach (var property in info.GetType().GetProperties())
            {
                // A null value prints as an empty field after the colon.
                Console.WriteLine("{0}: {1}", property.Name, property.GetValue(info));
            }
            return 0;
        }
    }
}
