using System;

using Galnoras.Data;

using Galnoras.Data.Core.Common;


namespace Galnoras.Core
{
    /// <summary>
    /// Represents plan service.
    /// </summary>
    public class PlanService : ServiceBase<IPlanRepository>, IPlanService
    {
        #region construction

        /// <summary>
        /// Initializes a new instance of the <see cref="PlanService"/> class.
        /// </summary>
        /// <param name="repository">The repository.</param>
        public PlanService(IPlanRepository repository)
            : base(repository)
        {
        }

        #endregion

        #region Implementations of IPlanService

        /// <summary>
        /// Gets the plan.
        /// </summary>
        /// <param name="planId">The plan id.</param>
        /// <returns>Subscription plan</returns>
        public SubscriptionPlan GetPlan(decimal planId)
        {
            // Looks the plan up by its key id. The account-based and reference-based lookups below
            // go through other columns.
            return _repository.Get(planId);
        }

        /// <summary>
        /// Gets user's subscription plan.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <returns>Subscription plan</returns>
        public SubscriptionPlan GetUserPlan(string userId)
        {
            return _repository.GetUserPlan(userId);
        }

        /// <summary>
        /// Gets the account plan.
        /// </summary>
        /// <param name="accountId">The account id.</param>
        /// <returns>Subscription plan</returns>
        public SubscriptionPlan GetAccountPlan(decimal accountId)
        {
            // Passes the repository result through, so this is null when the account or its plan
            // is not found.
            return _repository.GetAccountPlan(accountId);
        }

        /// <summary>
        /// Gets the plan by reference id.
        /// </summary>
        /// <param name="referenceId">The plan reference id.</param>
        /// <returns>Subscription plan</returns>
        public SubscriptionPlan GetPlanByReference(string referenceId)
        {
            return _repository.GetPlanByReference(referenceId);
        }

        /// <summary>
        /// Gets the plan by name.
        /// </summary>
        /// <param name="name">The plan name.</param>
        /// <returns>Subscription plan</returns>
        public SubscriptionPlan GetPlanByName(string name)
        {
            // The repository compares the name with the plan's Description.
            return _repository.GetPlanByName(name);
        }

        /// <summary>
        /// Gets the plans.
        /// </summary>
        /// <param name="family">The plan family.</param>
        /// <returns>Subscription plans</returns>
        public SubscriptionPlan[] GetPlans(string family)
        {
            // An empty family returns only plans without a hyphen in their description. Any other
            // value returns plans whose description starts with that family and a comma.
            return _repository.GetPlans(family);
        }

        /// <summary>
        /// Adds the plan.
        /// </summary>
        /// <param name="plan">The plan.</param>
        /// <returns>
        /// true if plan addition was success
        /// </returns>
        public bool AddPlan(SubscriptionPlan plan)
        {
            // A null plan is rejected here, before the repository is called.
            if (plan == null)
            {
                throw new ArgumentNullException("plan");
            }

            // The repository's result is returned unchanged. No other checks happen at this layer.
            return _repository.Add(plan);
        }

        /// <summary>
        /// Removes the plan.
        /// </summary>
        /// <param name="plan">The plan.</param>
        /// <returns>
        /// true if plan removal was success
        /// </returns>
        public bool RemovePlan(SubscriptionPlan plan)
        {
            // Same null guard as AddPlan, placed before the repository call.
            if (plan == null)
            {
                throw new ArgumentNullException("plan");
            }

            return _repository.Remove(plan);
        }

        /// <summary>
        /// Updates the plan.
        /// </summary>
        /// <param name="plan">The plan.</param>
        /// <returns>
        /// true if plan update was success
        /// </returns>
        public bool UpdatePlan(SubscriptionPlan plan)
        {
            // The plan is passed as given, so its key must identify the row to update.
            if (plan == null)
            {
                throw new ArgumentNullException("plan");
            }

            return _repository.Update(plan);
        }

        #endregion
    }
}
