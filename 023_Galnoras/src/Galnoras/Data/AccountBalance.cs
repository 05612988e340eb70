/*
 * Stores the usage counters and billing dates of a balance, with the set of accounts that refer to
 * it. As on Account, Clone is shallow, so a copy shares the Accounts set with its source.
 */
using System;
using System.Collections.Generic;

namespace Galnoras.Data
{
    using System;
    using System.Collections.Generic;
    
    public class AccountBalance : ICloneable
    {
		public AccountBalance()
		{
			// Starting with an empty set lets callers add accounts to a new balance without a null
			// check.
			this.Accounts = new HashSet<Account>();
		}


		public object Clone()
		{
			return this.MemberwiseClone();
		}

        public decimal Id { get; set; }
        public Nullable<System.DateTime> LastResetDate { get; set; }
        public Nullable<bool> IsProviderDependent { get; set; }
        /// <summary>
        /// Counters are nullable ints, so null is distinct from zero, and SpaceUsed alone is a
        /// long.
        /// </summary>
        public Nullable<int> ConversionsUsed { get; set; }
        public Nullable<long> SpaceUsed { get; set; }
        public Nullable<int> DocumentsUsed { get; set; }
        public Nullable<int> UsersUsed { get; set; }
        public Nullable<int> ViewsUsed { get; set; }
        public Nullable<int> ComparisonsUsed { get; set; }
        public Nullable<int> SignaturesUsed { get; set; }
        public Nullable<int> AnnotationsUsed { get; set; }
        public Nullable<int> AssembliesUsed { get; set; }
        public Nullable<int> SharesUsed { get; set; }
        public Nullable<int> ApiCallsUsed { get; set; }
        public Nullable<int> TokensUsed { get; set; }
        public Nullable<System.DateTime> SubscribedOn { get; set; }
        public Nullable<System.DateTime> BilledOn { get; set; }
        public Nullable<double> BilledAmount { get; set; }
        public Nullable<int> EmbeddingsUsed { get; set; }
    
        public virtual ICollection<Account> Accounts { get; set; }
    }
}
