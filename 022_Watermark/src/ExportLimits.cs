/// <summary>
/// Settings record holding a private minimum and maximum integer pair.
/// </summary>
internal sealed class ExportLimits : WatermarkSettingsBase
{
    private int minimum;
    private int maximum;
}
