using System;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Security;

/// <summary>
/// Host glue for Mono: its OperationContext.ServiceSecurityContext reads the incoming message's
/// security property without checking for null, so over plain basicHttpBinding the identity service's
/// certificate check throws. Each incoming message without one gets an empty security property, so the
/// ServiceSecurityContext is null, as .NET gives a caller that sent no certificate.
/// </summary>
public class IdentityServiceHostFactory : System.ServiceModel.Activation.ServiceHostFactory, IServiceBehavior, IDispatchMessageInspector
{
    public override ServiceHostBase CreateServiceHost(string constructorString, Uri[] baseAddresses)
    {
        ServiceHost host = new ServiceHost(System.Web.Compilation.BuildManager.GetType(constructorString, true), baseAddresses);
        host.Description.Behaviors.Add(this);
        return host;
    }

    public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
    {
        foreach (ChannelDispatcher channelDispatcher in serviceHostBase.ChannelDispatchers)
        {
            foreach (EndpointDispatcher endpointDispatcher in channelDispatcher.Endpoints)
            {
                endpointDispatcher.DispatchRuntime.MessageInspectors.Add(this);
            }
        }
    }

    public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
    {
        if (request.Properties.Security == null)
        {
            request.Properties.Security = new SecurityMessageProperty();
        }
        return null;
    }

    public void BeforeSendReply(ref Message reply, object correlationState)
    {
    }

    public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
    {
    }

    public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
    {
    }
}
