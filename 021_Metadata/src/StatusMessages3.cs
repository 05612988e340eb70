/*
 * Maps the integer codes 0 to 3 to strings from the string table, built once when the type is
 * first used.
 */
using System.Collections.Generic;
using GalnoRas.Metadata;

internal sealed class StatusMessages3 : EnumValueInterpreter<int>
{
	private static readonly Dictionary<int, string> values = new Dictionary<int, string>
	{
		{ 0, StringTable.GetTagName(-510327322) },
		{ 1, StringTable.GetTagName(-510327359) },
		{ 2, StringTable.GetTagName(-510327392) },
		{ 3, StringTable.GetTagName(-510327419) }
	};
}
