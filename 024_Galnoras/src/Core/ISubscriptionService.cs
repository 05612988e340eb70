/*
 * Declares add, remove, update and id lookup of Subscription records plus the per-user-guid and
 * paid listings of ISubscriptionRepository.
 */
using Galnoras.Data;

namespace Galnoras.Core
{
    public interface ISubscriptionService
    {
        bool AddSubscription(Subscription item);

        bool RemoveSubscription(Subscription item);

        bool UpdateSubscription(Subscription item);


        Subscription GetSubscription(decimal id);

        Subscription[] GetSubscriptions(string userGuid);

        Subscription[] GetPaidSubscriptions();
    }
}
