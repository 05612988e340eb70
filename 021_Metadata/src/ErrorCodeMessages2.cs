/*
 * Maps the integer codes 0x3000 through 0x3007 to display strings fetched from the shared string
 * table, for an enum interpreter over int values.
 */
using System.Collections.Generic;

internal sealed class ErrorCodeMessages2 : EnumValueInterpreter<int>
{
	/// <summary>
	/// Filled once at type initialization; any code outside these eight keys has no entry here.
	/// </summary>
	private static readonly Dictionary<int, string> PHOTO_MODE_ITEMS = new Dictionary<int, string>()
	{
		{ 0x3000, StringTable.GetTagName(-510309769) },
		{ 0x3001, StringTable.GetTagName(-510292796) },
		{ 0x3002, StringTable.GetTagName(-510309855) },
		{ 0x3003, StringTable.GetTagName(-510342115) },
		{ 0x3004, StringTable.GetTagName(-510292756) },
		{ 0x3005, StringTable.GetTagName(-510348302) },
		{ 0x3006, StringTable.GetTagName(-510348351) },
		{ 0x3007, StringTable.GetTagName(-510277471) }
	};
}
