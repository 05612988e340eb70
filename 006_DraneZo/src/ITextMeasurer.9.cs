/// <summary>
/// Takes style sheets through Prepare and measures lby text, optionally for a given character.
/// </summary>
internal interface ITextMeasurer
{
    void Prepare(IStyleSheets styleSheets);
    ITextStyle2 Measure(lby text);
    ITextStyle2 Measure(lby text, char character);
}
