/*
 * Wraps an EmbedFromPortal created from a FederationContext; the object is fixed at construction
 * and every read of Portal returns that same instance.
 */
using System.Web;
using System.Web.Configuration;
using System.Web.Security;
using Jalmerel.Federation.Configuration;
using Jalmerel.Federation.Context;
using System.Web.UI.WebControls;
using System.Web.SessionState;
using Jalmerel.Federation.Diagnostics;
using Jalmerel.Federation.Embed;

namespace Jalmerel.Federation.IdentityProvider.Context {
    /// <summary>
    /// Thin holder that builds one EmbedFromPortal per context at construction.
    /// </summary>
    public class EmbedContext {
        /// <summary>
        /// Set only by the constructor, so once an EmbedContext exists this field is never null.
        /// </summary>
        private EmbedFromPortal portal = null;

        public EmbedContext(FederationContext context) {
            portal = new EmbedFromPortal(context);
        }

        public EmbedFromPortal Portal {
            get {
                return portal;
            }
        }
    }
}
