/*
 * Maps the integer values 0 and 1 to display names looked up in StringTable by numeric key.
 */
using System.Collections.Generic;

internal sealed class PrimaryLabels : EnumValueInterpreter<int>
{
	private static readonly Dictionary<int, string> labels = new Dictionary<int, string>
	{
		{
			0,
			StringTable.GetTagName(-510327058)
		},
		{
			1,
			StringTable.GetTagName(-510327043)
		}
	};
}
