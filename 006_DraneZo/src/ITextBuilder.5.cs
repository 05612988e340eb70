/*
 * Declares a wide builder surface: font and text properties, style flags, creation of lines,
 * curves, arcs, labels, images and shapes that each return aafx, child list management, path and
 * clip access, edges and margins, angles and transforms, brush and pen, and state calls such as
 * Open, Commit, Rollback, Save and Restore. Font face, fallback and metrics all share the hzz
 * type.
 */
using System.Collections.Generic;
using System.Drawing;

internal interface ITextBuilder
{
    string GetFontName();

    void SetFontName(string p0);

    string GetText();

    void SetText(string p0);

    string GetLabel();

    void SetLabel(string p0);

    void ApplyOperator(TextAlignment4 p0);

    /// <summary>
    /// Each Create member returns an aafx; most take an aafo, the same type that GetResource looks
    /// up by name.
    /// </summary>
    aafx CreateLine(float p0, float p1, float p2, float p3, float p4, float p5, aafo p6);

    aafx CreateCurve(float p0, aafo p1, bool p2);

    aafx CreateArc(float p0, float p1, aafo p2, bool p3);

    aafx CreateLabel(float p0, float p1, string p2, aafo p3);

    void DrawText(string p0, aafo p1);

    aafx CreateImage(string p0, float p1, float p2, ICommandFactory p3);

    aafx CreateImageFromSource(string p0, ICommandFactory p1);

    /// <summary>
    /// The two CreateShape overloads differ only by a fourth float.
    /// </summary>
    aafx CreateShape(float p0, float p1, float p2);

    aafx CreateShape(float p0, float p1, float p2, float p3);

    /// <summary>
    /// Takes the nested kbp.kbq type that GetClipPath returns, while GetPath and GetOutline return
    /// kbp itself.
    /// </summary>
    void SetClip(kbp.kbq p0);

    void ApplyStyle(kbn p0);

    void SetChildren(List<aafx> p0);

    aafx InsertAfter(wqn p0, aafx p1);

    /// <summary>
    /// Merge and Combine both reduce an IList&lt;aafx&gt; to one aafx.
    /// </summary>
    aafx Merge(IList<aafx> p0);

    aafx Combine(IList<aafx> p0);

    aafx FindByName(string p0);

    void Remove(aafx p0);

    aafo GetResource(string p0);

    /// <summary>
    /// Resources are keyed by string, matching the name passed to GetResource.
    /// </summary>
    IDictionary<string, aafo> GetResources();

    kbp GetPath();

    kbp.kbq GetClipPath();

    hzz GetFont();

    int GetIndex();

    void SetIndex(int p0);

    List<aafx> GetElements();

    bhe GetColor();

    int GetCount();

    aadf GetMargins();

    float GetWidth();

    /// <summary>
    /// Both GetFontStyle and GetStyle return FontStyle; only SetFontStyle and SetStyleFlag write
    /// it.
    /// </summary>
    FontStyle GetFontStyle();

    void Reset();

    bool IsEnabled();

    void SetEnabled(bool p0);

    bool IsItalic();

    void SetItalic(bool p0);

    bool IsUnderlined();

    void SetUnderlined(bool p0);

    bool IsStruckOut();

    void SetStruckOut(bool p0);

    bool IsKerned();

    void SetKerned(bool p0);

    bool IsHidden();

    void SetHidden(bool p0);

    /// <summary>
    /// IsLocked has no setter in this interface.
    /// </summary>
    bool IsLocked();

    bool IsVisible();

    void SetVisible(bool p0);

    void Clear();

    void SetClipping(bool p0);

    void BeginGroup();

    void EndGroup();

    void SetOffset(float p0, float p1, bool p2);

    /// <summary>
    /// GetOperator, GetLastOperator, AddOperator and ApplyOperator all work with TextAlignment4.
    /// </summary>
    TextAlignment4 GetOperator();

    kbp GetOutline();

    void Stroke();

    void Fill();

    TextAlignment4 GetLastOperator();

    void AddOperator(TextAlignment4 p0);

    void SetCompressed(bool p0);

    aafo GetColorSpace();

    void SetColorSpace(aafo p0);

    void SetWidthIndex(int p0, bool p1);

    void Flush();

    void Apply();

    bool IsEmpty();

    void AddDash(bnx p0);

    void RemoveDash(bnx p0);

    IList<aafx> GetItems();

    void Invalidate();

    float GetLeft();

    void SetLeft(float p0);

    /// <summary>
    /// Top is the only edge here without a setter.
    /// </summary>
    float GetTop();

    float GetRight();

    void SetRight(float p0);

    float GetBottom();

    void SetBottom(float p0);

    float GetFloatValue(string p0);

    void SetFloatValue(string p0, float p1);

    bool IsClosed();

    void SetClosed(bool p0);

    hzz GetFontFace();

    void SetFontFace(hzz p0);

    hzz GetFontFallback();

    void SetFontFallback(hzz p0);

    SizeF GetSizeValue();

    void SetSizeValue(SizeF p0);

    hzz GetFontMetrics();

    bool IsBoundingBox();

    void SetBoundingBox(bool p0);

    FontStyle GetStyle();

    void SetFontStyle(FontStyle p0);

    void SetNamedFlag(string p0, bool p1);

    void SetScaledFlag(float p0, bool p1);

    void SetScaleValue(float p0);

    void SetStyleFlag(FontStyle p0, bool p1);

    void SetTitle(string p0);

    void Close();

    void SetAutoFit(bool p0);

    void AddChild(aafx p0);

    void Open();

    void Commit();

    void Rollback();

    eob GetState();

    bool IsReady();

    void SetReady(bool p0);

    /// <summary>
    /// SetAngle pairs its float with a bool; SetRotation takes the float alone.
    /// </summary>
    void SetAngle(float p0, bool p1);

    void SetRotation(float p0);

    void Rotate();

    float GetAngle();

    float GetRotation();

    float GetSkew();

    /// <summary>
    /// SetTransform takes usw, while SetMatrix and GetMatrix use xzn.
    /// </summary>
    void SetTransform(usw p0);

    xzn GetMatrix();

    void SetMatrix(xzn p0);

    bool IsIdentity();

    bool HasFont(hzz p0);

    bool IsTransparent();

    void SetTransparent(bool p0);

    ckx GetBrush();

    ckx GetPen();

    bool IsStroked();

    void SetStroked(bool p0);

    bool IsFilled();

    void SetFilled(bool p0);

    void Restore();

    void Save();

    /// <summary>
    /// Unlike FindByName, this returns a list and also takes an hzz.
    /// </summary>
    List<aafx> FindElements(string p0, hzz p1);

    dum GetTextRun();

    void SetTextRun(dum p0);
}
