/*
 * TwoStateLabels maps the codes 0 and 1 to label strings from StringTable.
 */
using System.Collections.Generic;

internal sealed class TwoStateLabels : EnumValueInterpreter<int>
{
	private static readonly Dictionary<int, string> Labels = new Dictionary<int, string>
	{
		{
			0,
			StringTable.GetTagName(-510310708)
		},
		{
			1,
			StringTable.GetTagName(-510310719)
		}
	};
}
