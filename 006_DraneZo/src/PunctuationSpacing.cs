/*
 * Handles four decoded control words that add horizontal space. It emits no glyphs and only moves
 * the layout cursor by a fraction of the font size.
 */
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System;

internal sealed class PunctuationSpacing : ContentProcessor4
{
    [System.Runtime.CompilerServices.SpecialName]
    public override bool
    IsStandalone()
    {
        return false;
    }

    public override bool
    IsMatch (string text)
    {
        return StringDecoder2.GetString(1581182899).Equals (text)
               || StringDecoder2.GetString(1579458776).Equals (text)
               || StringDecoder2.GetString(1579458771).Equals (text)
               || StringDecoder2.GetString(1579458794).Equals (text);
    }

    public override List<ParseResult>
                   BuildItems (string text, FontDescriptor font, TextLayoutEngine.LayoutCursor cursor, int position)
    {
        // The character at index 1 of the control word read at position picks the factor: '!'
        // gives -1/6, ',' gives 1/6, ':' gives 2/9 and ';' gives 5/18 of the font size.
        char symbol = RtfParser.ReadControlWord(text.Substring(position))[1];
        float factor;
        switch (symbol)
        {
        case '!':
            factor = -0.16666667f;
            break;
        case ',':
            factor = 0.16666667f;
            break;
        case ':':
            factor = 0.22222222f;
            break;
        case ';':
            factor = 0.2777778f;
            break;
        default:
            throw new ArgumentException (StringDecoder2.GetString(1579458813));
        }

        // With font size 12 and ';', offsetX grows by about 3.33, while '!' moves the cursor back
        // by 2.
        cursor.offsetX += factor * font.GetFontSize();
        // Advances one past position and stores the result in the inherited currentDepth, then
        // returns a single Node9 built with null.
        position++;
        currentDepth = position;
        return new List<ParseResult>(){new Node9 (null)};
    }
}
