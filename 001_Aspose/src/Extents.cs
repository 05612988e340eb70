/// <summary>
/// Holds four integers stored in constructor argument order.
/// </summary>
internal sealed class Extents
{
	public int First;

	public int Second;

	public int Third;

	public int Fourth;

	public Extents(int c, int e, int g, int i)
	{
		First = c;
		Second = e;
		Third = g;
		Fourth = i;
	}
}
