/// <summary>
/// Mutable pair of int fields, Start and End, both zero until set.
/// </summary>
internal sealed class IntRange
{
	public int Start;

	public int End;
}
