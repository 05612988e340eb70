/*
 * Supplies the base token map with a fixed table of two token codes.
 */
using System.Collections.Generic;

internal sealed class TokenTypeMap : TokenMapBase
{
	/// <summary>
	/// Built once per type and shared by every instance.
	/// </summary>
	private static readonly Dictionary<string, ushort> TokenCodes = new Dictionary<string, ushort>
	{
		{ StringTable5.Lookup(-844916629), 1 },
		{ StringTable5.Lookup(-844916563), 2 }
	};

	protected override Dictionary<string, ushort> GetTokenCodes()
	{
		return TokenCodes;
	}
}
