/*
 * Holds a static table from five integer codes to names fetched through StringLookup.goo; codes
 * outside it have no entry.
 */
using System.Collections.Generic;

internal sealed class CodeNames : LookupBase<int>
{
	private static readonly Dictionary<int, string> Names = new Dictionary<int, string>
	{
		{
			0,
			StringLookup.goo(-510310068)
		},
		{
			1280,
			StringLookup.goo(-510322087)
		},
		{
			1282,
			StringLookup.goo(-510310222)
		},
		{
			1284,
			StringLookup.goo(-510322138)
		},
		{
			32767,
			StringLookup.goo(-510322098)
		}
	};
}
