/*
 * Maps integer codes to text, 0 to "Baseline" and 1 to "Middle", in one static lookup table.
 */
using System.Collections.Generic;
namespace GalnoRas.Metadata.Internal
{
	internal sealed class TextTableSix : EnumValueInterpreter<int>
	{
		private static readonly Dictionary<int, string> Values = new Dictionary<int, string>
		{
			{
				0,
				"Baseline"
			},
			{
				1,
				"Middle"
			}
		};
	}
}
