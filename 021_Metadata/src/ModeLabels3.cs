/*
 * Maps the integer codes 0 and 1 to label strings taken from StringTable.
 */
using System.Collections.Generic;
internal sealed class ModeLabels3 : EnumValueInterpreter<int>
{
	private static readonly Dictionary<int, string> Labels = new Dictionary<int, string>
	{
		{
			0,
			StringTable.GetTagName(-510310054)
		},
		{
			1,
			StringTable.GetTagName(-510310112)
		}
	};
}
