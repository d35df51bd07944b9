using System;
using Jalmerel.Federation.IdentityProvider.Entities;
using Jalmerel.Federation.IdentityProvider.Interfaces;

namespace Jalmerel.Federation.IdentityProvider.IdentityProviders
{
    /// <summary>
    /// Dummy IdentityProvider, that simply authenticates anyone, of everything
    /// At every authentication request, it assigns a fixed CPR and name - Demo hack
    /// </summary>
    public class DummyIdentityProvider : IIdentityProvider
    {
        #region IIdentityProvider Members

        /// <summary>
        /// Used to authenticate the user identity
        /// </summary>
        /// <param name="identity"></param>
        /// <param name="context"></param>
        /// <returns>token if successfull else NULL</returns>
        public string Authenticate(FederationUser identity, AuthenticationContext context)
        {
            // Every call overwrites the passed identity with the same fixed CPR and name and marks
            // it authenticated, whatever the context holds.
            identity.CPR = "010101-0000";
            identity.IsAuthenticated = true;
            identity.Name = "Anders And";
            // A fresh GUID per call gives each sign-in its own token, and so its own cache entry
            // in IdentityFactory.
            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Used to get a new user identity based on a token.
        /// </summary>
        /// <param name="token"></param>
        /// <returns>A user identity if the token refers to a user, else NULL</returns>
        public FederationUser GetUser(string token)
        {
            // Always null, so a token resolves only while IdentityFactory still holds it in the
            // application cache.
            return null;
        }

        #endregion
    }
}
