/*
 * Defines an attribute that acts as a WCF operation behavior but does nothing. All four
 * IOperationBehavior members are empty, so applying it adds no binding parameters, leaves client
 * and dispatch operations unchanged, and Validate never rejects an operation description.
 */
using System;

namespace CorsEnabledService
{
    public class CorsEnabledAttribute : Attribute, System.ServiceModel.Description.IOperationBehavior
    {        
        public CorsEnabledAttribute()
        {
        }

        public void AddBindingParameters(System.ServiceModel.Description.OperationDescription operationDescription, System.ServiceModel.Channels.BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(System.ServiceModel.Description.OperationDescription operationDescription, System.ServiceModel.Dispatcher.ClientOperation clientOperation)
        {
        }

        public void ApplyDispatchBehavior(System.ServiceModel.Description.OperationDescription operationDescription, System.ServiceModel.Dispatcher.DispatchOperation dispatchOperation)
        {
        }

        public void Validate(System.ServiceModel.Description.OperationDescription operationDescription)
        {
        }
        
    }
}
