/*
 * Names the collection of Subscription resources "subscriptions" at version v1.1; it adds no
 * members.
 */
using System.Collections.ObjectModel;

namespace BrateZo.RestApiDataContract
{
    [ApiCollection(CollectionName = "subscriptions",
        ResourceVersion = "v1.1")]
    class SubscriptionsList : Collection<Subscription>
    {

    }
}
