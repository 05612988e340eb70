/// <summary>
/// Font style in which every attribute except the font name is nullable, so an unset value stays
/// distinct from false or zero.
/// </summary>
internal sealed class WatermarkStyle
{
    private string fontName;
    private float? fontSize;
    private bool? bold;
    private bool? italic;
    private bool? underline;
    private bool? strikeout;
    private bool? hidden;
    private GalnoRas.Watermark.Watermarks.Color? foregroundColor;
    private GalnoRas.Watermark.Watermarks.Color? backgroundColor;
}
