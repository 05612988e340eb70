/// <summary>
/// A plain data holder for per-subscription usage totals.
/// </summary>
internal sealed class UsageReport
{
    public long SubscriptionId { get; set; }

    public long ProcessedMB { get; set; }

    public long CreditsUsed { get; set; }
}
