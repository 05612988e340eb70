/*
 * Names the subscription-item collection "subscription_items_list", which differs from the field
 * name "subscription_items" that Subscription uses.
 */
using System.Collections.ObjectModel;

namespace BrateZo.RestApiDataContract
{
    [ApiCollection(CollectionName = "subscription_items_list",
        ResourceVersion = "v1.1")]
    class SubscriptionItemList:Collection<SubscriptionItem>
    {
    }
}
