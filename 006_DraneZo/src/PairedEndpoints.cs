/*
 * Holds two IRankedItem values behind object-typed primary and secondary accessors.
 */
using System.Runtime.CompilerServices;

internal class PairedEndpoints : ValueProvider5
{
	private IRankedItem primary;

	private IRankedItem secondary;

	[SpecialName]
	public override object GetPrimaryValue()
	{
		return primary;
	}

	[SpecialName]
	public override void SetPrimaryValue(object value)
	{
		// The cast throws InvalidCastException for a non-null value that is not an IRankedItem;
		// null is stored as is.
		primary = (IRankedItem)value;
	}

	[SpecialName]
	public override object GetSecondaryValue()
	{
		return secondary;
	}

	[SpecialName]
	public override void SetSecondaryValue(object value)
	{
		secondary = (IRankedItem)value;
	}
}
