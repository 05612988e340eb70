/// <summary>
/// Script value types stored in a byte, numbered 0 (Arguments) to 8 (String) in alphabetical order.
/// </summary>
internal enum ScriptValueType : byte
{
	Arguments,
	Boolean,
	Date,
	Error,
	Function,
	Number,
	Object,
	RegExp,
	String
}
