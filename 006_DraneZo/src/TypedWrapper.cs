/// <summary>
/// A Pair6 that also stores a DashKind, cast without validation from the integer color argument.
/// </summary>
internal class TypedWrapper : Pair6
{
	private DashKind kind;

	public TypedWrapper(int width, int height, int color) : base(width, height)
	{
		kind = (DashKind)color;
	}

	public DashKind GetKind()
	{
		return kind;
	}
}
