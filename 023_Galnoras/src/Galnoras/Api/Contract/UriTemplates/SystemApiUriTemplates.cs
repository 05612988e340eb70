/*
 * Route templates for the system endpoint, covering statistics, subscriptions, bills, plans,
 * countries, user lists, invoices and purchase helpers. Most routes begin with {callerId}. The
 * usage, simulation, purchase wizard, term suggestion, subscription and billing address routes
 * begin with {userId}. BuildUriTemplate formats the slash-trimmed EndpointAddress and template
 * into a string fetched by numeric key.
 */
namespace Galnoras.Api.Contract.UriTemplates
{
    public static class SystemApiUriTemplates
    {
        public const string EndpointAddress = "system";


        /// <summary>
        /// /system/{callerId}/statistics
        /// </summary>
        public const string GetStatistics = "{callerId}/statistics";


		/// <summary>
		/// /system/{callerId}/subscriptions
		/// </summary>
		public const string GetSubscriptions = "{callerId}/subscriptions";


		public const string GetBills = "{callerId}/bills";

        public const string GetSignups = "{callerId}/signups";

		/// <summary>
		/// /system/{callerId}/plans/{family}?invalidate={invalidate}
		/// </summary>
		/// <see cref="PlanFamily"/>
		public const string GetSubscriptionPlans = "{callerId}/plans/{family}?invalidate={invalidate}";
		/// <summary>
		/// GetUserPlan ends at plan and GetUserSubscriptionPlan at subscription. SubscriptionPlan
		/// below uses the plural subscriptions followed by a productId.
		/// </summary>
		public const string GetUserPlan = "{callerId}/plan";
        public const string GetUserSubscriptionPlan = "{callerId}/subscription";
		public const string GetCountries = "{callerId}/countries";
		/// <summary>
		/// States are nested under a country named in the path by countryName, not by an id.
		/// </summary>
		public const string GetStates = "{callerId}/countries/{countryName}/states";
        public const string GetHotUsers = "{callerId}/hotusers";
        public const string GetOnTrialUsers = "{callerId}/ontrialusers";
        public const string GetReferers = "{callerId}/referers";
        /// <summary>
        /// Invoices are paged by pageNumber and pageSize, and here the query keys equal the
        /// variable names.
        /// </summary>
        public const string GetInvoices = "{callerId}/invoices?pageNumber={pageNumber}&pageSize={pageSize}";

		public const string GetSubscriptionPlanUsage = "{userId}/usage";

		/// <summary>
		/// Both simulations share one shape: a plan or payment plan id, then the discount code as
		/// the last segment.
		/// </summary>
		public const string SimulateAssessForPricingPlan = "{userId}/plans/{planId}/discounts/{discountCode}";

		public const string SimulateAssessForPaymentPlan = "{userId}/paymentPlans/{paymentPlanId}/discounts/{discountCode}";
        public const string GetPurchaseWizard = "{userId}/purchase/wizard";
        public const string GetTermSuggestions = "{userId}/terms/{term}/suggestions";

        public const string SubscriptionPlan = "{userId}/subscriptions/{productId}";

        /// <summary>
        /// SetBillingAddress in Profile
        /// </summary>
        public const string SetBillingAddress = "{userId}/billingaddress";

        /// <summary>
        /// Builder
        /// </summary>
        public static string BuildUriTemplate(string template)
        {
            var urlFormat = StringResolver.DecodeString(-573984049);
            return string.Format(urlFormat, EndpointAddress.Trim('/'), template.Trim('/'));
        }
    }

}
