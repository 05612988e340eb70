/*
 * Entity for one item in a subscription plan, linked to its plan through SubscriptionPlanId and a
 * navigation property.
 */
using System;

namespace Galnoras.Data
{
    public class SubscriptionItem
    {
        public SubscriptionItem()
        {
        }
    
        public decimal Id { get; set; }
        public decimal SubscriptionPlanId { get; set; }
        public int ReferenceId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Both bounds and ExtraPrice are nullable, so an item can have neither, one or both bounds
        /// set.
        /// </summary>
        public Nullable<double> MinValue { get; set; }
        public Nullable<double> MaxValue { get; set; }
        public Nullable<float> ExtraPrice { get; set; }
    
        public virtual SubscriptionPlan SubscriptionPlan { get; set; }
    }
}
