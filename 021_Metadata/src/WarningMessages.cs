/*
 * Maps the integer codes 0 and 1 to strings from the string table, built once at type
 * initialization.
 */
using System.Collections.Generic;
using GalnoRas.Metadata;

internal sealed class WarningMessages : EnumValueInterpreter<int>
{
	private static readonly Dictionary<int, string> values = new Dictionary<int, string>
	{
		{ 0, StringTable.GetTagName(-510330444) },
		{ 1, StringTable.GetTagName(-510330488) }
	};
}
