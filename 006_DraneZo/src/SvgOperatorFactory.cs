/*
 * Supplies a fixed table that maps seven color names to codes 0 through 6. The table is built once
 * in the static constructor and handed to the base class through GetNameCodes.
 */
using System.Collections.Generic;

internal sealed class SvgOperatorFactory : NameCodeMap
{
	private static readonly System.Collections.Generic.Dictionary<string, ushort> NameCodes;

	static SvgOperatorFactory()
	{
		NameCodes = new System.Collections.Generic.Dictionary<string, ushort>();
		NameCodes.Add("AliceBlue", 0);
		NameCodes.Add("AntiqueWhite", 1);
		NameCodes.Add("Aqua", 2);
		NameCodes.Add("Aquamarine", 3);
		NameCodes.Add("Azure", 4);
		NameCodes.Add("Beige", 5);
		NameCodes.Add("Bisque", 6);
	}

	protected override System.Collections.Generic.Dictionary<string, ushort> GetNameCodes()
	{
		// The same shared dictionary is returned on every call.
		return NameCodes;
	}
}
