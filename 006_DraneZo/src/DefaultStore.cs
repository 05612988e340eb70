/// <summary>
/// Exposes one DefaultStore, built by the static initializer, to every caller.
/// </summary>
internal sealed class DefaultStore : SingletonBase<StoreItem>
{
	public static DefaultStore GetSharedInstance()
	{
		return DefaultStore.sharedInstance;
	}

	private static readonly DefaultStore sharedInstance = new DefaultStore();
}
