/*
 * Declares a disposable node in a tree of layout boxes. Each node links to a parent, container,
 * children, first and last child and a sibling. It carries CSS-style geometry (offsets, margins,
 * padding, borders, min and max sizes), text and font settings, colors, transforms, visibility and
 * state flags. Most settings come as get/set pairs, while computed offsets, content size and
 * several flags are read-only. Five Measure overloads and the box factories work on this geometry.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Inherits IDisposable, so a caller that owns a node is expected to dispose it.
/// </summary>
internal interface ByteStream : IDisposable
{
    keq.kes GetKind();

    void SetKind(keq.kes p0);

    /// <summary>
    /// Tree links come through separate accessors: parent, a child list, first and last child, one
    /// sibling and a container. Each has its own setter except the sibling.
    /// </summary>
    ByteStream GetParent();

    void SetParent(ByteStream p0);

    /// <summary>
    /// Descendants come only as an IEnumerable with no setter, unlike the child list.
    /// </summary>
    IEnumerable<ByteStream> GetDescendants();

    /// <summary>
    /// The baseline is nullable, so a node may report no baseline at all, and callers have to
    /// handle null.
    /// </summary>
    float? GetBaseline();

    void SetBaseline(float? p0);

    Dimension GetLeft();

    void SetLeft(Dimension p0);

    /// <summary>
    /// Computed left, top, right and bottom have getters only, next to the settable Left, Top,
    /// Right and Bottom.
    /// </summary>
    Dimension GetComputedLeft();

    Dimension GetComputedTop();

    Dimension GetTop();

    void SetTop(Dimension p0);

    Dimension GetRight();

    void SetRight(Dimension p0);

    Dimension GetBottom();

    void SetBottom(Dimension p0);

    Dimension GetComputedRight();

    Dimension GetComputedBottom();

    Dimension GetMinWidth();

    void SetMinWidth(Dimension p0);

    /// <summary>
    /// Children can be reached both as a keq.ChildList and as an IList of nodes, and each form has
    /// its own setter.
    /// </summary>
    keq.ChildList GetChildList();

    void SetChildList(keq.ChildList p0);

    IList<ByteStream> GetChildren();

    void SetChildren(IList<ByteStream> p0);

    Dimension GetMaxWidth();

    void SetMaxWidth(Dimension p0);

    /// <summary>
    /// Content width and height have getters only, unlike Width and Height.
    /// </summary>
    Dimension GetContentWidth();

    Dimension GetContentHeight();

    CssStyleDeclaration GetStyle();

    void SetStyle(CssStyleDeclaration p0);

    CssStyleDeclaration GetComputedStyle();

    void SetComputedStyle(CssStyleDeclaration p0);

    Dimension GetWidth();

    void SetWidth(Dimension p0);

    int GetIndex();

    void SetIndex(int p0);

    int GetDepth();

    void SetDepth(int p0);

    bool IsVisible();

    void SetVisible(bool p0);

    bool IsBlock();

    bool IsInline();

    bool IsFloating();

    void SetFloating(bool p0);

    bool IsPositioned();

    bool IsAbsolute();

    bool IsFixed();

    bool IsMeasured();

    void SetMeasured(bool p0);

    bool IsArranged();

    void SetArranged(bool p0);

    bool IsEmpty();

    bool IsReplaced();

    bool IsClipped();

    void SetClipped(bool p0);

    bool IsTable();

    bool IsTableCell();

    bool IsBreakBefore();

    void SetBreakBefore(bool p0);

    bool IsListItem();

    bool IsBreakAfter();

    void SetBreakAfter(bool p0);

    Dimension GetMarginLeft();

    void SetMarginLeft(Dimension p0);

    Dimension GetMarginTop();

    void SetMarginTop(Dimension p0);

    /// <summary>
    /// Margin and padding each have four settable sides plus one read-only computed Dimension.
    /// </summary>
    Dimension GetComputedMargin();

    Dimension GetMarginRight();

    void SetMarginRight(Dimension p0);

    Dimension GetMarginBottom();

    void SetMarginBottom(Dimension p0);

    Dimension GetPaddingLeft();

    void SetPaddingLeft(Dimension p0);

    Dimension GetComputedPadding();

    Dimension GetPaddingTop();

    void SetPaddingTop(Dimension p0);

    Dimension GetPaddingRight();

    void SetPaddingRight(Dimension p0);

    Dimension GetPaddingBottom();

    void SetPaddingBottom(Dimension p0);

    /// <summary>
    /// Left and top borders can be set, but right and bottom borders have getters only; all four
    /// border styles have setters.
    /// </summary>
    Dimension GetBorderLeft();

    void SetBorderLeft(Dimension p0);

    Dimension GetBorderTop();

    void SetBorderTop(Dimension p0);

    Dimension GetBorderRight();

    Dimension GetBorderBottom();

    Dimension GetOffsetX();

    Dimension GetMinHeight();

    void SetMinHeight(Dimension p0);

    Dimension GetMaxHeight();

    void SetMaxHeight(Dimension p0);

    Dimension GetLineHeight();

    void SetLineHeight(Dimension p0);

    Dimension GetOffsetY();

    /// <summary>
    /// Font info is returned as a pair of strings.
    /// </summary>
    Tuple<string, string> GetFontInfo();

    Dimension GetTextIndent();

    void SetTextIndent(Dimension p0);

    Dimension GetLetterSpacing();

    void SetLetterSpacing(Dimension p0);

    Constraints GetConstraints();

    void SetConstraints(Constraints p0);

    Dimension GetWordSpacing();

    void SetWordSpacing(Dimension p0);

    /// <summary>
    /// Attributes are a list of string pairs rather than a dictionary, so their order is kept and
    /// the same name can appear more than once.
    /// </summary>
    List<Tuple<string, string>> GetAttributes();

    void SetAttributes(List<Tuple<string, string>> p0);

    urn GetFormat();

    void SetFormat(urn p0);

    string GetText();

    void SetText(string p0);
    Dimension GetFontSize();

    void SetFontSize(Dimension p0);
    bool IsDirty();

    void SetDirty(bool p0);

    yvd GetForeground();

    void SetForeground(yvd p0);

    yvd GetBackground();

    void SetBackground(yvd p0);

    Dimension GetHeight();

    void SetHeight(Dimension p0);

    ValueKind2 GetValueKind();

    bool IsLocked();

    void SetLocked(bool p0);

    ByteStream GetSibling();

    Type[] GetSupportedTypes();

    /// <summary>
    /// Measure has five overloads: no arguments, then one float, two floats, two floats and a bool,
    /// and two floats and two bools. Each longer form adds one argument to the previous one.
    /// </summary>
    void Measure();

    void Measure(float p0);

    void Measure(float p0, float p1);

    void Measure(float p0, float p1, bool p2);

    void Measure(float p0, float p1, bool p2, bool p3);

    xwq GetBorderLeftStyle();

    void SetBorderLeftStyle(xwq p0);

    xwq GetBorderTopStyle();

    void SetBorderTopStyle(xwq p0);

    xwq GetBorderRightStyle();

    void SetBorderRightStyle(xwq p0);

    xwq GetBorderBottomStyle();

    void SetBorderBottomStyle(xwq p0);

    Metadata GetMetadata();

    void SetMetadata(Metadata p0);

    /// <summary>
    /// CreateBox takes four Dimensions and CreateScaledBox takes one float. Both return akb, the
    /// same type as the border, padding and content box getters.
    /// </summary>
    akb CreateBox(Dimension p0, Dimension p1, Dimension p2, Dimension p3);

    akb CreateScaledBox(float p0);

    akb GetBorderBox();

    akb GetPaddingBox();

    akb GetContentBox();

    IPathBuilder3 GetTransform();

    void SetTransform(IPathBuilder3 p0);

    Dimension GetOutlineWidth();

    void SetOutlineWidth(Dimension p0);

    Dimension GetOutlineOffset();

    void SetOutlineOffset(Dimension p0);

    float GetOpacity();

    void SetOpacity(float p0);

    bool IsRightToLeft();

    void SetRightToLeft(bool p0);

    int GetZIndex();

    void SetZIndex(int p0);

    float GetScaleX();

    void SetScaleX(float p0);

    float GetScaleY();

    void SetScaleY(float p0);

    float GetRotation();

    void SetRotation(float p0);

    /// <summary>
    /// Counters map each name to a list of ints.
    /// </summary>
    Dictionary<string, List<int>> GetCounters();

    void SetCounters(Dictionary<string, List<int>> p0);

    ByteStream GetFirstChild();

    void SetFirstChild(ByteStream p0);

    ByteStream GetLastChild();

    void SetLastChild(ByteStream p0);

    /// <summary>
    /// The clip rectangle is nullable and is separate from the IsClipped flag.
    /// </summary>
    System.Drawing.RectangleF? GetClipRect();

    void SetClipRect(System.Drawing.RectangleF? p0);

    Tuple<float, float> GetOrigin();

    void SetOrigin(Tuple<float, float> p0);

    ByteStream GetContainer();

    void SetContainer(ByteStream p0);
}
