/*
 * A static dictionary, built once and shared by every instance, maps the eight integer codes 0
 * through 7 to names fetched from StringTable.
 */
using System.Collections.Generic;
using GalnoRas.Metadata.Common;

internal sealed class TagNameTable2 : EnumValueInterpreter<int>
{
	/// <summary>
	/// The keys run without gaps, so a code below 0 or above 7 has no entry here.
	/// </summary>
	private static readonly Dictionary<int, string> names = new Dictionary<int, string>
	{
		{
			0,
			StringTable.GetTagName(-510325907)
		},
		{
			1,
			StringTable.GetTagName(-510325889)
		},
		{
			2,
			StringTable.GetTagName(-510330068)
		},
		{
			3,
			StringTable.GetTagName(-510330050)
		},
		{
			4,
			StringTable.GetTagName(-510330084)
		},
		{
			5,
			StringTable.GetTagName(-510326027)
		},
		{
			6,
			StringTable.GetTagName(-510330120)
		},
		{
			7,
			StringTable.GetTagName(-510311385)
		}
	};
}
