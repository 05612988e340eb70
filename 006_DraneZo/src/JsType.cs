/*
 * Bit flags for JavaScript value kinds, so several kinds can be combined into one value, with
 * Empty as zero.
 */
using System;

[Flags]
internal enum JsType
{
	Empty = 0,
	Undefined = 1,
	Null = 2,
	Boolean = 4,
	String = 8,
	Number = 0x10,
	Symbol = 0x40,
	BigInt = 0x80,
	Object = 0x100
}
