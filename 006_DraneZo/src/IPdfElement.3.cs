/*
 * Layout element contract for a box tree styled with StyleDeclaration values. Each element has a
 * kind, state, parent, children, siblings and a containing block, and exposes box properties as
 * Animation values in declared, computed, used and available forms. Five Layout overloads and
 * several Measure methods drive sizing, while dirty and laid-out flags sit beside Clone and
 * Dispose from IDisposable.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal interface IPdfElement : IDisposable
{
    ElementTypes.ElementKind GetKind();
    void SetKind(ElementTypes.ElementKind kind);
    IPdfElement GetParent();
    void SetParent(IPdfElement parent);
    IEnumerable<IPdfElement> GetDescendants();
    /// <summary>
    /// Opacity is nullable, so null is distinct from any explicit value.
    /// </summary>
    float? GetOpacity();
    void SetOpacity(float? opacity);
    Animation GetWidth();
    void SetWidth(Animation value);
    /// <summary>
    /// Width has a settable declared value plus read-only computed and used values; the available
    /// width is read further down.
    /// </summary>
    Animation GetComputedWidth();
    Animation GetUsedWidth();
    Animation GetHeight();
    void SetHeight(Animation value);
    Animation GetMinWidth();
    void SetMinWidth(Animation value);
    Animation GetMaxWidth();
    void SetMaxWidth(Animation value);
    /// <summary>
    /// Height follows the same pattern as width: computed and used values are read-only.
    /// </summary>
    Animation GetComputedHeight();
    Animation GetUsedHeight();
    Animation GetMinHeight();
    void SetMinHeight(Animation value);
    ElementTypes.ElementState GetState();
    void SetState(ElementTypes.ElementState state);
    IList<IPdfElement> GetChildren();
    void SetChildren(IList<IPdfElement> children);
    Animation GetMaxHeight();
    void SetMaxHeight(Animation value);
    Animation GetAvailableWidth();
    Animation GetAvailableHeight();
    /// <summary>
    /// Two StyleDeclaration slots, the assigned style and a computed style, each with its own
    /// setter.
    /// </summary>
    StyleDeclaration GetStyle();
    void SetStyle(StyleDeclaration style);
    StyleDeclaration GetComputedStyle();
    void SetComputedStyle(StyleDeclaration style);
    Animation GetSpacing();
    void SetSpacing(Animation value);
    /// <summary>
    /// Column and row spans are plain ints, unlike the Animation-typed box properties.
    /// </summary>
    int GetColumnSpan();
    void SetColumnSpan(int value);
    int GetRowSpan();
    void SetRowSpan(int value);
    bool IsVisible();
    void SetVisible(bool value);
    /// <summary>
    /// Block, inline and table-related tests are read-only, while floating, page breaks,
    /// keep-together, laid-out and split each have a setter too.
    /// </summary>
    bool IsBlock();
    bool IsInline();
    bool IsFloating();
    void SetFloating(bool value);
    bool IsTable();
    bool IsTableRow();
    bool IsTableCell();
    bool IsPageBreakBefore();
    void SetPageBreakBefore(bool value);
    bool IsPageBreakAfter();
    void SetPageBreakAfter(bool value);
    bool IsListItem();
    bool IsImage();
    bool IsKeepTogether();
    void SetKeepTogether(bool value);
    bool IsReplaced();
    bool IsEmpty();
    bool IsLaidOut();
    void SetLaidOut(bool value);
    bool IsText();
    bool IsSplit();
    void SetSplit(bool value);
    /// <summary>
    /// Left, top and bottom offsets have setters; the right offset is read-only here.
    /// </summary>
    Animation GetLeft();
    void SetLeft(Animation value);
    Animation GetTop();
    void SetTop(Animation value);
    ListStyle GetListStyle();
    void SetListStyle(ListStyle value);
    FloatMode GetFloat();
    void SetFloat(FloatMode value);
    ClearMode GetClear();
    void SetClear(ClearMode value);
    PositionKind GetPosition();
    void SetPosition(PositionKind value);
    Animation GetRight();
    Animation GetBottom();
    void SetBottom(Animation value);
    /// <summary>
    /// Margins have setters for left, top and bottom but not for right.
    /// </summary>
    Animation GetMarginLeft();
    void SetMarginLeft(Animation value);
    Animation GetMarginTop();
    void SetMarginTop(Animation value);
    Animation GetMarginRight();
    Animation GetMarginBottom();
    void SetMarginBottom(Animation value);
    /// <summary>
    /// Padding has setters on all four sides.
    /// </summary>
    Animation GetPaddingLeft();
    void SetPaddingLeft(Animation value);
    Animation GetPaddingTop();
    void SetPaddingTop(Animation value);
    Animation GetPaddingRight();
    void SetPaddingRight(Animation value);
    Animation GetPaddingBottom();
    void SetPaddingBottom(Animation value);
    /// <summary>
    /// Border widths are read-only except the bottom width; whole sides are set through the
    /// BorderSide methods further down.
    /// </summary>
    Animation GetBorderLeftWidth();
    Animation GetBorderTopWidth();
    Animation GetBorderRightWidth();
    Animation GetBorderBottomWidth();
    void SetBorderBottomWidth(Animation value);
    Animation GetLineHeight();
    void SetLineHeight(Animation value);
    Animation GetFontSize();
    void SetFontSize(Animation value);
    Animation GetBaseline();
    /// <summary>
    /// Quotes come as a pair of strings.
    /// </summary>
    Tuple<string, string> GetQuotes();
    Animation GetTextIndent();
    void SetTextIndent(Animation value);
    Animation GetLetterSpacing();
    void SetLetterSpacing(Animation value);
    TextDecoration GetTextDecoration();
    void SetTextDecoration(TextDecoration value);
    Animation GetWordSpacing();
    void SetWordSpacing(Animation value);
    ElementContext GetContext();
    void SetContext(ElementContext context);
    string GetText();
    void SetText(string text);
    Animation GetVerticalAlign();
    void SetVerticalAlign(Animation value);
    bool IsAbsolute();
    void SetAbsolute(bool value);
    OverflowMode GetOverflowX();
    void SetOverflowX(OverflowMode value);
    OverflowMode GetOverflowY();
    void SetOverflowY(OverflowMode value);
    Animation GetZIndex();
    void SetZIndex(Animation value);
    ElementInfo GetElementInfo();
    bool IsDirty();
    void SetDirty(bool value);
    IPdfElement Clone();
    Type[] GetSupportedTypes();
    /// <summary>
    /// Five overloads, each adding one argument in turn: width, height, a force flag and a
    /// keepChildren flag.
    /// </summary>
    void Layout();
    void Layout(float width);
    void Layout(float width, float height);
    void Layout(float width, float height, bool force);
    void Layout(float width, float height, bool force, bool keepChildren);
    BorderSide GetBorderLeft();
    void SetBorderLeft(BorderSide value);
    BorderSide GetBorderTop();
    void SetBorderTop(BorderSide value);
    BorderSide GetBorderRight();
    void SetBorderRight(BorderSide value);
    BorderSide GetBorderBottom();
    void SetBorderBottom(BorderSide value);
    Watcher GetWatcher();
    void SetWatcher(Watcher watcher);
    /// <summary>
    /// Measure takes four edge values and MeasureAt a width; the content, minimum and maximum
    /// measurements take no arguments.
    /// </summary>
    Measurement Measure(Animation left, Animation top, Animation right, Animation bottom);
    Measurement MeasureAt(float width);
    Measurement MeasureContent();
    Measurement MeasureMinimum();
    Measurement MeasureMaximum();
    ITransformMatrix GetTransform();
    void SetTransform(ITransformMatrix transform);
    Animation GetBackgroundColor();
    void SetBackgroundColor(Animation value);
    Animation GetColor();
    void SetColor(Animation value);
    Animation GetBackgroundImage();
    void SetBackgroundImage(Animation value);
    Animation GetBackgroundPosition();
    void SetBackgroundPosition(Animation value);
    Animation GetBackgroundRepeat();
    void SetBackgroundRepeat(Animation value);
    bool IsFixed();
    void SetFixed(bool value);
    float GetX();
    void SetX(float value);
    Animation GetTextAlign();
    void SetTextAlign(Animation value);
    float GetY();
    void SetY(float value);
    float GetScale();
    void SetScale(float value);
    /// <summary>
    /// Counters map each name to a list of ints.
    /// </summary>
    Dictionary<string, List<int>> GetCounters();
    void SetCounters(Dictionary<string, List<int>> counters);
    /// <summary>
    /// Previous and next sibling links each have their own setter.
    /// </summary>
    IPdfElement GetPreviousSibling();
    void SetPreviousSibling(IPdfElement element);
    IPdfElement GetNextSibling();
    void SetNextSibling(IPdfElement element);
    /// <summary>
    /// The clip rectangle is a nullable RectangleF, so null is distinct from any rectangle,
    /// including an empty one.
    /// </summary>
    RectangleF? GetClipRect();
    void SetClipRect(RectangleF? rect);
    /// <summary>
    /// Offset is a pair of floats, held apart from the separate X, Y and scale values.
    /// </summary>
    Tuple<float, float> GetOffset();
    void SetOffset(Tuple<float, float> offset);
    IPdfElement GetContainingBlock();
    void SetContainingBlock(IPdfElement element);
}
