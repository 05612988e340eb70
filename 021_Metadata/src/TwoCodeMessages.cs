/*
 * Maps the codes 0 and 1 to display strings from the shared string table.
 */
using System.Collections.Generic;

internal sealed class TwoCodeMessages : EnumValueInterpreter<int>
{
	private static readonly Dictionary<int, string> ASPECT_RATIO_FORMAT = new Dictionary<int, string>()
		{
			{ 0, StringTable.GetTagName(-510310719) },
			{ 1, StringTable.GetTagName(-510310708) }
		};
}
