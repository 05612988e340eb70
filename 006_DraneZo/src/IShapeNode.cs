/*
 * Describes one node of a styled box tree. A node links to its parent, children, siblings and
 * first child, and carries CSS-like layout state: sizes, margins, padding, borders, radii,
 * positions, overflow, fonts, spacing and transforms. Many values come in specified and computed
 * pairs, such as width and computed width or style and computed style. Flags record layout and
 * render state such as measured, rendered and dirty, and CreateRect and the three box getters
 * return aadg values. Instances are disposable.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Collections;
using System.Xml.Serialization;
using System.Web;
using System.Net.Cache;
using DraneZo.CompatibilityProperties.Ivy;
#pragma warning disable CS1699, CS1998, CS0693

internal interface IShapeNode : System.IDisposable
{
    uod.uoe GetAppearance();

    void SetAppearance(uod.uoe value);

    /// <summary>
    /// Parent, children, siblings and first child each have their own setter, so keeping these
    /// links in agreement is left to callers or implementers.
    /// </summary>
    IShapeNode GetParent();

    void SetParent(IShapeNode value);

    /// <summary>
    /// Ancestors come back as an IEnumerable, so through this type they can only be enumerated, not
    /// indexed or changed.
    /// </summary>
    System.Collections.Generic.IEnumerable<IShapeNode> GetAncestors();

    /// <summary>
    /// A null opacity is its own state, distinct from every float value, including 0.
    /// </summary>
    System.Nullable<float> GetOpacity();

    void SetOpacity(System.Nullable<float> value);

    fkq GetWidth();

    void SetWidth(fkq value);

    /// <summary>
    /// Computed width and height have getters only, unlike the specified width and height.
    /// </summary>
    fkq GetComputedWidth();

    fkq GetComputedHeight();

    fkq GetHeight();

    void SetHeight(fkq value);

    fkq GetMinWidth();

    void SetMinWidth(fkq value);

    fkq GetMinHeight();

    void SetMinHeight(fkq value);

    /// <summary>
    /// Content width and height are read-only here, with no matching setters.
    /// </summary>
    fkq GetContentWidth();

    fkq GetContentHeight();

    fkq GetCurrent();

    void SetCurrent(fkq value);

    uod.uof GetPosition();

    void SetPosition(uod.uof value);

    /// <summary>
    /// Children come as an IList, so callers can index and change the collection as well as replace
    /// it through SetChildren.
    /// </summary>
    System.Collections.Generic.IList<IShapeNode> GetChildren();

    void SetChildren(System.Collections.Generic.IList<IShapeNode> value);

    fkq GetLeft();

    void SetLeft(fkq value);

    fkq GetComputedLeft();

    fkq GetComputedTop();

    CssStyleDeclaration GetStyle();

    void SetStyle(CssStyleDeclaration value);

    /// <summary>
    /// Unlike the read-only computed sizes, the computed style can be set as a whole, just like the
    /// specified style.
    /// </summary>
    CssStyleDeclaration GetComputedStyle();

    void SetComputedStyle(CssStyleDeclaration value);

    fkq GetTop();

    void SetTop(fkq value);

    int GetZIndex();

    void SetZIndex(int value);

    int GetTabIndex();

    void SetTabIndex(int value);

    bool IsVisible();

    void SetVisible(bool value);

    /// <summary>
    /// Block, inline, positioned, absolute, fixed, empty, root, table, table cell and replaced have
    /// no setters here; callers can only read them.
    /// </summary>
    bool IsBlock();

    bool IsInline();

    bool IsFloating();

    void SetFloating(bool value);

    bool IsPositioned();

    bool IsAbsolute();

    bool IsFixed();

    bool IsClipped();

    void SetClipped(bool value);

    bool IsBreakBefore();

    void SetBreakBefore(bool value);

    bool IsBreakAfter();

    void SetBreakAfter(bool value);

    bool IsEmpty();

    bool IsRoot();

    bool IsMeasured();

    void SetMeasured(bool value);

    bool IsTable();

    bool IsTableCell();

    bool IsKeepTogether();

    void SetKeepTogether(bool value);

    bool IsReplaced();

    bool IsRendered();

    void SetRendered(bool value);

    fkq GetNext();

    void SetNext(fkq value);

    fkq GetPrevious();

    void SetPrevious(fkq value);

    qih GetBorder();

    void SetBorder(qih value);

    ddq GetBackground();

    void SetBackground(ddq value);

    nlf GetTextDecoration();

    void SetTextDecoration(nlf value);

    mx GetTextAlign();

    void SetTextAlign(mx value);

    zte GetListStyle();

    void SetListStyle(zte value);

    /// <summary>
    /// Baseline and line height have getters only.
    /// </summary>
    fkq GetBaseline();

    fkq GetMarginTop();

    void SetMarginTop(fkq value);

    fkq GetMarginRight();

    void SetMarginRight(fkq value);

    fkq GetMarginBottom();

    void SetMarginBottom(fkq value);

    fkq GetLineHeight();

    fkq GetMarginLeft();

    void SetMarginLeft(fkq value);

    fkq GetPaddingTop();

    void SetPaddingTop(fkq value);

    fkq GetPaddingRight();

    void SetPaddingRight(fkq value);

    fkq GetPaddingBottom();

    void SetPaddingBottom(fkq value);

    fkq GetPaddingLeft();

    void SetPaddingLeft(fkq value);

    /// <summary>
    /// The four border widths have getters only, while the matching border styles further down can
    /// each be set.
    /// </summary>
    fkq GetBorderTopWidth();

    fkq GetBorderRightWidth();

    fkq GetBorderBottomWidth();

    fkq GetRight();

    void SetRight(fkq value);

    fkq GetBottom();

    void SetBottom(fkq value);

    fkq GetMaxWidth();

    void SetMaxWidth(fkq value);

    fkq GetBorderLeftWidth();

    /// <summary>
    /// Quotes come as a pair of strings in a System.Tuple, whose items can't be changed after
    /// creation.
    /// </summary>
    System.Tuple<string, string> GetQuotes();

    fkq GetMaxHeight();

    void SetMaxHeight(fkq value);

    fkq GetTextIndent();

    void SetTextIndent(fkq value);

    fey GetClip();

    void SetClip(fey value);

    fkq GetLast();

    void SetLast(fkq value);

    suv GetFont();

    void SetFont(suv value);

    string GetId();

    void SetId(string value);

    fkq GetFirst();

    void SetFirst(fkq value);

    bool IsWrapped();

    void SetWrapped(bool value);

    OverflowMode GetOverflowX();

    void SetOverflowX(OverflowMode value);

    OverflowMode GetOverflowY();

    void SetOverflowY(OverflowMode value);

    fkq GetIndex();

    void SetIndex(fkq value);

    lar GetLayout();

    bool IsDirty();

    void SetDirty(bool value);

    IShapeNode GetContainingBlock();

    System.Type[] GetSupportedTypes();

    /// <summary>
    /// Shear has five overloads, each adding one argument to the previous: none, then x, y, append
    /// and recursive.
    /// </summary>
    void Shear();

    void Shear(float x);

    void Shear(float x, float y);

    void Shear(float x, float y, bool append);

    void Shear(float x, float y, bool append, bool recursive);

    aaho GetBorderTopStyle();

    void SetBorderTopStyle(aaho value);

    aaho GetBorderRightStyle();

    void SetBorderRightStyle(aaho value);

    aaho GetBorderBottomStyle();

    void SetBorderBottomStyle(aaho value);

    aaho GetBorderLeftStyle();

    void SetBorderLeftStyle(aaho value);

    vxp GetDisplay();

    void SetDisplay(vxp value);

    /// <summary>
    /// CreateRect takes four fkq edges in left, top, right, bottom order; CreateScaledRect takes
    /// one float scale.
    /// </summary>
    aadg CreateRect(fkq left, fkq top, fkq right, fkq bottom);

    aadg CreateScaledRect(float scale);

    /// <summary>
    /// The border, padding and content boxes have getters only.
    /// </summary>
    aadg GetBorderBox();

    aadg GetPaddingBox();

    aadg GetContentBox();

    IMatrixTransform GetTransform();

    void SetTransform(IMatrixTransform value);

    fkq GetBorderTopLeftRadius();

    void SetBorderTopLeftRadius(fkq value);

    fkq GetBorderTopRightRadius();

    void SetBorderTopRightRadius(fkq value);

    fkq GetBorderBottomRightRadius();

    void SetBorderBottomRightRadius(fkq value);

    fkq GetBorderBottomLeftRadius();

    void SetBorderBottomLeftRadius(fkq value);

    fkq GetLetterSpacing();

    void SetLetterSpacing(fkq value);

    fkq GetWordSpacing();

    void SetWordSpacing(fkq value);

    fkq GetVerticalAlign();

    void SetVerticalAlign(fkq value);

    bool IsPageBreak();

    void SetPageBreak(bool value);

    float GetRotation();

    void SetRotation(float value);

    fkq GetOutlineWidth();

    void SetOutlineWidth(fkq value);

    float GetScaleX();

    void SetScaleX(float value);

    float GetScaleY();

    void SetScaleY(float value);

    /// <summary>
    /// Counters map a string key to a list of ints, so one key can hold several values; for
    /// example, a key mapped to [1, 2] holds two.
    /// </summary>
    System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int>> GetCounters();

    void SetCounters(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int>> value);

    IShapeNode GetPreviousSibling();

    void SetPreviousSibling(IShapeNode value);

    IShapeNode GetNextSibling();

    void SetNextSibling(IShapeNode value);

    /// <summary>
    /// Bounds are nullable, so "no bounds" is separate from any rectangle, even an empty one.
    /// </summary>
    System.Nullable<System.Drawing.RectangleF> GetBounds();

    void SetBounds(System.Nullable<System.Drawing.RectangleF> value);

    /// <summary>
    /// The offset is an immutable Tuple&lt;float, float&gt;, so changing one coordinate means
    /// passing a new pair to SetOffset.
    /// </summary>
    System.Tuple<float, float> GetOffset();

    void SetOffset(System.Tuple<float, float> value);

    /// <summary>
    /// The first child has its own setter, apart from the children list.
    /// </summary>
    IShapeNode GetFirstChild();

    void SetFirstChild(IShapeNode value);
}
