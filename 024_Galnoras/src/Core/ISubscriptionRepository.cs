/*
 * Repository for Subscription records, listed by user guid or as paid subscriptions.
 */
using Galnoras.Data;

namespace Galnoras.Core
{
    public interface ISubscriptionRepository : IRepository<Subscription>
    {
        Subscription[] GetSubscriptions(string userGuid);

        Subscription[] GetPaidSubscriptions();
    }
}
