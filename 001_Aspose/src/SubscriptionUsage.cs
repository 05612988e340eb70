/// <summary>
/// Mutable record of a subscription id, a processed amount and a count of used credits, all 64-bit
/// values stored as given with no validation.
/// </summary>
internal sealed class SubscriptionUsage
{
	public SubscriptionUsage()
	{
	}

	public long SubscriptionId
	{
		get
		{
			return this.subscriptionId;
		}
		set
		{
			this.subscriptionId = value;
		}
	}

	public long ProcessedMB
	{
		get
		{
			return this.processedMB;
		}
		set
		{
			this.processedMB = value;
		}
	}

	public long CreditsUsed
	{
		get
		{
			return this.creditsUsed;
		}
		set
		{
			this.creditsUsed = value;
		}
	}

	private long subscriptionId;

	private long processedMB;

	private long creditsUsed;
}
