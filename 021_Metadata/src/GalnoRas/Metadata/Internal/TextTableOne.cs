/*
 * Maps integer codes to text, 0 to "Auto" and 1 to "Bottom", in one static lookup table.
 */
using System.Collections.Generic;
namespace GalnoRas.Metadata.Internal
{
	internal sealed class TextTableOne : EnumValueInterpreter<int>
	{
		private static readonly Dictionary<int, string> Values = new Dictionary<int, string>
		{
			{
				0,
				"Auto"
			},
			{
				1,
				"Bottom"
			}
		};
	}
}
