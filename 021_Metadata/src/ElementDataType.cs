/// <summary>
/// Numeric codes 0 to 7 naming the kind of value an element holds.
/// </summary>
internal enum ElementDataType
{
	SignedInteger = 0,
	UnsignedInteger = 1,
	Float = 2,
	String = 3,
	UnicodeString = 4,
	Date = 5,
	MasterElement = 6,
	Binary = 7
}
