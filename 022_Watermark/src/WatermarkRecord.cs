/// <summary>
/// Settings record that pairs watermark text and style with an enabled flag.
/// </summary>
internal sealed class WatermarkRecord : WatermarkSettingsBase
{
    private WatermarkStyle2 style;
    private string text;
    private bool isEnabled;
}
