/*
 * Bit flags for script value types; Primitive, 0xFC, combines Boolean through BigInt, and
 * InternalFlags, 0x600, combines ObjectEnvironmentRecord and RequiresCloning.
 */
using System;

[Flags]
internal enum JsTypeFlags2
{
	None = 0x0,
	Undefined = 0x1,
	Null = 0x2,
	Boolean = 0x4,
	String = 0x8,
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
