/*
 * Specializes a typed SVG list for lengths: items wrap a source and selector, and reinitializing
 * copies an item's string value into a snapshot's base value.
 */
using System;

internal sealed class AnimatedPropertyBinder : SVGValueTypeList<SVGLength, ISVGLength>
{
	protected override SVGLength Create (ISVGLength sourceObject, Func<ISVGLength, ISVGLength> propertySelector)
	{
		return new SVGLength (sourceObject, propertySelector);
	}

	protected override void reinitialize (ISVGLength resultNewItem)
	{
		Snapshot ().BaseVal.ValueAsString = resultNewItem.ValueAsString;
	}
}
