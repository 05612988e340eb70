/*
 * Flag set of value kinds combinable with bitwise OR, so Undefined | Null is 3; Empty, 0, has no
 * bits set.
 */
using DraneZo;
using System;


#pragma warning disable CS1591

[Flags]
internal enum ValueKinds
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

#pragma warning restore CS1591
