/*
 * Byte-backed enumeration of nine kinds, implicitly numbered zero through eight in declared order.
 */
namespace DraneZo
{
	internal enum BuiltinType : byte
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
}
