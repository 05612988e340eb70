/*
 * Bit flags for value kinds. Primitive combines Boolean through BigInt, and InternalFlags combines
 * the environment record and cloning bits.
 */
using System;

[Flags]
internal enum NodeFlags
{
	None = 0,
	Undefined = 1,
	Null = 2,
	Boolean = 4,
	String = 8,
	Number = 0x10,
	Integer = 0x20,
	Symbol = 0x40,
	BigInt = 0x80,
	Object = 0x100,
	ObjectEnvironmentRecord = 0x200,
	RequiresCloning = 0x400,
	Module = 0x800,
	Primitive = 0xFC,
	InternalFlags = 0x600
}
