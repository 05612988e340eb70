/*
 * Declares add, remove, update and id lookup of SubscriptionItem records, listing a plan's items,
 * and setting a plan's items from an array.
 */
using Galnoras.Data;

namespace Galnoras.Core
{
    public interface ISubscriptionItemService
    {
        bool AddSubscriptionItem(SubscriptionItem item);

        bool RemoveSubscriptionItem(SubscriptionItem item);

        bool UpdateSubscriptionItem(SubscriptionItem item);


        SubscriptionItem GetSubscriptionItem(decimal id);

        SubscriptionItem[] GetSubscriptionPlanItems(decimal planId);


        void SetSubscriptionPlanItems(decimal planId, SubscriptionItem[] items);
    }
}
