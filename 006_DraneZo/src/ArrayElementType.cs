/// <summary>
/// Byte-sized tags for typed array element kinds, numbered 0 through 10.
/// </summary>
internal enum ArrayElementType : byte {
	Int8 = 0,
	Int16 = 1,
	Int32 = 2,
	BigInt64 = 3,
	Float32 = 4,
	Float64 = 5,
	Uint8 = 6,
	Uint8C = 7,
	Uint16 = 8,
	Uint32 = 9,
	BigUint64 = 10,
}
