/*
 * Ignores the text and returns GetOverflowKeyword for the canvas.
 */
using System;

sealed class ElementFactory12 : ParserBase2<CssValue3>
{
    protected override CssValue3 ParseValue(Canvas canvas, String text)
    {
        var value = GetOverflowKeyword(canvas);
        return value;
    }
}
