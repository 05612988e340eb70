/// <summary>
/// Holds three long values (a subscription id, megabytes processed and credits used) as plain
/// get/set properties with no checks or derived values.
/// </summary>
internal sealed class UsageReport
{
	private long subscriptionId;

	private long processedMB;

	private long creditsUsed;

	public long SubscriptionId
	{
		get
		{
			return subscriptionId;
		}
		set
		{
			subscriptionId = value;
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
}
