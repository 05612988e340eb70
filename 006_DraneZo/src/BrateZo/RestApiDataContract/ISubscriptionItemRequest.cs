/*
 * Declares what a subscription-item request carries: the subscription and product-item ids, a
 * decimal quantity, a description, a name, a unit name and an accumulation flag.
 */
namespace BrateZo.RestApiDataContract
{
    interface ISubscriptionItemRequest
    {

        long SubscriptionId { get; set; }
        long ProductItemId { get; set; }
        decimal Quantity { get; set; }
        string UpdateDescription { get; set; }
        string Name { get; set; }
        string UnitName { get; set; }
        bool IsQuantityAccumulated { get; set; }
    }
}
