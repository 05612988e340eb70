/*
 * Maps integer codes to text, 0 to "Min", 1 to "Max" and 2 to "Ave", through a static table.
 */
using System.Collections.Generic;
namespace GalnoRas.Metadata.Internal
{
	internal sealed class TextTableFour : EnumValueInterpreter<int>
	{
		private static readonly Dictionary<int, string> Values = new Dictionary<int, string>
		{
			{
				0,
				"Min"
			},
			{
				1,
				"Max"
			},
			{
				2,
				"Ave"
			}
		};
	}
}
