/*
 * Bit flags for script value kinds, one bit each from Undefined at 1 to Module at 2048, plus two
 * combined masks.
 */
using System;

[Flags]
internal enum ValueKind2
{
	None = 0,
	Undefined = 1,
	Null = 2,
	Boolean = 4,
	String = 8,
	Number = 16,
	Integer = 32,
	Symbol = 64,
	BigInt = 128,
	Object = 256,
	ObjectEnvironmentRecord = 512,
	RequiresCloning = 1024,
	Module = 2048,
	/// <summary>
	/// 252 = Boolean 4 + String 8 + Number 16 + Integer 32 + Symbol 64 + BigInt 128, leaving
	/// Undefined and Null outside this mask.
	/// </summary>
	Primitive = 252,
	/// <summary>
	/// 1536 = ObjectEnvironmentRecord 512 + RequiresCloning 1024.
	/// </summary>
	InternalFlags = 1536
}
