using System;
using Galnoras.Data;
using System.Data;
using System.Linq;
using Galnoras.Core.Exceptions;

namespace Galnoras.Core
{
    /// <summary>
    /// Subscription repository
    /// </summary>
    public class SubscriptionRepository : EntitiesRepository<Subscription>, ISubscriptionRepository
    {
        /// <summary>
        /// Compared against the lower-cased Description in GetPaidSubscriptions, so it must stay
        /// lower case.
        /// </summary>
        public const string FreeSubscriptionName = "free";

        /// <summary>
        /// Initializes a new instance of the <see cref="SubscriptionRepository"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public SubscriptionRepository(ISazaldeTorb context)
            : base(context)
        {
        }

        /// <summary>
        /// Gets all subscriptions.
        /// </summary>
        /// <param name="userGuid">User's guid</param>
        public Subscription[] GetSubscriptions(string userGuid)
        {
            try
            {
                // Returns every subscription row; the result does not depend on userGuid.
                return _objectSet.ToArray();
            }
            catch (DataException ex)
            {
                // Database errors are rethrown as GalnorasCoreException with the common database
                // error, keeping the original as inner exception.
                throw new GalnorasCoreException(ServiceErrorType.CommonDatabase.Sqr(), ex);
            }
        }

        public Subscription[] GetPaidSubscriptions()
        {
            try
            {
                // Paid means Description is not "free" in any letter case and the subscription is
                // not on trial; for example, "Free" is excluded.
                return _objectSet.Where(s => s.Description.ToLower() != FreeSubscriptionName && s.IsOnTrial == false).ToArray();
            }
            catch (DataException ex)
            {
                throw new GalnorasCoreException(ServiceErrorType.CommonDatabase.Sqr(), ex);
            }
        }
    }
}
