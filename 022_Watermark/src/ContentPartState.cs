/// <summary>
/// Settings record holding a flag byte, text, one style, a default style and two style arrays.
/// </summary>
internal sealed class ContentPartState : WatermarkSettingsBase
{
    private byte flags;
    private WatermarkStyle2 style;
    private string text;
    private WatermarkStyle2[] firstStyles;
    private WatermarkStyle2[] secondStyles;
    private WatermarkStyle2 defaultStyle;
}
