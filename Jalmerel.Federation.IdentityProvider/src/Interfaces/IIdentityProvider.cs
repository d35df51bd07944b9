/*
 * Turns a token into a FederationUser, and produces a token string for a user and an
 * authentication context.
 */
using Jalmerel.Federation.IdentityProvider.Entities;

namespace Jalmerel.Federation.IdentityProvider.Interfaces {
	public interface IIdentityProvider {
		FederationUser GetUser(string token);
		string Authenticate(FederationUser identity, AuthenticationContext context);
	}
}
