/// <summary>
/// Lists eleven typed-array element kinds, each stored in one byte.
/// </summary>
internal enum ElementType : byte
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
