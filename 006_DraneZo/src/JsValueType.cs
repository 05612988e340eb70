/// <summary>
/// Lists nine script value kinds stored in a byte, from Arguments at zero through String at eight.
/// </summary>
internal enum JsValueType : byte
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
