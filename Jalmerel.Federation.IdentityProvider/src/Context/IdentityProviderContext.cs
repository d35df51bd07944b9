/*
 * Holds a process-wide IdentityProviderContext and lazily creates its embed, configuration and
 * user helpers on first use, so every caller of Instance shares the same three objects.
 */
using System.Security.Policy;
using Jalmerel.Federation.Configuration;
using Jalmerel.Federation.Context;
using Jalmerel.Federation.Embed;
using Jalmerel.Federation.IdentityProvider.Configuration;

namespace Jalmerel.Federation.IdentityProvider.Context {
	public class IdentityProviderContext : FederationContext {
		private EmbedContext embed = null;
		/// <summary>
		/// Set on the first read of Instance and reused afterwards; the subclass keeps its own
		/// separate static field.
		/// </summary>
		private static IdentityProviderContext instance = null;
	    private IdentityProviderConfiguration serviceConfiguration = null;
		private UserContext userContext = null;

		public static IdentityProviderContext Instance {
			get {
				if (instance == null) {//this creates a new instance at first time
					instance = new IdentityProviderContext();
				}
				return instance;
			}
		}

	    public EmbedContext Embed {
	        get {
	            if (this.embed == null) {
	                // The embed context is given this context object when it is created.
	                this.embed = new EmbedContext(this);
	            }
	            return this.embed;
	        }
	    }

		public IdentityProviderConfiguration ServiceConfiguration {
		    get {
		        if (this.serviceConfiguration == null) {
		            this.serviceConfiguration = new IdentityProviderConfiguration();
		        }
		        return this.serviceConfiguration;
		    }
		}

		/// <summary>
		/// UserContext reads its portal settings through IdentityProviderContext.Instance, not
		/// through the object that created it.
		/// </summary>
		public UserContext Users {
			get {
				if (userContext == null) {
					userContext = new UserContext();
				}
				return userContext;
			}
		}
	}
}
