/*
 * Style node with a parent link and an owner. It exposes name, weight, bold and italic flags,
 * size, metrics such as ascent, descent, leading and kerning, matrices, a border, and glyphs by
 * index.
 */
using System;
using System.Collections.Generic;

interface IStyleNode
{
    IStyleNode GetParent();
    String GetName();
    int GetWeight();
    bool IsBold();
    IDocumentNode GetOwner();
    double GetSize();
    bool IsItalic();
    Dictionary<int, GlyphInfo> GetGlyphMatrices();
    double GetAscent();
    double GetDescent();
    IMatrix GetStartPoint();
    IMatrix GetEndPoint();
    TextMatrix GetMatrix();
    double GetLeading();
    double GetKerning();
    BorderStyle GetBorder();
    ICharSource2 GetGlyph(int index);
}
