/*
 * Supplies six colored font styles. The static templates are built once, and each instance fills
 * its own fields from Clone() on the matching template. Five styles use 11pt, and the dark red one
 * uses 12pt with an explicit RGB color.
 */
using GalnoRas.Editor;

internal sealed class FontPresets
{
    /// <summary>
    /// Instance initializers run after all static ones, so the templates already exist here.
    /// </summary>
    private StyleState darkRedStyle = darkRedTemplate.Clone();
    private StyleState redStyle = redTemplate.Clone();
    private StyleState blueStyle = blueTemplate.Clone();
    private StyleState blackStyle = blackTemplate.Clone();
    private StyleState greenStyle = greenTemplate.Clone();
    private StyleState coralStyle = coralTemplate.Clone();

    internal FontPresets() { }

    /// <summary>
    /// Static initializers run in textual order. This must stay above the templates that read it,
    /// or they would see its default value.
    /// </summary>
    private static readonly TokenKind defaultSize = TokenKind.FromValue(CssValue.Create(11, CssValue.Unit.Point));
    /// <summary>
    /// Unlike the others, this style sets its own 12pt size and the color 163, 21, 21 directly.
    /// </summary>
    private static readonly StyleState darkRedTemplate = new StyleState(Color2.FromRgb((byte)163, (byte)21, (byte)21), CodeValue.Code3, FontStyleKind.Normal, FontWeightKind.Normal, TokenKind.FromValue(CssValue.Create(12, CssValue.Unit.Point)), StringTable.Lookup(2080133187));
    private static readonly StyleState redTemplate = new StyleState(Color2.ColorNames.BasicColors.Red, CodeValue.Code3, FontStyleKind.Normal, FontWeightKind.Normal, defaultSize, StringTable.Lookup(2080133187));
    private static readonly StyleState blueTemplate = new StyleState(Color2.ColorNames.BasicColors.Blue, CodeValue.Code3, FontStyleKind.Normal, FontWeightKind.Normal, defaultSize, StringTable.Lookup(2080133187));
    private static readonly StyleState blackTemplate = new StyleState(Color2.ColorNames.BasicColors.Black, CodeValue.Code3, FontStyleKind.Normal, FontWeightKind.Normal, defaultSize, StringTable.Lookup(2080133197));
    private static readonly StyleState greenTemplate = new StyleState(Color2.ColorNames.BasicColors.Green, CodeValue.Code3, FontStyleKind.Normal, FontWeightKind.Normal, defaultSize, StringTable.Lookup(2080133223));
    private static readonly StyleState coralTemplate = new StyleState(Color2.ColorNames.ExtendedColors.Coral, CodeValue.Code3, FontStyleKind.Normal, FontWeightKind.Normal, defaultSize, StringTable.Lookup(2080133187));
}
