/// <summary>
/// Creates one NodeList3 up front and returns that same instance on every call.
/// </summary>
internal sealed class StoreHolder
{
	private NodeList3 store;

	public StoreHolder()
	{
		store = new NodeList3();
	}

	internal NodeList3 GetStore()
	{
		return store;
	}
}
