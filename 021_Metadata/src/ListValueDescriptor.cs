/*
 * Widens the base compatibility check: a string array also fits a String descriptor, and an
 * integer array fits an Integer descriptor. Every other value must pass the base check.
 */
using GalnoRas.Metadata.Common;

internal sealed class ListValueDescriptor : PropertyDescriptor
{
	internal override bool IsCompatibleValue(PropertyValue value)
	{
		if (base.IsCompatibleValue(value))
		{
			return true;
		}
		if (value.Type == MetadataPropertyType.StringArray && base.Type == MetadataPropertyType.String)
		{
			return true;
		}
		if (value.Type == MetadataPropertyType.IntegerArray)
		{
			return base.Type == MetadataPropertyType.Integer;
		}
		return false;
	}
}
