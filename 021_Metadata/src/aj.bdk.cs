/*
 * TwoValueLabels maps the codes 1 and 2 to label strings from StringTable.
 */
using System.Collections.Generic;

internal sealed class TwoValueLabels : EnumValueInterpreter<int>
{
	private static readonly Dictionary<int, string> Labels = new Dictionary<int, string>
	{
		{
			1,
			StringTable.GetTagName(-510308842)
		},
		{
			2,
			StringTable.GetTagName(-510308464)
		}
	};
}
