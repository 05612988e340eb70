using System;
using System.Linq;
using System.Data;
using System.Data.Objects;

using Galnoras.Data;
using Galnoras.Core.Exceptions;
using Galnoras.Data.Core.Common;


namespace Galnoras.Core
{
    /// <summary>
    /// Represents repository for plans.
    /// </summary>
    public class PlanRepository : EntitiesRepository<SubscriptionPlan>, IPlanRepository
    {
        #region construction

        /// <summary>
        /// Initializes a new instance of the <see cref="PlanRepository"/> class.
        /// </summary>
        /// <param name="context">The Saaspose context.</param>
        public PlanRepository(ISazaldeTorb context)
            : base(context)
        {
        }

        #endregion

        #region Implementations of IPlanRepository

        /// <summary>
        /// Gets the account plan.
        /// </summary>
        /// <param name="accountId">The account id.</param>
        /// <returns>Subscription plan for an account or null</returns>
        public SubscriptionPlan GetAccountPlan(decimal accountId)
        {
            // Inner join through Accounts, so the result is null both when no account has this id
            // and when the account's SubscriptionPlanId matches no plan.
            try
            {
                return
                (
                    from sp in _context.SubscriptionPlans
                    join a in _context.Accounts on sp.Id equals a.SubscriptionPlanId
                    where a.Id == accountId
                    select sp
                )
                    .FirstOrDefault();
            }
            catch (DataException de)
            {
                throw new GalnorasCoreException("", de);
            }
        }

        /// <summary>
        /// Gets the plan by reference id.
        /// </summary>
        /// <param name="referenceId">The plan reference id.</param>
        /// <returns>Subscription plan</returns>
        public SubscriptionPlan GetPlanByReference(string referenceId)
        {
            try
            {
                // Null when no plan has this reference. No ordering is applied, so if several
                // plans share it, which one comes back is left to the store.
                return _context
                        .SubscriptionPlans
                        .Where(sp => sp.ReferenceId == referenceId)
                        .FirstOrDefault();
            }
            catch (DataException de)
            {
                throw new GalnorasCoreException("Error while getting Plan.", de);
            }
        }

        /// <summary>
        /// Gets the plan by name.
        /// </summary>
        /// <param name="name">The plan name.</param>
        /// <returns>Subscription plan</returns>
        public SubscriptionPlan GetPlanByName(string name)
        {
            try
            {
                // The name is matched against Description, not a separate name column.
                return _context
                        .SubscriptionPlans
                        .Where(sp => sp.Description == name)
                        .FirstOrDefault();
            }
            catch (DataException de)
            {
                throw new GalnorasCoreException("Error while getting Plan.", de);
            }
        }

        /// <summary>
        /// Gets the plans.
        /// </summary>
        /// <param name="family">The plan family.</param>
        /// <returns>Subscription plans</returns>
        public SubscriptionPlan[] GetPlans(string family)
        {
            try
            {
                // Only the empty string turns the family filter off. A null family still counts as
                // a family and gives the prefix ",".
                var byFamily = family != string.Empty;
                // The comma keeps one family from matching another that only shares its start:
                // "Gold" gives "Gold,", which matches "Gold,Monthly" but not "Golden,Monthly".
                var familyString = string.Format("{0},", family);

                // Only one branch can hold, because both flags are fixed before the query runs.
                // With no family, only plans whose description has no hyphen are returned. Returns
                // an empty array when nothing matches.
                return _context.SubscriptionPlans.Where(sp => byFamily && sp.Description.StartsWith(familyString) || !byFamily && sp.Description.IndexOf("-") < 0).ToArray();
            }
            catch (DataException de)
            {
                throw new GalnorasCoreException("Error while getting plan.", de);
            }
        }

        #endregion
    }
}
