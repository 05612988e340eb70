/*
 * Holds two ILayoutSettings slots behind object-typed accessors. The setters cast, so a value of
 * another type throws InvalidCastException, while null is stored as is.
 */
using System.Runtime.CompilerServices;

internal class SlotPair : cus
{
	private ILayoutSettings first;
	private ILayoutSettings second;

	[SpecialName]
	public override object get_First()
	{
		return first;
	}

	[SpecialName]
	public override void set_First(object value)
	{
		first = (ILayoutSettings)value;
	}

	[SpecialName]
	public override object get_Second()
	{
		return second;
	}

	[SpecialName]
	public override void __n7529495bbddad5cc6e97b8c6(object value)
	{
		second = (ILayoutSettings)value;
	}
}
