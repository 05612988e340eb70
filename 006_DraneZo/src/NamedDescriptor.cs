/*
 * A CompareOptions2 whose GetName returns one fixed looked-up string.
 */
#pragma warning disable CS1574,CS1584
internal sealed class NamedDescriptor : CompareOptions2
{
	public override string GetName()
	{
		return StringTable5.Lookup(-843744319);
	}
}
