/// <summary>
/// Loads itself on construction and sets its width to the label's measured and rounded width plus
/// the character spacing for each character.
/// </summary>
internal sealed class TextRun : TextGlyph
{
    public TextRun(IDocumentContext2 context, TextContainer container, IElementInfo2 info) : base(context, container, info)
    {
        Load();
    }

    protected override string GetTitle()
    {
        return label;
    }

    protected override void OnLoaded()
    {
        width = UnitConversion.PointsToRoundedEmu(glyphFont.MeasureString(label));
        // For example, a spacing of 2 on a three-character label adds 6.
        width += GetFontFace().GetSettings().GetCharSpacing() * label.Length;
    }
}
