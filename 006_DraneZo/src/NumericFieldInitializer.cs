/// <summary>
/// A text glyph whose width is the font's measure of its title string, turned from points into
/// rounded EMU in OnLoaded; Load runs from the constructor.
/// </summary>
internal sealed class NumericFieldInitializer : TextGlyph
{
	public NumericFieldInitializer(IDocumentContext2 context, TextContainer container, IElementInfo2 info)
		: base(context, container, info)
	{
		Load();
	}

	protected override string GetTitle()
	{
		return StringDecoder2.GetString(1580706615);
	}

	protected override void OnLoaded()
	{
		width = UnitConversion.PointsToRoundedEmu((double)glyphFont.foau(GetTitle()));
	}
}
