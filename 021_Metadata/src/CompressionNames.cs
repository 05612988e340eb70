/*
 * Holds a static table from sixteen integer compression codes to names fetched through
 * StringLookup.goo. The keys are not contiguous: 7 is absent between 6 and 8, and six keys jump to
 * five-digit values, so lookups must go by key.
 */
using System.Collections.Generic;

internal sealed class CompressionNames : LookupBase<int>
{
	private static readonly Dictionary<int, string> Names = new Dictionary<int, string>
	{
		{
			0,
			StringLookup.goo(-510363832)
		},
		{
			1,
			StringLookup.goo(-510363810)
		},
		{
			2,
			StringLookup.goo(-510359619)
		},
		{
			3,
			StringLookup.goo(-510363860)
		},
		{
			4,
			StringLookup.goo(-510363902)
		},
		{
			5,
			StringLookup.goo(-510363878)
		},
		{
			6,
			StringLookup.goo(-510359669)
		},
		{
			8,
			StringLookup.goo(-510363929)
		},
		{
			9,
			StringLookup.goo(-510363918)
		},
		{
			10,
			StringLookup.goo(-510363907)
		},
		{
			32803,
			StringLookup.goo(-510363960)
		},
		{
			32844,
			StringLookup.goo(-510363993)
		},
		{
			32845,
			StringLookup.goo(-510363978)
		},
		{
			32892,
			StringLookup.goo(-510364021)
		},
		{
			34892,
			StringLookup.goo(-510364059)
		},
		{
			51177,
			StringLookup.goo(-510364044)
		}
	};
}
