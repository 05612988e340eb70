/*
 * Maps integer codes 0 and 1 to labels looked up from the shared string table.
 */
using System.Collections.Generic;

internal sealed class TagNameTable : EnumValueInterpreter<int>
{
    private static readonly Dictionary<int, string> TagNames = new Dictionary<int, string>
	{
		{
			0,
			StringTable.GetTagName(-510310719)
		},
		{
			1,
			StringTable.GetTagName(-510310708)
		}
	};
}
