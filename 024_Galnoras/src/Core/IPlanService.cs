/*
 * Declares plan add, remove, update and get by decimal id, plus lookups that mirror
 * IPlanRepository's queries.
 */
using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IPlanService
    {
        bool AddPlan(SubscriptionPlan plan);

        bool RemovePlan(SubscriptionPlan plan);

        bool UpdatePlan(SubscriptionPlan plan);


        SubscriptionPlan GetPlan(decimal planId);
        
        SubscriptionPlan GetAccountPlan(decimal accountId);

        /// <summary>
        /// Takes userId as a string, matching IPlanRepository.GetUserPlan.
        /// </summary>
        SubscriptionPlan GetUserPlan(string userId);

        SubscriptionPlan GetPlanByReference(string referenceId);

        SubscriptionPlan GetPlanByName(string name);

        SubscriptionPlan[] GetPlans(string family);
    }
}
