/*
 * Maps the single code 0 to a display string from the shared string table.
 */
using System.Collections.Generic;

internal sealed class ZeroCodeMessages : EnumValueInterpreter<int>
{
	private static readonly Dictionary<int, string> ASPECT_RATIO_ALT_ITEMS = new Dictionary<int, string>()
		{
			{ 0, StringTable.GetTagName(-510308464) }
		};
}
