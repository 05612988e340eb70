/// <summary>
/// Base record built with the value 255, holding an OwnerContext that GetStorage returns unchanged.
/// </summary>
internal sealed class PivotCacheBinding : RecordBase3
{
	private OwnerContext storage;

	public PivotCacheBinding(RandomSource3 random, OwnerContext storage)
		: base(random, 255)
	{
		this.storage = storage;
	}

	public OwnerContext GetStorage()
	{
		return storage;
	}
}
