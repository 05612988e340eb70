/*
 * Consumes one header/footer formatting code from the front of a string passed by reference and
 * applies it to resolverContext.CurrentFont. code[0] is skipped and code[1] selects the action.
 * Afterwards the consumed characters are cut from code, currentSection is reset to acfe, and
 * Continue is returned, so a caller can keep feeding the rest of the string.
 */
using System;
using System.Drawing;
using System.Globalization;
using Aspose.Cells;
using Aspose.Cells.Utility;

internal sealed class RichTextCodeParser : PathResolverBase
{
    public RichTextCodeParser(HeaderFooterWriter writer)
    {
        resolverContext = writer;
    }

    public override BreakAction ResolvePath(ref string code)
    {
        int position = 1;
        // The string needs at least two characters; a shorter one makes this index throw
        // IndexOutOfRangeException.
        char command = code[position];
        switch (command)
        {
        // B, I, S, X and Y flip their flag. U and E flip single or double underline; from the
        // other underline kind they switch to the requested one.
        case 'B':
            resolverContext.CurrentFont.IsBold = !resolverContext.CurrentFont.IsBold;
            break;
        case 'I':
            resolverContext.CurrentFont.IsItalic = !resolverContext.CurrentFont.IsItalic;
            break;
        case 'U':
            resolverContext.CurrentFont.Underline = (resolverContext.CurrentFont.Underline == FontUnderlineType.Single ? FontUnderlineType.None : FontUnderlineType.Single);
            break;
        case 'E':
            resolverContext.CurrentFont.Underline = (resolverContext.CurrentFont.Underline == FontUnderlineType.Double ? FontUnderlineType.None : FontUnderlineType.Double);
            break;
        case 'S':
            resolverContext.CurrentFont.IsStrikeout = !resolverContext.CurrentFont.IsStrikeout;
            break;
        case 'X':
            resolverContext.CurrentFont.IsSuperscript = !resolverContext.CurrentFont.IsSuperscript;
            break;
        case 'Y':
            resolverContext.CurrentFont.IsSubscript = !resolverContext.CurrentFont.IsSubscript;
            break;
        case 'K':
            // Throws unless six characters follow K, so "&KFF0000" (length 8) passes and a string
            // of length 7 fails.
            if (position + 6 >= code.Length)
            {
                throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301243866));
            }

            try
            {
                // A sign in the third character selects the theme form. For example, "&K05+040"
                // gives theme index 05 and tint int.Parse("+040") / 100 = 0.4. Otherwise
                // "&K336699" is read as hex RGB 51, 102, 153.
                if (code[position + 3] == '+' || code[position + 3] == '-')
                {
                    int index = int.Parse(code.Substring(position + 1, 2));
                    double tint = int.Parse(code.Substring(position + 3, 4)) / 100f;
                    CellColor2 color = new CellColor2(false);
                    color.SetColor(ColorType.Theme, index);
                    color.SetTint(tint);
                    resolverContext.CurrentFont.cetl(color);
                }
                else
                {
                    int red = int.Parse(code.Substring(position + 1, 2), NumberStyles.HexNumber);
                    int green = int.Parse(code.Substring(position + 3, 2), NumberStyles.HexNumber);
                    int blue = int.Parse(code.Substring(position + 5, 2), NumberStyles.HexNumber);
                    resolverContext.CurrentFont.Color = Color.FromArgb(red, green, blue);
                }
            }
            catch
            {
                // Any parse or colour failure leaves the font black instead of propagating the
                // exception.
                resolverContext.CurrentFont.Color = Color.FromArgb(0, 0, 0);
            }

            // Position moves to the last colour character, so the final Substring also drops it;
            // for example, "&KFF0000rest" leaves "rest".
            position += 6;
            break;
        // For a quoted family name, '&"Arial,Bold"rest' passes Arial,Bold to ApplyFont, and the
        // closing quote is dropped with the consumed text.
        case '"':
        {
            position++;
            int start = position;
            for (; position < code.Length; position++)
            {
                if (code[position] == '"')
                {
                    break;
                }
            }

            if (position - start >= 0)
            {
                string family = code.Substring(start, position - start);
                resolverContext.ApplyFont(family);
            }

            // With no closing quote, position would equal the length; stepping back one makes the
            // final Substring yield an empty string instead of throwing.
            if (position == code.Length)
            {
                position--;
            }

            break;
        }
        // Leading digits set the font size: "&12rest" sets size 12 and leaves "rest". With no
        // digits, only the unknown command character is dropped.
        default:
        {
            int start = position;
            while (position < code.Length && char.IsDigit(code[position]))
            {
                position++;
            }

            if (position > start)
            {
                resolverContext.CurrentFont.Size = int.Parse(code.Substring(start, position - start));
                position--;
            }

            break;
        }
        }

        code = code.Substring(position + 1);
        resolverContext.currentSection = resolverContext.acfe;
        return BreakAction.Continue;
    }
}
