/*
 * Plain data holder with a customer email and a registration date, both settable.
 */
using System;
using System.Reflection;

namespace Zalvetor.Metering.Billing.Resources
{
    [Obfuscation(Feature = "Apply to member * when property and public: renaming", Exclude = true)]
    class BillingCustomer
    {
        public string Email { get; set; }

        public DateTime RegistrationDate { get; set; }
    }
}
