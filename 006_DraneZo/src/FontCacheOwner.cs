/*
 * Keeps the given bounded, string-keyed font cache instance rather than building its own.
 */
using System.Drawing;

internal sealed class FontCacheOwner : AlignmentBase
{
	internal readonly ResourceRegistry.BoundedCache<string, System.Drawing.Font> Fonts;

	public FontCacheOwner(ResourceRegistry.BoundedCache<string, System.Drawing.Font> fontTables)
	{
		Fonts = fontTables;
	}
}
