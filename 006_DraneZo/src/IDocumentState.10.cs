/*
 * Mutable state object with open and close, commit, flush and clone operations and a parent link.
 * Most properties are exposed as pairs: a parameterless method reads the value and a same-named
 * one-argument overload writes it, for example Header() and Header(value).
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal interface IDocumentState
{
    void Open();
    void Close();
    bool IsOpen();
    void Commit();
    /// <summary>
    /// End2 is a parameterless method, separate from the End accessor pair further down.
    /// </summary>
    void End2();
    void Flush();
    /// <summary>
    /// Clone returns object, so callers must cast the copy back to IDocumentState.
    /// </summary>
    object Clone();
    void SetParent(IDocumentState parent);
    Color2 Header();
    void Header(Color2 value);
    Color2 Footer();
    void Footer(Color2 value);
    bnz Border();
    void Border(bnz value);
    gcb Margin();
    void Margin(gcb value);
    xdj Padding();
    void Padding(xdj value);
    wkm Style();
    void Style(wkm value);
    float Opacity();
    void Opacity(float value);
    nhg Brush();
    void Brush(nhg value);
    float Rotation();
    void Rotation(float value);
    ijx Font();
    void Font(ijx value);
    int Width();
    void Width(int value);
    PointF Position();
    void Position(PointF value);
    xxn Scale();
    void Scale(xxn value);
    ImagePaletteBase Color();
    void Color(ImagePaletteBase value);
    int Level();
    void Level(int value);
    bool IsBold();
    void IsBold(bool value);
    PointF Origin();
    void Origin(PointF value);
    IDictionary<int, xtm> Entries();
    void Entries(IDictionary<int, xtm> value);
    /// <summary>
    /// GetItem takes an index and has no setter counterpart, unlike the paired accessors around it.
    /// </summary>
    rct GetItem(int index);
    bool IsItalic();
    void IsItalic(bool value);
    int Index();
    void Index(int value);
    hne Shadow();
    void Shadow(hne value);
    void Refresh();
    gcb InnerMargin();
    void InnerMargin(gcb value);
    ColorSpace2 Layout();
    void Layout(ColorSpace2 value);
    float Spacing();
    void Spacing(float value);
    PointF Offset();
    void Offset(PointF value);
    PointF Anchor();
    void Anchor(PointF value);
    vej Effect();
    void Effect(vej value);
    float Thickness();
    void Thickness(float value);
    cgn Background();
    void Background(cgn value);
    lex Foreground();
    void Foreground(lex value);
    /// <summary>
    /// Center has only a getter in this form and is written through SetCenter instead of a
    /// Center(value) overload.
    /// </summary>
    PointF Center();
    bool IsVisible();
    /// <summary>
    /// SetFlags takes a BitVector32, a 32-bit value of packed bit flags or sections.
    /// </summary>
    void SetFlags(System.Collections.Specialized.BitVector32 flags);
    void SetCenter(PointF center);
    aarb Transform();
    void Transform(aarb value);
    kip Filter();
    void Filter(kip value);
    /// <summary>
    /// Start, End and Cursor all use the epu type, and each has its own read and write pair.
    /// </summary>
    epu Start();
    void Start(epu value);
    epu End();
    void End(epu value);
    epu Cursor();
    void Cursor(epu value);
}
