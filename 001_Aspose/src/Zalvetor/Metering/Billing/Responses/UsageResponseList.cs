/*
 * Wraps a list of UsageResponse entries; the list stays null until something assigns it.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Zalvetor.Metering.Billing.Responses
{
    [Obfuscation(Feature = "Apply to member * when property and public: renaming", Exclude = true)]
    class UsageResponseList
    {
        public List<UsageResponse> Usages { get; set; }
    }
}
