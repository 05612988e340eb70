/*
 * Lists font patterns, finds them by name, resolves a pattern to a font and gives a default font.
 */
using System;

internal interface IFontCatalog
{
    ctz GetDefaultFont();

    PatternElement[] GetAllFonts();

    PatternElement[] FindFonts(System.String name);

    wce GetFontByName(PatternElement pattern);
}
