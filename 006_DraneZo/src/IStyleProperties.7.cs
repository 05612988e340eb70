/*
 * Style and rendering properties: brush, background, font, transform and inverse transform, clip,
 * fill, stroke, opacity, geometry points, layer, effects and label-like values, nearly all as get
 * and set pairs. The lifecycle calls Reset, Invalidate, Refresh, Enable and Disable sit beside
 * Clone and CopyFrom.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Collections.Specialized;
using DraneZo.Text;

internal interface IStyleProperties
{
    void Reset();
    void Invalidate();
    bool IsEnabled();
    void Enable();
    void Disable();
    void Refresh();
    /// <summary>
    /// Clone returns object, so a caller has to cast the copy back to IStyleProperties before using
    /// it.
    /// </summary>
    object Clone();
    void CopyFrom(IStyleProperties p0);
    hic GetBrush();
    void SetBrush(hic p0);
    hic GetBackground();
    void SetBackground(hic p0);
    umb GetFont();
    void SetFont(umb p0);
    dxn GetTransform();
    void SetTransform(dxn p0);
    vyq GetClip();
    void SetClip(vyq p0);
    psm GetFill();
    void SetFill(psm p0);
    float GetOpacity();
    void SetOpacity(float p0);
    fpl GetStroke();
    void SetStroke(fpl p0);
    float GetStrokeWidth();
    void SetStrokeWidth(float p0);
    ooo GetBorder();
    void SetBorder(ooo p0);
    int GetWidth();
    void SetWidth(int p0);
    PointF GetOrigin();
    void SetOrigin(PointF p0);
    xqa GetMargin();
    void SetMargin(xqa p0);
    mxo GetPadding();
    void SetPadding(mxo p0);
    int GetIndex();
    void SetIndex(int p0);
    bool IsVisible();
    void SetVisible(bool p0);
    PointF GetOffset();
    void SetOffset(PointF p0);
    /// <summary>
    /// Attributes form an int-keyed dictionary of meh values, and SetAttributes replaces the whole
    /// dictionary.
    /// </summary>
    IDictionary<int, meh> GetAttributes();
    void SetAttributes(IDictionary<int, meh> p0);
    imv GetItem(int p0);
    /// <summary>
    /// Enabled state has two sets of members: IsEnabled, Enable and Disable above, and
    /// IsEnabledState with SetEnabled here.
    /// </summary>
    bool IsEnabledState();
    void SetEnabled(bool p0);
    int GetLayerIndex();
    void SetLayerIndex(int p0);
    olv GetLayer();
    void SetLayer(olv p0);
    void ClearLayer();
    /// <summary>
    /// The inverse transform has its own getter and setter, separate from GetTransform and
    /// SetTransform.
    /// </summary>
    dxn GetInverseTransform();
    void SetInverseTransform(dxn p0);
    mqc GetGradient();
    void SetGradient(mqc p0);
    float GetScale();
    void SetScale(float p0);
    PointF GetAnchor();
    void SetAnchor(PointF p0);
    PointF GetPivot();
    void SetPivot(PointF p0);
    drz GetBounds();
    void SetBounds(drz p0);
    float GetAngle();
    void SetAngle(float p0);
    dcm GetShadow();
    void SetShadow(dcm p0);
    svo GetFilter();
    void SetFilter(svo p0);
    PointF GetCenter();
    bool IsLocked();
    /// <summary>
    /// Flags arrive as a BitVector32, thirty-two bits packed into one int, and they have no
    /// matching getter.
    /// </summary>
    void SetFlags(BitVector32 p0);
    void SetCenter(PointF p0);
    qgx GetEffects();
    void SetEffects(qgx p0);
    gqs GetMask();
    void SetMask(gqs p0);
    ldr GetCursor();
    void SetCursor(ldr p0);
    ldr GetTooltip();
    void SetTooltip(ldr p0);
    ldr GetLabel();
    void SetLabel(ldr p0);
}
