/*
 * Maps 0 and 1 to names from StringTable.GetTagName, using the same tag identifiers as
 * StringTableF.
 */
using System.Collections.Generic;

internal sealed class StringTableC : EnumValueInterpreter<int>
{
	private static readonly Dictionary<int, string> Names = new Dictionary<int, string>
	{
		{ 0, StringTable.GetTagName(-510310708) },
		{ 1, StringTable.GetTagName(-510310719) }
	};
}
