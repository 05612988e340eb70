/*
 * Maps an AttributeType to a byte size looked up in a static table, and to a display string that
 * matches the member's own identifier. Any member without an arm in the switch raises
 * NotSupportedException.
 */
using System;

internal sealed class DataTypeNames
{
	/// <summary>
	/// The table is indexed by the enum's integer value. It has no initializer here, so it must be
	/// assigned before GetDataSize is called.
	/// </summary>
	public static int[] Sizes;

	public static int GetDataSize(AttributeType type)
	{
		// The cast means an enum value beyond the array length throws IndexOutOfRangeException
		// instead of returning a default size.
		return Sizes[(int)type];
	}

	public static string GetTypeName(AttributeType type)
	{
		// The default arm catches every member not listed below, so a new AttributeType member
		// needs its own arm here to get a name.
		return type switch
		{
			AttributeType.ATTR_UBYTE => "ATTR_UBYTE", 
			AttributeType.ATTR_UINT16 => "ATTR_UINT16", 
			AttributeType.EMBEDDED_DATA => "EMBEDDED_DATA", 
			AttributeType.EMBEDDED_DATA_BYTE => "EMBEDDED_DATA_BYTE", 
			AttributeType.REAL32 => "REAL32", 
			AttributeType.REAL32_ARRAY => "REAL32_ARRAY", 
			AttributeType.REAL32_BOX => "REAL32_BOX", 
			AttributeType.REAL32_XY => "REAL32_XY", 
			AttributeType.SBYTE => "SBYTE", 
			AttributeType.SINT16 => "SINT16", 
			AttributeType.SINT16_ARRAY => "SINT16_ARRAY", 
			AttributeType.SINT16_BOX => "SINT16_BOX", 
			AttributeType.SINT16_XY => "SINT16_XY", 
			AttributeType.SINT32 => "SINT32", 
			AttributeType.SINT32_ARRAY => "SINT32_ARRAY", 
			AttributeType.SINT32_BOX => "SINT32_BOX", 
			AttributeType.SINT32_XY => "SINT32_XY", 
			AttributeType.UBYTE => "UBYTE", 
			AttributeType.UBYTE_ARRAY => "UBYTE_ARRAY", 
			AttributeType.UBYTE_BOX => "UBYTE_BOX", 
			AttributeType.UBYTE_XY => "UBYTE_XY", 
			AttributeType.UINT16 => "UINT16", 
			AttributeType.UINT16_ARRAY => "UINT16_ARRAY", 
			AttributeType.UINT16_BOX => "UINT16_BOX", 
			AttributeType.UINT16_XY => "UINT16_XY", 
			AttributeType.UINT32 => "UINT32", 
			AttributeType.UINT32_ARRAY => "UINT32_ARRAY", 
			AttributeType.UINT32_BOX => "UINT32_BOX", 
			AttributeType.UINT32_XY => "UINT32_XY", 
			_ => throw new NotSupportedException("BarcodeOperator of type " + type), 
		};
	}
}
