/*
 * Holds one bill record for an account: the account and subscription plan it refers to, when it
 * was billed, and a nullable usage count per feature. Each value sits behind a plain get/set
 * property over a private field, with no checks and no derived values. The class does not
 * implement IEntity and uses decimal identifiers, so code written against IEntity's long Id cannot
 * take it.
 */
using System;

namespace Galnoras.Data
{
    public class AccountBill
    {
        private decimal _id;
        private decimal _accountId;
        private decimal _subscriptionPlanId;
        /// <summary>
        /// Nullable, so a bill with no billing time recorded reads null rather than
        /// DateTime.MinValue.
        /// </summary>
        private DateTime? _billedOn;
        /// <summary>
        /// Every usage counter is int?, so null (no value recorded) stays distinct from a recorded
        /// zero. Callers that add counters together must handle null, for example with
        /// GetValueOrDefault().
        /// </summary>
        private int? _conversionsUsed;
        private int? _viewsUsed;
        private int? _comparisonsUsed;
        private int? _signaturesUsed;
        private int? _annotationsUsed;
        private int? _assembliesUsed;
        private int? _apiCallsUsed;
        private int? _tokensUsed;
        private int? _documentsUsed;
        private int? _embeddingsUsed;
        private Account _account;
        private SubscriptionPlan _subscriptionPlan;

        public AccountBill()
        {
        }

        public decimal Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public decimal AccountId
        {
            get { return _accountId; }
            set { _accountId = value; }
        }

        public decimal SubscriptionPlanId
        {
            get { return _subscriptionPlanId; }
            set { _subscriptionPlanId = value; }
        }

        public DateTime? BilledOn
        {
            get { return _billedOn; }
            set { _billedOn = value; }
        }

        public int? ConversionsUsed
        {
            get { return _conversionsUsed; }
            set { _conversionsUsed = value; }
        }

        public int? ViewsUsed
        {
            get { return _viewsUsed; }
            set { _viewsUsed = value; }
        }

        public int? ComparisonsUsed
        {
            get { return _comparisonsUsed; }
            set { _comparisonsUsed = value; }
        }

        public int? SignaturesUsed
        {
            get { return _signaturesUsed; }
            set { _signaturesUsed = value; }
        }

        public int? AnnotationsUsed
        {
            get { return _annotationsUsed; }
            set { _annotationsUsed = value; }
        }

        public int? AssembliesUsed
        {
            get { return _assembliesUsed; }
            set { _assembliesUsed = value; }
        }

        public int? ApiCallsUsed
        {
            get { return _apiCallsUsed; }
            set { _apiCallsUsed = value; }
        }

        public int? TokensUsed
        {
            get { return _tokensUsed; }
            set { _tokensUsed = value; }
        }

        public int? DocumentsUsed
        {
            get { return _documentsUsed; }
            set { _documentsUsed = value; }
        }

        public int? EmbeddingsUsed
        {
            get { return _embeddingsUsed; }
            set { _embeddingsUsed = value; }
        }

        /// <summary>
        /// This navigation reference is stored apart from AccountId, and setting one never updates
        /// the other. The two can disagree until code outside this class brings them into line; the
        /// same holds for SubscriptionPlan and SubscriptionPlanId.
        /// </summary>
        public virtual Account Account
        {
            get { return _account; }
            set { _account = value; }
        }

        public virtual SubscriptionPlan SubscriptionPlan
        {
            get { return _subscriptionPlan; }
            set { _subscriptionPlan = value; }
        }
    }
}
