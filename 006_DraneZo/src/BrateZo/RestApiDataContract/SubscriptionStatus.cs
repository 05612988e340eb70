/*
 * Defines subscription states as single-bit flags stored in a short, so one value or filter can
 * combine several states.
 */
using System;

namespace BrateZo.RestApiDataContract
{
    [Flags, ApiResource]
    enum SubscriptionStatus : short
    {
        /// <summary>
        /// All is computed from the members below it: 1+2+4+...+128 = 255. No member equals 0.
        /// </summary>
        [StatusValue]
        All = Active | Trialing | ConfigurationError | BillNotPaidOnTimeRetrying | BillNotPaid | Expired | Cancelled | Deleted,
        [StatusValue]
        Active = 1,
        [StatusValue]
        Trialing = 2,
        [StatusValue]
        ConfigurationError = 4,
        [StatusValue]
        BillNotPaidOnTimeRetrying = 8,
        [StatusValue]
        BillNotPaid = 16,
        [StatusValue]
        Expired = 32,
        [StatusValue]
        Cancelled = 64,
        [StatusValue]
        Deleted = 128
    }}
