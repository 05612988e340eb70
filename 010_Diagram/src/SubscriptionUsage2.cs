/*
 * Mutable holder for three long values: subscriptionId, ProcessedMB and CreditsUsed. Each is a
 * plain get/set property over its own private field, with no validation and a default of zero.
 */
#pragma warning disable 0169, 1591

using Aspose.Diagram;

internal sealed class SubscriptionUsage2
{
    public SubscriptionUsage2()
    {
    }

    public long subscriptionId
    {
        get
        {
            return subscriptionIdValue;
        }
        set
        {
            subscriptionIdValue = value;
        }
    }

    public long ProcessedMB
    {
        get
        {
            return processedMB;
        }
        set
        {
            processedMB = value;
        }
    }

    public long CreditsUsed
    {
        get
        {
            return creditsUsed;
        }
        set
        {
            creditsUsed = value;
        }
    }

    /// <summary>
    /// Backing field of the lowercase subscriptionId property.
    /// </summary>
    private long subscriptionIdValue;

    private long processedMB;

    private long creditsUsed;
}
