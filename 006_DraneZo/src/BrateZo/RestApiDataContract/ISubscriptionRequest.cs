/*
 * Declares a subscription request, which refers to its product through nullable ids and a nested
 * Product, and carries its items.
 */
namespace BrateZo.RestApiDataContract
{
    interface ISubscriptionRequest
    {
        long? ProductId { get; set; }
        long? ProductPricingPlanId { get; set; }
        Product Product { get; set; }
        SubscriptionItemList SubscriptionItems { get; set; }
    }
}
