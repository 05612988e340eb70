/*
 * Carries, for one account, a nullable remaining amount for each counter that AccountBalance
 * tracks as used, with space again held as a long.
 */
using System;

namespace Galnoras.Data
{
    using System;
    
    /// <summary>
    /// Unlike AccountBalance, it has no Clone, no collection and no navigation property, and is
    /// keyed only by AccountId.
    /// </summary>
    public class AccountBalanceRemaining
    {
        public decimal AccountId { get; set; }
        public Nullable<int> RemainingConversions { get; set; }
        public Nullable<long> RemainingSpace { get; set; }
        public Nullable<int> RemainingDocuments { get; set; }
        public Nullable<int> RemainingUsers { get; set; }
        public Nullable<int> RemainingViews { get; set; }
        public Nullable<int> RemainingComparisons { get; set; }
        public Nullable<int> RemainingSignatures { get; set; }
        public Nullable<int> RemainingAnnotations { get; set; }
        public Nullable<int> RemainingAssemblies { get; set; }
        public Nullable<int> RemainingShares { get; set; }
        public Nullable<int> RemainingApiCalls { get; set; }
        public Nullable<int> RemainingTokens { get; set; }
        public Nullable<int> RemainingEmbeddings { get; set; }
    }
}
