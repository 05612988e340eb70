/// <summary>
/// Wraps the INamed in a NameSourceNode and forwards Title to it.
/// </summary>
internal sealed class NameWrapper : INamed {
	private INamed source;

	public NameWrapper(INamed named)
	{
		source = new NameSourceNode(null, named);
	}

	public string Title()
	{
		return source.Title();
	}
}
