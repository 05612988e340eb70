/// <summary>
/// Holds the figures of a metered subscription.
/// </summary>
internal sealed class UsageStatus
{
    /// <summary>
    /// Identifier of the metered subscription.
    /// </summary>
    public long subscriptionId { get; set; }

    /// <summary>
    /// Processed volume, in the megabytes its name gives.
    /// </summary>
    public long ProcessedMB { get; set; }

    public long CreditsUsed { get; set; }
}
