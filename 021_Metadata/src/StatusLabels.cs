/*
 * Maps the integer values 0, 1 and 2 to names looked up once from StringTable at type
 * initialization.
 */
using System.Collections.Generic;

internal sealed class StatusLabels : EnumValueInterpreter<int>
{
	private static readonly Dictionary<int, string> labels = new Dictionary<int, string>
	{
		{ 0, StringTable.GetTagName(-510325389) },
		{ 1, StringTable.GetTagName(-510325483) },
		{ 2, StringTable.GetTagName(-510325617) }
	};
}
