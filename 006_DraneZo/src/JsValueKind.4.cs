/// <summary>
/// Byte-sized kinds of script values, from Arguments to String.
/// </summary>
internal enum JsValueKind : byte
{
	Arguments = 0,
	Boolean = 1,
	Date = 2,
	Error = 3,
	Function = 4,
	Number = 5,
	Object = 6,
	RegExp = 7,
	String = 8
}
