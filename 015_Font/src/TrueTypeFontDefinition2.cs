/*
 * Font definition fixed to the TrueType type that keeps the font data it was built with and
 * returns it unchanged from GetFontData.
 */
using Aspose.Font;
using Aspose.Font.Sources;

internal sealed class TrueTypeFontDefinition2 : FontDefinition
{
	public TrueTypeFontDefinition2(FontData typefaceMetrics, StreamSource source) : base(FontType.TTF, source)
	{
		this.m_typefaceMetrics = typefaceMetrics;
	}

    public FontData GetFontData()
	{
		return m_typefaceMetrics;
	}

    private readonly FontData m_typefaceMetrics;
}
