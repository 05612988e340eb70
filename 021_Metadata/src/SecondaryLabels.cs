/*
 * Gives the integer values 0 and 1 display names fetched from StringTable through fixed numeric
 * keys.
 */
using System.Collections.Generic;

internal sealed class SecondaryLabels : EnumValueInterpreter<int>
{
	private static readonly Dictionary<int, string> labels = new Dictionary<int, string>
	{
		{
			0,
			StringTable.GetTagName(-510330032)
		},
		{
			1,
			StringTable.GetTagName(-510330077)
		}
	};
}
