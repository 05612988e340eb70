/*
 * Looks up the billing subscription for a pair of metered keys with a GET request through an
 * ApiInvoker, returning null on any failure.
 */
using System.Collections.Generic;
using Zalvetor.Metering.Metered.BillingServices;
using Zalvetor.Metering.Metered.BillingServices.Helpers;
using Zalvetor.Metering.Metered.BillingServices.Helpers.RequestHandlers;
using Zalvetor.Metering.Billing.Resources;
using Zalvetor.Metering.Metered.BillingServices.Helpers.Interfaces;
using Zalvetor.Metered;

namespace Zalvetor.Metering.Billing
{
    class SubscriptionService
    {
        public SubscriptionService()
        {
        }
        
        /// <summary>
        /// Any exception, including API or network errors, is swallowed and yields null, which
        /// MeteredBillingService.IsPaidCustomer treats as an unpaid subscription.
        /// </summary>
        public BillingSubscription GetBillingSubscriptionForMeteredKeys(string subscriptionPublicKey, string subscriptionPrivateKey)
        {
            BillingSubscription billingSubscription = null;
            try
            {

                // The handlers for the token, the nonce and API exceptions are passed to the
                // invoker in this order.
                var requestHandlers = new List<IRequestHandler>
                {
                    new SuperUserJwtTokenRequestHandler(), 
                    new Helpers.RequestHandlers.NonceRequestHandler(),
                    new ApiExceptionRequestHandler()
                };

                var invoker = new ApiInvoker(requestHandlers);
                // The root URL comes from the options that MeteredBillingService's constructor
                // stores globally; the public key goes in the path and the private key in the
                // query.
                var url = string.Format("{0}/billing/users/metered/{1}/subscription?meteredPrivateKey={2}", BillingOptions.CurrentOptions.GetBillingApiRootUrl(subscriptionPublicKey), subscriptionPublicKey, subscriptionPrivateKey);
                // The JSON response is deserialized as a BillingSubscription.
                billingSubscription = invoker.InvokeApi<BillingSubscription>(url, "GET", null, null, null, "application/json");
            }
            catch { }

            return billingSubscription;
        }
        
       
    }
}
