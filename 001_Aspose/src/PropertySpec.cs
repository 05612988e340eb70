/*
 * Describes one property by owner, numeric id, name and type, and supplies a default value per
 * type: an empty string, a boxed integer 0, 0.0, false, DateTime.MinValue, or null for Blob. Any
 * other type throws a CellsException with ExceptionType.InvalidData.
 */
using System;
using Aspose.Cells.Properties;

internal sealed class PropertySpec
{
	internal PropertyOwner Container;
	internal int Id;
	internal string Name;
	internal PropertyType Type;
	internal PropertySpec(PropertyOwner c, int e, string g, PropertyType i)
	{
		this.Container = c;
		this.Id = e;
		this.Name = g;
		this.Type = i;
	}
	internal object GetDefaultValue()
	{
		switch (this.Type)
		{
		case PropertyType.String:
			return string.Empty;
		case PropertyType.Number:
			return 0;
		case PropertyType.Double:
			return 0.0;
		case PropertyType.Boolean:
			return false;
		case PropertyType.DateTime:
			return DateTime.MinValue;
		case PropertyType.Blob:
			return null;
		default:
			throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.xjd(-301180605));
		}
	}
}
