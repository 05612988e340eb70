/*
 * Lists attribute value encodings with fixed numbers 0 to 28 in name order: scalar forms and, for
 * most types, array, box and XY forms of 8-, 16- and 32-bit integers and 32-bit reals, plus
 * embedded data.
 */
namespace DraneZo.Internal.Html.Dom
{
	internal enum AttributeType : int
	{
		ATTR_UBYTE = 0,
		ATTR_UINT16 = 1,
		EMBEDDED_DATA = 2,
		EMBEDDED_DATA_BYTE = 3,
		REAL32 = 4,
		REAL32_ARRAY = 5,
		REAL32_BOX = 6,
		REAL32_XY = 7,
		SBYTE = 8,
		SINT16 = 9,
		SINT16_ARRAY = 10,
		SINT16_BOX = 11,
		SINT16_XY = 12,
		SINT32 = 13,
		SINT32_ARRAY = 14,
		SINT32_BOX = 15,
		SINT32_XY = 16,
		UBYTE = 17,
		UBYTE_ARRAY = 18,
		UBYTE_BOX = 19,
		UBYTE_XY = 20,
		UINT16 = 21,
		UINT16_ARRAY = 22,
		UINT16_BOX = 23,
		UINT16_XY = 24,
		UINT32 = 25,
		UINT32_ARRAY = 26,
		UINT32_BOX = 27,
		UINT32_XY = 28,
	}
}
