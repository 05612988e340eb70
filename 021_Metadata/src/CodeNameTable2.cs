/*
 * Maps the integer codes 0 through 4 to display names, each fetched from StringTable once, when
 * the static dictionary is built.
 */
using System.Collections.Generic;
using GalnoRas.Metadata.Formats.Video;

internal sealed class CodeNameTable2 : EnumValueInterpreter<int>
{
	private static readonly Dictionary<int, string> Names = new Dictionary<int, string>
	{
		{
			0,
			StringTable.GetTagName(-510332141)
		},
		{
			1,
			StringTable.GetTagName(-510332186)
		},
		{
			2,
			StringTable.GetTagName(-510332166)
		},
		{
			3,
			StringTable.GetTagName(-510332199)
		},
		{
			4,
			StringTable.GetTagName(-510332231)
		}
	};
}
