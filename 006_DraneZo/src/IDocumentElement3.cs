/*
 * Describes a document element as a flat set of get and set method pairs. These cover owner,
 * parent and sibling index, style and layout objects, box geometry, spacing, visibility and lock
 * flags, fill, raw data and short codes. Children can only be read, and GetScore takes an integer
 * index.
 */
using System;
using System.Collections.Generic;
using DraneZo;
using DraneZo.Operators;
using DraneZo.Text;

internal interface IDocumentElement3 : rzl
{
    string Title();
    ICharIndex Owner();
    void SetOwner(ICharIndex owner);
    IEnumerable<ykj.ykm> Children();
    jxv Parent();
    void SetParent(jxv parent);
    int Index();
    void SetIndex(int index);
    jas Style();
    void SetStyle(jas style);
    dxe Layout();
    void SetLayout(dxe layout);
    /// <summary>
    /// Edges and size are separate integer pairs, and nothing in this interface derives one from
    /// the other.
    /// </summary>
    int Left();
    void SetLeft(int left);
    int Top();
    void SetTop(int top);
    int Right();
    void SetRight(int right);
    int Bottom();
    void SetBottom(int bottom);
    int Width();
    void SetWidth(int width);
    int Height();
    void SetHeight(int height);
    int X();
    void SetX(int x);
    int Y();
    void SetY(int y);
    int Rotation();
    void SetRotation(int rotation);
    int ZOrder();
    void SetZOrder(int zOrder);
    int Columns();
    void SetColumns(int columns);
    int Rows();
    void SetRows(int rows);
    int Spacing();
    void SetSpacing(int spacing);
    int Padding();
    void SetPadding(int padding);
    int Margin();
    void SetMargin(int margin);
    float Scale();
    void SetScale(float scale);
    bool IsHidden();
    void SetHidden(bool hidden);
    ods Border();
    void SetBorder(ods border);
    bool IsLocked();
    void SetLocked(bool locked);
    bool IsEnabled();
    void SetEnabled(bool enabled);
    IByteSource Fill();
    void SetFill(IByteSource fill);
    byte[] Data();
    void SetData(byte[] data);
    /// <summary>
    /// Flags, Kind and Mode are 16-bit values with no meaning fixed by this interface.
    /// </summary>
    short Flags();
    void SetFlags(short flags);
    short Kind();
    void SetKind(short kind);
    short Mode();
    void SetMode(short mode);
    wss Shadow();
    void SetShadow(wss shadow);
    double GetScore(int index);
}
