/// <summary>
/// Four scalar kinds, UBYTE, SBYTE, UINT16 and SINT16, numbered 0 to 3.
/// </summary>
internal enum ScalarType
{
	UBYTE = 0,
	SBYTE = 1,
	UINT16 = 2,
	SINT16 = 3
}
