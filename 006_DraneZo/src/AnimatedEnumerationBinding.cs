/*
 * Supplies the NameCodeMap base with a fixed two-entry table that maps two decoded names to the
 * codes 1 and 2.
 */
using System.Collections.Generic;

internal sealed class AnimatedEnumerationBinding : NameCodeMap
{
	private static readonly Dictionary<string, ushort> nameCodes = new Dictionary<string, ushort>
	{
		{
			StringDecoder2.GetString(1580672529),
			1
		},
		{
			StringDecoder2.GetString(1580336247),
			2
		}
	};

	protected override Dictionary<string, ushort> GetNameCodes()
	{
		return AnimatedEnumerationBinding.nameCodes;
	}
}
