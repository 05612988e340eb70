/*
 * Maps the int values 0, 1 and 2 to names fetched from StringTable.GetTagName, for an
 * EnumValueInterpreter.
 */
using System.Collections.Generic;

internal sealed class StringTableE : EnumValueInterpreter<int>
{
	private static readonly Dictionary<int, string> Names = new Dictionary<int, string>
	{
		{ 0, StringTable.GetTagName(-510326711) },
		{ 1, StringTable.GetTagName(-510326699) },
		{ 2, StringTable.GetTagName(-510326743) }
	};
}
