/*
 * Maps the integer values 0 through 3 to names read from StringTable when the class first
 * initializes.
 */
using System.Collections.Generic;

internal sealed class ModeLabels : EnumValueInterpreter<int>
{
	private static readonly Dictionary<int, string> labels = new Dictionary<int, string>
	{
		{ 0, StringTable.GetTagName(-510320829) },
		{ 1, StringTable.GetTagName(-510322138) },
		{ 2, StringTable.GetTagName(-510332431) },
		{ 3, StringTable.GetTagName(-510310054) }
	};
}
