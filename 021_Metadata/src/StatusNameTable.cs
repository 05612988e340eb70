/*
 * Maps the integer codes 1, 2 and 65535 to names looked up once from StringTable; other codes have
 * no entry.
 */
using System.Collections.Generic;
using GalnoRas.Metadata.Formats.Video;

internal sealed class StatusNameTable : EnumValueInterpreter<int>
{
	private static readonly Dictionary<int, string> Names = new Dictionary<int, string>
	{
		{
			1,
			StringTable.GetTagName(-510335337)
		},
		{
			2,
			StringTable.GetTagName(-510335332)
		},
		{
			65535,
			StringTable.GetTagName(-510335380)
		}
	};
}
