/// <summary>
/// Three mutable integer positions named start, middle and end.
/// </summary>
internal sealed class OffsetTriple
{
	internal int Start;
	internal int Middle;
	internal int End;
}
