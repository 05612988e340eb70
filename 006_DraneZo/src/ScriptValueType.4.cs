/// <summary>
/// Byte-sized tags for nine script value kinds, Arguments through String, valued 0 to 8.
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
