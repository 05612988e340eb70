/*
 * Holds a static dictionary mapping 0, 1 and 2 to names looked up through StringTable.GetTagName.
 */
using System.Collections.Generic;

internal sealed class StringTableLarge : EnumValueInterpreter<int>
{
	private static readonly Dictionary<int, string> names = new Dictionary<int, string>
	{
		{ 0, StringTable.GetTagName(-510308464) },
		{ 1, StringTable.GetTagName(-510335277) },
		{ 2, StringTable.GetTagName(-510358709) }
	};
}
