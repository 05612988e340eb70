/*
 * Maps the integer codes 1 and 2 to names read once from StringTable.
 */
using System.Collections.Generic;
using GalnoRas.Metadata.Formats.Video;

internal sealed class TypeNameTable : EnumValueInterpreter<int>
{
	private static readonly Dictionary<int, string> Names = new Dictionary<int, string>
	{
		{
			1,
			StringTable.GetTagName(-510364092)
		},
		{
			2,
			StringTable.GetTagName(-510364073)
		}
	};
}
