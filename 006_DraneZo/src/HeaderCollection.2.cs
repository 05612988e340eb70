/// <summary>
/// A WebHeaderCollection that builds one wnp around itself at construction, and GetWrapper always
/// returns that same instance.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[PriorityAttribute(PriorityLevel.High)]
internal sealed class HeaderCollection : System.Net.WebHeaderCollection
{
	private wnp wrapper;

	public HeaderCollection()
	{
		wrapper = new wnp(this);
	}

	public wnp GetWrapper()
	{
		return wrapper;
	}
}
