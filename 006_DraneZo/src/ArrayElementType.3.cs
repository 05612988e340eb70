/// <summary>
/// Byte-backed enumeration of eleven element kinds, numbered zero through ten in declaration order,
/// so Int8 is zero and the default value.
/// </summary>
internal enum ArrayElementType : byte
{
	Int8,
	Int16,
	Int32,
	BigInt64,
	Float32,
	Float64,
	Uint8,
	Uint8C,
	Uint16,
	Uint32,
	BigUint64
}
