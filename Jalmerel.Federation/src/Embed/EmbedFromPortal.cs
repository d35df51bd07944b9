using Jalmerel.Federation.Context;

namespace Jalmerel.Federation.Embed
{
    /// <summary>
    /// Content embedded from the portal of the given context
    /// </summary>
    public class EmbedFromPortal
    {
        private FederationContext context = null;

        public EmbedFromPortal(FederationContext context)
        {
            this.context = context;
        }
    }
}
