/*
 * Wraps a federation context in an EmbedFromPortal, built once in the constructor and exposed
 * read-only through Portal.
 */
namespace Jalmerel.Federation.ServiceProvider.Context
{
    using Jalmerel.Federation.Context;
    using Jalmerel.Federation.Embed;

    public class EmbedContext
    {
        private EmbedFromPortal portal = null;

        public EmbedContext(FederationContext context)
        {
            portal = new EmbedFromPortal(context);
        }

        public EmbedFromPortal Portal
        {
            get { return portal; }
        }                
    }
}
