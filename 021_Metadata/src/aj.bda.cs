/*
 * EightStateLabels maps integer codes to label strings held in StringTable.
 */
using System.Collections.Generic;

internal sealed class EightStateLabels : EnumValueInterpreter<int>
{
	/// <summary>
	/// The keys run from 1 through 8, so this dictionary has no entry for 0.
	/// </summary>
	private static readonly Dictionary<int, string> Labels = new Dictionary<int, string>
	{
		{
			1,
			StringTable.GetTagName(-510365028)
		},
		{
			2,
			StringTable.GetTagName(-510365177)
		},
		{
			3,
			StringTable.GetTagName(-510365271)
		},
		{
			4,
			StringTable.GetTagName(-510365360)
		},
		{
			5,
			StringTable.GetTagName(-510365448)
		},
		{
			6,
			StringTable.GetTagName(-510365538)
		},
		{
			7,
			StringTable.GetTagName(-510365693)
		},
		{
			8,
			StringTable.GetTagName(-510363739)
		}
	};
}
