/// <summary>
/// Holds first and last int indices together with a long length.
/// </summary>
internal sealed class LayoutSpan
{
	public int FirstIndex;

	public int LastIndex;

	public long Length;
}
