/// <summary>
/// Flags combine bitwise: for example, Get | Set is 6 and Data | Method is 0x21.
/// </summary>
[System.Flags]
internal enum MemberKinds
{
	None = 0,
	Data = 1,
	Get = 2,
	Set = 4,
	Init = 8,
	Constructor = 0x10,
	Method = 0x20,
	Property = 0x40
}
