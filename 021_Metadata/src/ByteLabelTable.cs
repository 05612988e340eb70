/*
 * Static table mapping byte values 0 through 3 to names fetched once from StringTable; any other
 * byte has no entry.
 */
using System.Collections.Generic;
using GalnoRas.Metadata.Formats.Audio;

internal sealed class ByteLabelTable : ByteMapInterpreter
{
	private static readonly Dictionary<byte, string> Labels = new Dictionary<byte, string>
	{
		{
			0,
			StringTable.GetTagName(-510308675)
		},
		{
			1,
			StringTable.GetTagName(-510359010)
		},
		{
			2,
			StringTable.GetTagName(-510359044)
		},
		{
			3,
			StringTable.GetTagName(-510359073)
		}
	};
}
