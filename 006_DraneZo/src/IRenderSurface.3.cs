/*
 * Declares a broad drawing-surface contract with several parts. It covers document metadata
 * (title, label and author) and factory methods that build fwx elements. It includes element
 * bookkeeping (add, insert, group, merge, find and remove), name-keyed styles and fonts, geometry
 * and layout, and many boolean flags with getters and setters. Several setters, such as
 * SetFontName, SetFontSize, SetOpacity and SetLayer, take an extra trailing bool. Batching is
 * split across BeginUpdate and EndUpdate, BeginGroup and EndGroup, and Commit and SetCommitted.
 */
using System.Security;

interface IRenderSurface
{
    string GetTitle();
    void SetTitle(string p0);
    string GetLabel();
    void SetLabel(string p0);
    string GetAuthor();
    void SetAuthor(string p0);
    void ApplyStyle(zzu p0);
    /// <summary>
    /// Every Create member returns an fwx, the type that AddElement, AddElements, InsertElement,
    /// GroupElements, MergeElements and RemoveElement work with. Styling comes in as a tkg where
    /// one is taken.
    /// </summary>
    fwx CreateBox(float p0, float p1, float p2, float p3, float p4, float p5, tkg p6);
    fwx CreateLine(float p0, tkg p1, bool p2);
    fwx CreateCurve(float p0, float p1, tkg p2, bool p3);
    fwx CreateTextRun(float p0, float p1, string p2, tkg p3);
    /// <summary>
    /// RegisterFont, GetStyle, GetPen and SetPen all use tkg. GetStyles exposes the whole
    /// name-to-tkg dictionary that GetStyle reads by key.
    /// </summary>
    void RegisterFont(string p0, tkg p1);
    fwx CreateImage(string p0, float p1, float p2, ISerializerFactory p3);
    fwx CreateImage(string p0, ISerializerFactory p1);
    fwx CreateCircle(float p0, float p1, float p2);
    fwx CreateEllipse(float p0, float p1, float p2, float p3);
    void SetLayoutOptions(ize.izf p0);
    void SetSource(hbs p0);
    void AddElements(System.Collections.Generic.List<fwx> p0);
    fwx InsertElement(yvk p0, fwx p1);
    fwx GroupElements(System.Collections.Generic.IList<fwx> p0);
    fwx MergeElements(System.Collections.Generic.IList<fwx> p0);
    fwx FindElement(string p0);
    void RemoveElement(fwx p0);
    tkg GetStyle(string p0);
    System.Collections.Generic.IDictionary<string, tkg> GetStyles();
    ize GetLayout();
    ize.izf GetLayoutOptions();
    /// <summary>
    /// qmo is shared by the offset, margin, padding and bounds members and by Contains and
    /// FindElementsAt, so a change to qmo reaches all of them.
    /// </summary>
    qmo GetOffset();
    int GetCount();
    void SetCount(int p0);
    System.Collections.Generic.List<fwx> GetElements();
    nok GetCursor();
    int GetIndex();
    ixd GetBrush();
    float GetOpacity();
    System.Drawing.FontStyle GetFontStyle();
    void Reset();
    bool IsVisible();
    void SetVisible(bool p0);
    bool IsEnabled();
    void SetEnabled(bool p0);
    bool IsLocked();
    void SetLocked(bool p0);
    bool IsSelected();
    void SetSelected(bool p0);
    bool IsHidden();
    void SetHidden(bool p0);
    bool IsBold();
    void SetBold(bool p0);
    bool IsItalic();
    bool IsUnderlined();
    void SetUnderlined(bool p0);
    void Flush();
    void SetAntialias(bool p0);
    /// <summary>
    /// BeginGroup and EndGroup take no arguments, so any grouping state between the two calls must
    /// live in the implementer.
    /// </summary>
    void BeginGroup();
    void EndGroup();
    void SetPosition(float p0, float p1, bool p2);
    zzu GetBorder();
    ize GetSize();
    void ClearCache();
    void Refresh();
    zzu GetBackground();
    void SetBackground(zzu p0);
    void SetClipped(bool p0);
    tkg GetPen();
    void SetPen(tkg p0);
    void SetLayer(int p0, bool p1);
    /// <summary>
    /// BeginUpdate and EndUpdate bracket a batch, and IsUpdating lets callers query the state
    /// between them.
    /// </summary>
    void BeginUpdate();
    void EndUpdate();
    bool IsUpdating();
    void AddListener(cvo p0);
    void RemoveListener(cvo p0);
    System.Collections.Generic.IList<fwx> GetChildren();
    void Invalidate();
    float GetWidth();
    void SetWidth(float p0);
    float GetHeight();
    float GetScale();
    void SetScale(float p0);
    float GetRotation();
    void SetRotation(float p0);
    float GetNumber(string p0);
    void SetNumber(string p0, float p1);
    bool IsOpaque();
    void SetOpaque(bool p0);
    qmo GetMargin();
    void SetMargin(qmo p0);
    qmo GetPadding();
    void SetPadding(qmo p0);
    System.Drawing.SizeF GetSizeF();
    void SetSizeF(System.Drawing.SizeF p0);
    qmo GetBounds();
    bool IsReversed();
    void SetReversed(bool p0);
    System.Drawing.FontStyle GetStyleFlags();
    void SetStyleFlags(System.Drawing.FontStyle p0);
    void SetFontName(string p0, bool p1);
    void SetFontSize(float p0, bool p1);
    void SetSpacing(float p0);
    void SetFontStyle(System.Drawing.FontStyle p0, bool p1);
    void SetText(string p0);
    void Commit();
    void SetCommitted(bool p0);
    void AddElement(fwx p0);
    void Show();
    void Hide();
    void Close();
    agc GetRenderer();
    bool IsReadOnly();
    void SetReadOnly(bool p0);
    void SetOpacity(float p0, bool p1);
    void SetDepth(float p0);
    void Redraw();
    float GetLeft();
    float GetTop();
    float GetRight();
    void SetAlignment(qkp p0);
    hrt GetTransform();
    void SetTransform(hrt p0);
    bool IsClosed();
    bool Contains(qmo p0);
    bool IsEmpty();
    void SetEmpty(bool p0);
    jct GetStartCap();
    jct GetEndCap();
    bool IsSmooth();
    void SetSmooth(bool p0);
    bool IsFilled();
    void SetFilled(bool p0);
    void Clear();
    void ClearAll();
    /// <summary>
    /// FindElementsAt combines a string and a qmo, and may return several fwx matches in a list.
    /// </summary>
    System.Collections.Generic.List<fwx> FindElementsAt(string p0, qmo p1);
    gyu GetSelection();
    void SetSelection(gyu p0);
}
