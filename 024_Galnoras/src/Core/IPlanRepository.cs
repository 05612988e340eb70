/*
 * Repository for SubscriptionPlan records with lookups by user id, account id, reference id, name
 * and family.
 */
using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IPlanRepository : IRepository<SubscriptionPlan>
    {
        /// <summary>
        /// The user id is a string here, unlike the long user ids used in the other interfaces.
        /// </summary>
        SubscriptionPlan GetUserPlan(string userId); 

        SubscriptionPlan GetAccountPlan(decimal accountId);

        SubscriptionPlan GetPlanByReference(string referenceId);

        SubscriptionPlan GetPlanByName(string name);

        SubscriptionPlan[] GetPlans(string family);
    }
}
