/*
 * A collection element whose owner name is a fixed table string; everything else comes from the
 * base.
 */
using Aspose.Diagram;

internal sealed class ShapeSpanElement : NamedItemCollection7
{
	internal ShapeSpanElement(ParentContext parent)
		: base(parent)
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal override string GetOwnerName()
	{
		return StringTable.GetString2(-231446300);
	}
}
