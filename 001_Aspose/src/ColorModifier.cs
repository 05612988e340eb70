/*
 * Pairs a SchemeColorKind with an int index; the empty constructor leaves both at their defaults.
 */
#pragma warning disable 1591 // remove XML header warning
internal sealed class ColorModifier
{
	internal SchemeColorKind sourceSheet;

	internal int sourceIndex;

	internal ColorModifier(SchemeColorKind c, int e)
	{
		sourceSheet = c;
		sourceIndex = e;
	}

	internal ColorModifier()
	{
	}
}
#pragma warning restore 1591 // restore XML header warning
