/// <summary>
/// Plain holder for a subscription id, megabytes processed and credits used; no setter validates
/// its value.
/// </summary>
internal sealed class SubscriptionUsage {
	private long id;
	private long processedMb;
	private long creditsUsed;

	public long subscriptionId {
		get => id;
		set {
			id = value;
		}
	}

	public long ProcessedMB {
		get => processedMb;
		set {
			processedMb = value;
		}
	}

	public long CreditsUsed {
		get => creditsUsed;
		set {
			creditsUsed = value;
		}
	}
}
