/*
 * Repository for SubscriptionItem records, adding a listing of a plan's items by plan id.
 */
using Galnoras.Data;

namespace Galnoras.Core
{
    public interface ISubscriptionItemRepository : IRepository<SubscriptionItem>
    {
        SubscriptionItem[] GetSubscriptionPlanItems(decimal planId);
    }
}
