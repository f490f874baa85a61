// Stand-in for IIS's hosting of this service: Mono's WCF runs the operation on another thread, so this service
// behavior sets HttpContext.Current to the request's own HttpContext for the call (ASP.NET compatibility mode),
// and it makes a new service instance for each call, as IIS does on a binding without sessions.
using System;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Web;

namespace Stubs
{
    public class HttpContextBehavior : BehaviorExtensionElement, IServiceBehavior, IDispatchMessageInspector
    {
        public override Type BehaviorType
        {
            get { return typeof(HttpContextBehavior); }
        }

        protected override object CreateBehavior()
        {
            return new HttpContextBehavior();
        }

        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            foreach (ChannelDispatcher channel in serviceHostBase.ChannelDispatchers)
                foreach (var endpoint in channel.Endpoints)
                    endpoint.DispatchRuntime.MessageInspectors.Add(this);
        }

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            serviceDescription.Behaviors.Find<ServiceBehaviorAttribute>().InstanceContextMode = InstanceContextMode.PerCall;
        }

        public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
        {
            var requestContext = OperationContext.Current.RequestContext;
            var context = requestContext.GetType().GetProperty("Context").GetValue(requestContext);
            HttpContext.Current = (HttpContext)context.GetType().GetProperty("Source").GetValue(context);
            return null;
        }

        public void BeforeSendReply(ref Message reply, object correlationState)
        {
            HttpContext.Current = null;
        }
    }
}
