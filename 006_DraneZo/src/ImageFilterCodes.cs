/*
 * Gives NameCodeMap a fixed table of two names mapped to codes 1 and 2. The table is built once,
 * statically, and GetCodes returns it to every instance.
 */
using System.Collections.Generic;

internal sealed class ImageFilterCodes : NameCodeMap
{
	private static readonly Dictionary<string, ushort> codes;

	static ImageFilterCodes()
	{
		codes = new Dictionary<string, ushort>();
		codes.Add(StringDecoder2.GetString(1580722351), 1);
		codes.Add(StringDecoder2.GetString(1580336359), 2);
	}

	protected override Dictionary<string, ushort> GetCodes()
	{
		return codes;
	}
}
