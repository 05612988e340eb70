/// <summary>
/// Configures the base cache with a default eviction policy, an algorithm spec and 24.
/// </summary>
internal sealed class DefaultStore : CacheBase
{
	/// <summary>
	/// Chains to the spec constructor, supplying a new MacEngine.
	/// </summary>
	public DefaultStore()
		: this(new MacEngine())
	{
	}

	public DefaultStore(AlgorithmSpec c)
		: base(new DefaultEvictionPolicy(), c, 24)
	{
	}

	public override string ResourceText()
	{
		return StringTable.GetString(-301801911);
	}
}
