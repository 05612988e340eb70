/*
 * Maps integer codes 0 through 4 to display labels looked up from the shared string table, for use
 * by an enum-style value interpreter.
 */
using System.Collections.Generic;

internal sealed class CodeLabelTable : EnumValueInterpreter<int>
{
    private static readonly Dictionary<int, string> CodeLabels = new Dictionary<int, string>
	{
		{
			0,
			StringTable.GetTagName(-510330713)
		},
		{
			1,
			StringTable.GetTagName(-510330502)
		},
		{
			2,
			StringTable.GetTagName(-510332917)
		},
		{
			3,
			StringTable.GetTagName(-510330750)
		},
		{
			4,
			StringTable.GetTagName(-510330762)
		}
	};
}
