/// <summary>
/// Represents subscription usage statistics
/// </summary>
internal sealed class SubscriptionUsage
{
    private long subscriptionId;

    private long processedMB;

    private long creditsUsed;

    /// <summary>
    /// Subscription ID
    /// </summary>
    public long SubscriptionId
    {
        get { return subscriptionId; }
        set { subscriptionId = value; }
    }

    /// <summary>
    /// The size of processed data, in MB
    /// </summary>
    public long ProcessedMB
    {
        get { return processedMB; }
        set { processedMB = value; }
    }

    /// <summary>
    /// Number of credits used in the processing operations
    /// </summary>
    public long CreditsUsed
    {
        get { return creditsUsed; }
        set { creditsUsed = value; }
    }
}
