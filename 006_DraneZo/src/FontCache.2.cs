/*
 * Memoizes StyledFont objects per ConversionInput. On a miss, it takes the family name, size and
 * FontStyle from the input, asks the IFontResolver for a font, and stores it so later requests
 * reuse it.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class FontCache : FontCacheBase
{
	private readonly IFontResolver fontResolver;

	private Dictionary<ConversionInput, StyledFont> cache = new Dictionary<ConversionInput, StyledFont>();

	public FontCache(IFontResolver fontMetricsFactory)
	{
		fontResolver = fontMetricsFactory;
	}

	public StyledFont GetFont(ConversionInput font0)
	{
		if (cache.ContainsKey(font0))
		{
			return cache[font0];
		}
		FontFamilyInfo familyInfo = font0.blux();
		string name = familyInfo.dxhc();
		double size = font0.blun().azwk();
		FontStyle fontStyle = font0.bltc();
		StyledFont result = (cache[font0] = fontResolver.__n739a4b898b8cb81dada6a74f(name, (float)size, fontStyle));
		return result;
	}
}
