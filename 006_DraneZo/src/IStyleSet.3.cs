/*
 * Groups a palette, a layout and the font, line, fill, text and border style properties.
 */
using Aspose.Drawing;

internal interface IStyleSet
{
    IPalette GetPalette();

    IStyleProperty GetFontStyle();

    IStyleProperty GetLineStyle();

    IStyleProperty GetFillStyle();

    IStyleProperty GetTextStyle();

    IStyleProperty GetBorderStyle();

    ILayout GetLayout();
}
