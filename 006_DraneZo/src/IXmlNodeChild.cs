/*
 * Supplies a fixed title and subtitle, each read from the string table by a constant key.
 */
using System.Runtime.CompilerServices;

internal sealed class IXmlNodeChild : ChildNode2
{
	[SpecialName]
	public override string GetTitle()
	{
		return StringTable5.Lookup(-844714484);
	}

	[SpecialName]
	public override string GetSubtitle()
	{
		return StringTable5.Lookup(-844714396);
	}
}
