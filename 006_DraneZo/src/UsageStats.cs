/// <summary>
/// Plain data holder for a subscription id, the processed megabytes as a decimal, and the credits
/// used. Each is a read-write property over a private field with no validation.
/// </summary>
internal sealed class UsageStats
{
    public long SubscriptionId
    {
        get => this.subscriptionId;
        set => this.subscriptionId = value;
    }

    public decimal ProcessedMB
    {
        get => this.processedMb;
        set => this.processedMb = value;
    }

    public long CreditsUsed
    {
        get => this.creditsUsed;
        set => this.creditsUsed = value;
    }

    private long subscriptionId;
    private decimal processedMb;
    private long creditsUsed;
}
