/*
 * Static helpers for fonts and font search folders. CreateTypeface asks the FontConfiguration
 * singleton for a format and wraps it in a FontFacade. CreateFont builds a System.Drawing.Font
 * directly. AppendEntries extends the singleton's folder list.
 */
using System;

internal sealed class FontFactory2
{
    public static FontFacade CreateTypeface(System.String text, System.Single size, System.Drawing.FontStyle style)
    {
        var result = new FontFacade(FontConfiguration.GetInstance().CreateFormat(text, size, style));
        return result;
    }

    public static System.Drawing.Font CreateFont(System.String family, System.Single fontSize, System.Drawing.FontStyle fontStyle)
    {
        var font = new System.Drawing.Font(family, fontSize, fontStyle);
        return font;
    }

    internal static void AppendEntries(System.String[] result)
    {
        var fontFolders = FontConfiguration.GetInstance().CloneFontPaths();
        // The given folders go after the existing ones, with no check for duplicates. For example,
        // two new paths added to three existing ones yield five entries, with the original three
        // first; a null array throws when its Length is read.
        var newFolders = new System.String[fontFolders.Length + result.Length];
        System.Array.Copy(fontFolders, 0, newFolders, 0, fontFolders.Length);
        System.Array.Copy(result, 0, newFolders, fontFolders.Length, result.Length);
        FontConfiguration.GetInstance().SetFontPaths(newFolders, true);
    }
}
