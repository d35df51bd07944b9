/*
 * Subclass with its own singleton, which supplies a PortalRessourcesConfiguration built with the
 * argument 2.
 */
using Jalmerel.Federation.Configuration;

namespace Jalmerel.Federation.IdentityProvider.Context {
    public class IdentityProviderContextV2 : Jalmerel.Federation.IdentityProvider.Context.IdentityProviderContext {
		/// <summary>
		/// Separate from the base class field, so IdentityProviderContext.Instance and
		/// IdentityProviderContextV2.Instance return two different objects.
		/// </summary>
		private static IdentityProviderContextV2 instance = null;

		public static IdentityProviderContextV2 Instance {
			get {
				return instance ?? (instance = new IdentityProviderContextV2());
			}
		}

        protected override PortalRessourcesConfiguration GetPortalRessourcesConfiguration() {
            return new PortalRessourcesConfiguration(this, 2);
        }
	}
}
