/*
 * A FontSetting subclass that adds nothing; its constructor forwards all four arguments to the
 * base.
 */
using Aspose.Cells;
using Aspose.Cells.Drawing.Texts;

internal sealed class LegacyFontSetting : FontSetting
{
    internal LegacyFontSetting(int c, int e, WorksheetCollection g, FontSettingCollection i)
        : base(c, e, g, i)
    {
    }
}
