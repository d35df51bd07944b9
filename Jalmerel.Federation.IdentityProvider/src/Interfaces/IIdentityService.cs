/*
 * WCF service contract through which clients fetch a user by token, the portal resources
 * configuration, and the federation cookie and login settings.
 */
using System.ServiceModel;
using Jalmerel.Federation.IdentityProvider.Entities;

namespace Jalmerel.Federation.IdentityProvider.Interfaces {
    [ServiceContract()]
    public interface IIdentityService {
        
        [OperationContract()]
        FederationUser GetUser(string token);

        [OperationContract()]
        Jalmerel.Federation.Configuration.PortalRessourcesConfiguration GetRessourcesConfiguration();

        [OperationContract()]
        IdentityServiceConfiguration GetConfiguration();
    }
}
