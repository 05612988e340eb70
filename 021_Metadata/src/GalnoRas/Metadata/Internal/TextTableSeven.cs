/*
 * Maps the consecutive integer codes 0 through 4 to the names "Classic", "Diamond", "Open", "Oval"
 * and "Stealth" through a static table.
 */
using System.Collections.Generic;
namespace GalnoRas.Metadata.Internal
{
	internal sealed class TextTableSeven : EnumValueInterpreter<int>
	{
		private static readonly Dictionary<int, string> Values = new Dictionary<int, string>
		{
			{
				0,
				"Classic"
			},
			{
				1,
				"Diamond"
			},
			{
				2,
				"Open"
			},
			{
				3,
				"Oval"
			},
			{
				4,
				"Stealth"
			}
		};
	}
}
