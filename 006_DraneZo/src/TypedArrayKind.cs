/*
 * Byte-backed set of eleven typed array kinds, numbered 0 to 10 from Int8 to BigUint64.
 */
using System.Runtime.CompilerServices;


internal enum TypedArrayKind : byte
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
