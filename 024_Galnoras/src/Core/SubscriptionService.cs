using System;
using Galnoras.Auxiliary;
using Galnoras.Data;

namespace Galnoras.Core
{
    /// <summary>
    /// Subscription service
    /// </summary>
    public class SubscriptionService : ServiceBase<ISubscriptionRepository>, ISubscriptionService
    {
        /// <summary>
        /// Only listing is offered. Add, remove, update and get by id always throw
        /// NotSupportedException.
        /// </summary>
        public SubscriptionService(ISubscriptionRepository repository)
            : base(repository)
        {
        }

        /// <summary>
        /// Adds a new Subscription.
        /// </summary>
        /// <param name="item">The item to create.</param>
        public bool AddSubscription(Subscription item)
        {
            // Subscriptions cannot be created through this service.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Removes a Subscription.
        /// </summary>
        /// <param name="item">The item to remove.</param>
        public bool RemoveSubscription(Subscription item)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Updates an item.
        /// </summary>
        /// <param name="item">The item to update.</param>
        public bool UpdateSubscription(Subscription item)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns a Subscription type given an Item identifier.
        /// </summary>
        /// <param name="id">The item identifier.</param>
        public Subscription GetSubscription(decimal id)
        {
            // There is no lookup by id; use GetSubscriptions or GetPaidSubscriptions.
            throw new NotSupportedException();
        }


        /// <summary>
        /// Gets all subscriptions.
        /// </summary>
        /// <param name="userGuid">User's guid</param>
        public Subscription[] GetSubscriptions(string userGuid)
        {
            // userGuid is passed through without any check.
            return _repository.GetSubscriptions(userGuid);
        }

        /// <summary>
        /// Gets all paid subscriptions.
        /// </summary>
        public Subscription[] GetPaidSubscriptions()
        {
            // Which subscriptions count as paid is decided by the repository query.
            return _repository.GetPaidSubscriptions();
        }
    }
}
