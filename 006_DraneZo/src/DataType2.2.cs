// ReSharper disable InconsistentNaming
// ReSharper disable IdentifierTypo
#pragma warning disable
internal enum DataType2 : byte
{
	/// <summary>
	/// Codes are explicit and contiguous from 0x00 to 0x0A, so reordering members leaves each byte
	/// value unchanged.
	/// </summary>
	Int8 = 0x00,
	Int16 = 0x01,
	Int32 = 0x02,
	BigInt64 = 0x03,
	Float32 = 0x04,
	Float64 = 0x05,
	Uint8 = 0x06,
	Uint8C = 0x07,
	Uint16 = 0x08,
	Uint32 = 0x09,
	BigUint64 = 0x0A,
}
