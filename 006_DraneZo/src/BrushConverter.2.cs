/*
 * Turns a brush into a tuple of a string and a flag. The flag is true only for a solid brush that
 * is a cvr. A null brush, a texture brush and a linear gradient brush each get a fixed string with
 * false. Any other brush type throws NotSupportedException.
 */
using System;
using System.Drawing;

internal static class BrushConverter
{
	internal static Tuple<string, bool> BrushToCss(IResourceHandle brush)
	{
		if (brush == null)
		{
			return Tuple.Create<string, bool>(StringDecoder.cnxq(-1297766808), false);
		}
		switch (brush.Type)
		{
			case swr.Solid:
				{
					cvr solid = brush as cvr;
					if (solid != null)
					{
						return Tuple.Create<string, bool>(string.Format(StringDecoder.cnxq(-1298038188), solid.ecro().clma()), true);
					}
					// A solid brush that is not a cvr is cast to IColorSource, so a brush lacking
					// that interface throws InvalidCastException.
					Color color = ((IColorSource)brush).GetColor();
					// Full opacity (A = 255) uses a fixed string. Otherwise alpha becomes a
					// fraction, e.g. A = 128 gives 128 / 255 ≈ 0.502, which is passed to dkp.bfqr.
					return Tuple.Create<string, bool>(string.Format(StringDecoder.cnxq(-1298128993), color.R, color.G, color.B, color.A != 255 ? dkp.bfqr((float)color.A / 255f) : StringDecoder.cnxq(-1297755963)), false);
				}
			case swr.Texture:
				return Tuple.Create<string, bool>(StringDecoder.cnxq(-1297747744), false);
			case swr.LinearGradient:
				return Tuple.Create<string, bool>(StringDecoder.cnxq(-1297747744), false);
			default:
				throw new NotSupportedException(StringDecoder.cnxq(-1298129029));
		}
	}
}
