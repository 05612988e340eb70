/*
 * Holds a subscription's settable fields. The user and customer identifiers are nullable, so
 * either link can be absent, alongside a paid flag, the plan and the customer profile.
 */
using System;

/// <summary>
/// Subscription data.
/// </summary>
internal sealed class Subscription
{
    public long Id { get; set; }

    public long? IdentityUserId { get; set; }

    public Guid? IdentityUserFriendlyId { get; set; }

    public bool IsPaid { get; set; }

    public long? CustomerId { get; set; }

    public ProductInfo2 PaymentPlan { get; set; }

    public UserProfile Customer { get; set; }
}
