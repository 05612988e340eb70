/*
 * Keeps one process-wide private font collection and builds pixel-sized fonts. A family loaded
 * into that collection is preferred over an installed family of the same name. One lock serializes
 * adding font files and looking up families.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;

internal static class FontManager
{
    private static readonly object LockObject = new object();
    /// <summary>
    /// Static and shared, so a font added once is visible to every later CreateFont call.
    /// </summary>
    private static readonly PrivateFontCollection privateFonts = new PrivateFontCollection();

    private static PrivateFontCollection GetFontCollection()
    {
        return privateFonts;
    }

    public static void AddFont(string fontFile)
    {
        lock (LockObject)
        {
            GetFontCollection().AddFontFile(fontFile);
        }
    }

    private static Font CreateFont(string familyName, float size, FontStyle style)
    {
        lock (LockObject)
        {
            Font font;
            // Family names are compared with ordinal, case-sensitive equality. "Arial" does not
            // match "arial", and a mismatch falls back to the installed-font lookup by name.
            if (GetFontCollection().Families.Any(family => family.Name == familyName))
            {
                font = new Font(GetFontCollection().Families.First(family => family.Name == familyName), size, style, GraphicsUnit.Pixel);
            }
            else
            {
                // Size is in pixels because GraphicsUnit.Pixel is passed in both branches.
                font = new Font(familyName, size, style, GraphicsUnit.Pixel);
            }
            return font;
        }
    }

    public static Font CreateFont(GalnoRas.Conversion.Options.Convert.Font font)
    {
        FontStyle style = FontStyle.Regular;
        if (font.Bold)
        {
            // The flags combine, so bold and italic together give FontStyle.Bold |
            // FontStyle.Italic.
            style |= FontStyle.Bold;
        }
        if (font.Italic)
        {
            style |= FontStyle.Italic;
        }
        return CreateFont(font.FamilyName, font.Size, style);
    }

    public static string[] GetFontDirectories()
    {
        // Returns a one-element array holding the system Fonts folder.
        return new string[] { Environment.GetFolderPath(Environment.SpecialFolder.Fonts) };
    }
}
