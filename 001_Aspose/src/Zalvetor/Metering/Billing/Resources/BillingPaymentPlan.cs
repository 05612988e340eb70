/*
 * Payment plan data; MeteredBillingService copies its ProductName and IsPluginProduct after Setkey
 * fetches a subscription.
 */
using System.Reflection;

namespace Zalvetor.Metering.Billing.Resources
{
    [Obfuscation(Feature = "Apply to member * when property and public: renaming", Exclude = true)]
    class BillingPaymentPlan
    {
        public string ProductName { get; set; }
        public bool IsFreeType { get; set; }
        public bool IsPluginProduct { get; set; }
    }
}
