/// <summary>
/// Flags combine bitwise, for example Undefined | Null is 3, and no member has the value 0x20.
/// </summary>
[System.Flags]
internal enum ValueKind
{
	None = 0,
	Undefined = 1,
	Null = 2,
	Boolean = 4,
	String = 8,
	Number = 0x10,
	Symbol = 0x40,
	BigInt = 0x80,
	Object = 0x100
}
