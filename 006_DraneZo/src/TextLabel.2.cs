/// <summary>
/// Labeled shape that gives its base a fixed string-table label and keeps the FDFText argument in a
/// private field.
/// </summary>
internal sealed class TextLabel : LabeledShape
{
    private string text;

    public TextLabel(StyleOptions2 rect, float minWidth, float minHeight, float manualFontSize, string FDFText, int rotation)
        : base(rect, minWidth, minHeight, manualFontSize, StringTable5.Lookup(-844750919), rotation)
    {
        text = null;
        text = FDFText;
    }
}
