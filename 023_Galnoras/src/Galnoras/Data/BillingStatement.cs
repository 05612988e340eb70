/*
 * Plain record of one account's usage counts at the time it was billed, identified by UserName,
 * AccountId and BilledOn.
 */
using System;

namespace Galnoras.Data
{
    public class BillingStatement
    {
        public string UserName { get; set; }
        public decimal AccountId { get; set; }
        public System.DateTime BilledOn { get; set; }
        /// <summary>
        /// Each counter is Nullable&lt;int&gt;, so null (no figure recorded) stays distinct from 0
        /// (nothing used), and code reading these must handle both.
        /// </summary>
        public Nullable<int> ConversionsUsed { get; set; }
        public Nullable<int> ViewsUsed { get; set; }
        public Nullable<int> ComparisonsUsed { get; set; }
        public Nullable<int> SignaturesUsed { get; set; }
        public Nullable<int> AnnotationsUsed { get; set; }
        public Nullable<int> AssembliesUsed { get; set; }
        public Nullable<int> ApiCallsUsed { get; set; }
        public Nullable<int> TokensUsed { get; set; }
        public Nullable<int> DocumentsUsed { get; set; }
        public Nullable<int> EmbeddingsUsed { get; set; }
        public Nullable<long> GroupIndex { get; set; }
    }
}
