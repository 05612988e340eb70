/*
 * Maps the int values 0 and 1 to names fetched from StringTable.GetTagName, for an
 * EnumValueInterpreter.
 */
using System.Collections.Generic;

internal sealed class StringTableD : EnumValueInterpreter<int>
{
	private static readonly Dictionary<int, string> Names = new Dictionary<int, string>
	{
		{ 0, StringTable.GetTagName(-510311151) },
		{ 1, StringTable.GetTagName(-510311188) }
	};
}
