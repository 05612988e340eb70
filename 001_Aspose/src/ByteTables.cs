/*
 * Loads two byte arrays once, in the static constructor, from resources named by string-table
 * entries; SelectBytes returns the alternate array when its flag is true and the default array
 * otherwise.
 */
using System.Reflection.Emit;

internal sealed class ByteTables
{
	private static readonly byte[] defaultBytes;

	private static readonly byte[] alternateBytes;

	static ByteTables()
	{
		defaultBytes = ResourceLoader3.bmws(StringTable.xjd(-301171315));
		alternateBytes = ResourceLoader3.bmws(StringTable.xjd(-301171212));
	}

	public ByteTables()
	{
	}

	internal static byte[] SelectBytes(bool alternate)
	{
		if (alternate)
		{
			// The same array instance goes to every caller, so any change to its contents is seen
			// everywhere.
			return alternateBytes;
		}
		return defaultBytes;
	}
}
