/*
 * Usage totals for a subscription; GetCustomerData returns ProcessedMB and GetCustomerCredit
 * returns CreditsUsed converted to decimal.
 */
using System.Reflection;

namespace Zalvetor.Metering.Billing.Responses
{
    [Obfuscation(Feature = "Apply to member * when property and public: renaming", Exclude = true)]
    class UsageCountResponse
    {
        public long subscriptionId { get; set; }
        public decimal ProcessedMB { get; set; }
        public long CreditsUsed { get; set; }
    }
}
