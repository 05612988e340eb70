/// <summary>
/// Sends both its constructor setup and its IsSet query to ResourceLoader2, passing itself as the
/// only argument along with a key string.
/// </summary>
internal sealed class DynamicInvoker : ProxyBase
{
	private string ajpj;

	internal DynamicInvoker()
	{
		Initialize();
	}

	public bool IsSet()
	{
		object[] objArray = new object[1];
		objArray[0] = this;
		// The returned object is unboxed, so it must be a bool.
		return (bool)ResourceLoader2.GetInstance().akpq(ResourceLoader2.OpenResourceStream(), "oBGQ+m-X4/", objArray);
	}

	private void Initialize()
	{
		object[] objArray = new object[1];
		objArray[0] = this;
		ResourceLoader2.GetInstance().akpy(ResourceLoader2.OpenResourceStream(), "]BSVHm-X40", objArray);
	}
}
