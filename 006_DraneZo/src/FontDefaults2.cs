/*
 * Looks up a default font by a fixed name on each call, lets text pick a substitute, and keeps one
 * process-wide default size.
 */
using DraneZo.Text;

internal sealed class FontDefaults2
{
    private static float defaultFontSize = 10f;

    internal static Font GetDefaultFont()
    {
        return DraneZo.Text.FontRepository.FindFont(StringDecoder2.GetString(1580463081));
    }

    internal static Font GetFont(string strText)
    {
        Font font = GetDefaultFont();
        FontResolver8.TrySubstituteFont(strText, font, out font);
        return font;
    }

    internal static float GetFontSize()
    {
        return defaultFontSize;
    }

    internal static void SetFontSize(float sngDefaultFontSize)
    {
        // There is no range check, so zero or a negative value is stored as given.
        defaultFontSize = sngDefaultFontSize;
    }
}
