/*
 * Two string helpers for font text: one reverses a string that names a common font, the other
 * builds a short font description.
 */
using System;
using System.Linq;
using System.Text;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

internal sealed class TextHelpers
{
    public TextHelpers() { }

    internal static string ReverseIfMatch(string txt)
    {
        // The pattern is unanchored and case-insensitive, so any substring counts: "Calibri Light"
        // is returned as "thgiL irbilaC", while an unmatched name comes back unchanged.
        System.Text.RegularExpressions.Regex match = new System.Text.RegularExpressions.Regex("arial|times\\s*new\\s*roman|segoe\\s*ui|calibri|cambria|tahoma|verdana|book\\s*antiqua|courier|courier\\s*new|consolas|comic\\s*sans\\s*ms|georgia|webdings|symbol|wingdings|timesnewroman", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        if (!match.IsMatch(txt))
            return txt;
        
        string retText = txt;
        char[] charry = retText.ToCharArray();

        retText = string.Empty;
        Array.Reverse(charry);
        foreach (char v in charry)
        {
            retText += v.ToString();
        }

        return retText;
    }

    internal static string DescribeFont(Font font)
    {
        StringBuilder code = new StringBuilder("");
        code.Append(font.Name);
        FontStyle style = font.Style;
        // Underline or strikeout alone counts as regular. The size text is the fixed 11pt whatever
        // the font's size, so Arial bold italic gives "Arial bold italic 11pt".
        if ((style & (FontStyle.Bold | FontStyle.Italic)) == 0)
        {
            code.Append(" regular");
        }
        else
        {
            if ((style & FontStyle.Bold) == FontStyle.Bold)
            {
                code.Append(" bold");
            }
            if ((style & FontStyle.Italic) == FontStyle.Italic)
            {
                code.Append(" italic");
            }
        }

        code.Append(" 11pt");
        return code.ToString();
    }
}
