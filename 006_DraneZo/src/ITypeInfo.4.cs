/*
 * Cloneable type info. It has a key and a length, double geometry values, start and end matrices,
 * a glyph map keyed by int and glyph lookup by index. It also has a palette, a mapping, a parent,
 * and visibility and read-only flags.
 */
using System.Collections.Generic;
internal interface ITypeInfo
{
    ITypeInfo Clone();
    string GetKey();
    int GetLength();
    bool IsReadOnly();
    TypeParent GetParent();
    double GetWidth();
    bool IsVisible();
    Dictionary<int, GlyphEntry> GetGlyphMap();
    double GetHeight();
    double GetX();
    IMatrix2 GetStart();
    IMatrix2 GetEnd();
    TypeMapping GetMapping();
    double GetTop();
    double GetBottom();
    ColorPalette GetPalette();
    IGlyphInfo2 GetGlyph(int index);
}
