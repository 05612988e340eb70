/*
 * Result of one stored usage entry, holding a request trace identifier and a status string.
 */
using System.Reflection;

namespace Zalvetor.Metering.Billing.Responses
{
    [Obfuscation(Feature = "Apply to member * when property and public: renaming", Exclude = true)]
    class UsageResponse
    {
        public string RequestTraceId { get; set; }

        public string Status { get; set; }
    }
}
