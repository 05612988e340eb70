/*
 * Holds one subscription plan's record: its quotas, price and feature flags as settable
 * properties, plus collections linking it to bills, accounts and subscription items. The
 * constructor fills each collection with an empty set, so code adding related records need not
 * check for null first. Most quotas and flags are nullable, so an unset value stays distinct from
 * zero or false; Branded is the one plain bool and defaults to false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Galnoras.Data
{

    public class SubscriptionPlan : ICloneable
    {
        /// <summary>
        /// Each set starts empty, and any duplicates added later are dropped according to the
        /// element type's equality.
        /// </summary>
        public SubscriptionPlan()
        {
            AccountBills = new HashSet<AccountBill>();
            Accounts = new HashSet<Account>();
            SubscriptionItems = new HashSet<SubscriptionItem>();
        }

        public decimal Id { get; set; }
        public string Description { get; set; }
        public int? ConversionsPerMonth { get; set; }
        public long? StorageLimit { get; set; }
        public int? DocumentLimit { get; set; }
        public string ReferenceId { get; set; }
        public int? UsersLimit { get; set; }
        public int? ViewsPerMonthLimit { get; set; }
        public int? SignaturePerMonthLimit { get; set; }
        public int? AnnotationsPerMonthLimit { get; set; }
        public int? AssemblyPerMonthLimit { get; set; }
        public int? ComparisonPerMonthLimit { get; set; }
        public int? SharingPerMonthLimit { get; set; }
        public int? APICallsLimit { get; set; }
        public int? APIEmailsPerMonthLimit { get; set; }
        public int? DocumentSizeLimit { get; set; }
        public int? DocumentHistoryLimit { get; set; }
        public bool Branded { get; set; }
        public int? DocumentTokensPerMonthLimit { get; set; }
        public int? PricingPlanId { get; set; }
        public double? Price { get; set; }
        public string CurrencyCode { get; set; }
        public bool? StorageProvidersEnabled { get; set; }
        public bool? PrivateStorageEnabled { get; set; }
        public bool? WatermarkingEnabled { get; set; }
        public int? EmbeddingCount { get; set; }
        public int? BillingPeriod { get; set; }
        public bool? IndexContent { get; set; }
        public int? Applications { get; set; }
        
        public virtual ICollection<AccountBill> AccountBills { get; set; }
        public virtual ICollection<Account> Accounts { get; set; }
        public virtual ICollection<SubscriptionItem> SubscriptionItems { get; set; }

        /// <summary>
        /// MemberwiseClone makes a shallow copy: scalar properties are copied, but the three
        /// collection properties still point to the same set objects. Adding to a clone's
        /// AccountBills therefore also changes the original's.
        /// </summary>
        public Object Clone()
        {
            return MemberwiseClone();
        }
    }
}
