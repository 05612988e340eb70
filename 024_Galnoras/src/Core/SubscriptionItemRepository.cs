namespace Galnoras.Core
{
    using System.Data;
    using System.Linq;

    using Galnoras.Core.Exceptions;
    using Galnoras.Data;

    /// <summary>
    /// Implements CRUD pattern for the <see cref="SubscriptionItem"/> class
    /// </summary>
    public class SubscriptionItemRepository : EntitiesRepository<SubscriptionItem>, ISubscriptionItemRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SubscriptionItemRepository"/> class
        /// </summary>
        /// <param name="context">An entities context</param>
        public SubscriptionItemRepository(IWelletraDb context)
            : base(context)
        {
        }

        /// <summary>
        /// Get subscription items for subscription plan
        /// </summary>
        /// <param name="planId">Subscription plan ID</param>
        /// <returns>Subscription items for subscription plan</returns>
        public SubscriptionItem[] GetSubscriptionPlanItems(decimal planId)
        {
            try
            {
                // ToArray runs the query inside the try, so store errors are wrapped. An unknown
                // plan, or one with no items, gives an empty array.
                return _objectSet.Where(i => i.SubscriptionPlanId == planId).ToArray();
            }
            catch (DataException e)
            {
                // Other exception types reach the caller unwrapped.
                throw new GalnorasCoreException("An error occured while getting subscription plan items. See inner exception for details.", e);
            }
        }
    }
}
