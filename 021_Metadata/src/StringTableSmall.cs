/*
 * Holds a static dictionary mapping 0 and 1 to names looked up through StringTable.GetTagName.
 */
using System.Collections.Generic;

internal sealed class StringTableSmall : EnumValueInterpreter<int>
{
	private static readonly Dictionary<int, string> names = new Dictionary<int, string>
	{
		{ 0, StringTable.GetTagName(-510310708) },
		{ 1, StringTable.GetTagName(-510310719) }
	};
}
