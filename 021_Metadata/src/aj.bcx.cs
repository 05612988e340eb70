/*
 * NineStateLabels maps integer codes to label strings held in StringTable.
 */
using System.Collections.Generic;

internal sealed class NineStateLabels : EnumValueInterpreter<int>
{
	/// <summary>
	/// The keys run from 0 through 8 with no gaps. Each key maps to its own table entry.
	/// </summary>
	private static readonly Dictionary<int, string> Labels = new Dictionary<int, string>
	{
		{
			0,
			StringTable.GetTagName(-510320829)
		},
		{
			1,
			StringTable.GetTagName(-510308922)
		},
		{
			2,
			StringTable.GetTagName(-510335290)
		},
		{
			3,
			StringTable.GetTagName(-510335277)
		},
		{
			4,
			StringTable.GetTagName(-510335272)
		},
		{
			5,
			StringTable.GetTagName(-510335323)
		},
		{
			6,
			StringTable.GetTagName(-510327275)
		},
		{
			7,
			StringTable.GetTagName(-510335305)
		},
		{
			8,
			StringTable.GetTagName(-510315813)
		}
	};
}
