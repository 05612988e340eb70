/*
 * State contract for an element, made up mostly of Get/Set pairs over values such as frame, clip,
 * brush, pen, font, opacity, margin, location, size, rotation, visibility and z-index. Alongside
 * the accessors sit lifecycle calls: Reset, Suspend with IsSuspended, Resume, Commit, Invalidate
 * and Clear. The interface fixes no call order, default values or validation, so those rules come
 * from each implementation. A caller that depends on one of them must check the implementation it
 * uses.
 */
using System.Drawing;
using System.Collections;
using System.Collections.Specialized;
using System.Collections.Generic;

internal interface IElementState
{
    void Reset();
    void Suspend();
    bool IsSuspended();
    void Commit();
    void Invalidate();
    void Resume();
    object GetData();
    /// <summary>
    /// Takes another IElementState, so one state can be linked to an owner of the same interface.
    /// </summary>
    void SetOwner(IElementState _);
    rkh GetFrame();
    void SetFrame(rkh _);
    rkh GetClip();
    void SetClip(rkh _);
    sts GetBrush();
    void SetBrush(sts _);
    onk GetPen();
    void SetPen(onk _);
    uep GetFont();
    void SetFont(uep _);
    yyi GetTextFormat();
    void SetTextFormat(yyi _);
    float GetOpacity();
    void SetOpacity(float _);
    qdf GetOffset();
    void SetOffset(qdf _);
    float GetScaleX();
    void SetScaleX(float _);
    hqj GetMargin();
    void SetMargin(hqj _);
    int GetZIndex();
    void SetZIndex(int _);
    PointF GetLocation();
    void SetLocation(PointF _);
    aamq GetSize();
    void SetSize(aamq _);
    bum GetFill();
    void SetFill(bum _);
    int GetRowCount();
    void SetRowCount(int _);
    bool GetVisible();
    void SetVisible(bool _);
    PointF GetOrigin();
    void SetOrigin(PointF _);
    IDictionary<int, aayp> GetTags();
    void SetTags(IDictionary<int, aayp> _);
    /// <summary>
    /// Indexed by an int, and unlike most members here it has no matching setter.
    /// </summary>
    absw GetSlot(int _int);
    bool GetEnabled();
    void SetEnabled(bool _);
    int GetDepth();
    void SetDepth(int _);
    ctb GetBorder();
    void SetBorder(ctb _);
    void Clear();
    onk GetOutline();
    void SetOutline(onk _);
    zlx GetShadow();
    void SetShadow(zlx _);
    float GetRotation();
    void SetRotation(float _);
    PointF GetPivot();
    void SetPivot(PointF _);
    PointF GetTranslation();
    void SetTranslation(PointF _);
    ach GetAnimation();
    void SetAnimation(ach _);
    float GetElevation();
    void SetElevation(float _);
    gup GetFilter();
    void SetFilter(gup _);
    ColorDepthMode GetLayout();
    void SetLayout(ColorDepthMode _);
    PointF GetCenter();
    bool IsReadOnly();
    /// <summary>
    /// Takes a BitVector32, which packs 32 boolean or small-integer fields into a single int.
    /// </summary>
    void ApplyFlags(BitVector32 _);
    void SetCenter(PointF _);
    rey GetAppearance();
    void SetAppearance(rey _);
    bbu GetHitTest();
    void SetHitTest(bbu _);
    tah GetHandle();
    void SetHandle(tah _);
    tah GetCaption();
    void SetCaption(tah _);
    tah GetTooltip();
    void SetTooltip(tah _);
}
