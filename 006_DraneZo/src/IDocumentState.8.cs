/*
 * Declares a full graphics state, mostly as paired getters and setters for stroke style, fonts and
 * text, transform, clip, color, halftone and transparency. BeginState and EndState form one pair
 * and IsDirty and MarkClean another, while Clone, CopyFrom and ResetAll act on the whole state.
 * Several members share types: GetMatrix and GetSoftMask return ndm, brush and pen state both use
 * bcy, and color space, backdrop and mask all use gyo.
 */
using System.Collections;
using System.Collections.Generic;
using System.Resources;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using DraneZo.Text;

internal interface IDocumentState
{
    void BeginState();
    void EndState();
    bool IsDirty();
    void MarkClean();
    void Invalidate();
    void Refresh();
    /// <summary>
    /// Clone returns object, so callers must cast the result; CopyFrom instead fills this instance
    /// from another one.
    /// </summary>
    object Clone();
    void CopyFrom(IDocumentState other);
    bcy GetBrushState();
    void SetBrushState(bcy state);
    bcy GetPenState();
    void SetPenState(bcy state);
    rjn GetFontState();
    void SetFontState(rjn state);
    ndm GetMatrix();
    void SetMatrix(ndm matrix);
    jne GetClip();
    void SetClip(jne clip);
    riv GetTextState();
    void SetTextState(riv state);
    float GetLineWidth();
    void SetLineWidth(float width);
    iml GetLineCap();
    void SetLineCap(iml lineCap);
    float GetMiterLimit();
    void SetMiterLimit(float limit);
    qyy GetLineJoin();
    void SetLineJoin(qyy lineJoin);
    /// <summary>
    /// Dash phase and stroke alpha are ints, while line width, miter limit and opacity are floats.
    /// </summary>
    int GetDashPhase();
    void SetDashPhase(int phase);
    System.Drawing.PointF GetOrigin();
    void SetOrigin(System.Drawing.PointF origin);
    vta GetRenderMode();
    void SetRenderMode(vta mode);
    hil GetBlendMode();
    void SetBlendMode(hil mode);
    int GetStrokeAlpha();
    void SetStrokeAlpha(int alpha);
    bool IsKnockout();
    void SetKnockout(bool knockout);
    System.Drawing.PointF GetScaleFactor();
    void SetScaleFactor(System.Drawing.PointF scale);
    /// <summary>
    /// The font map is keyed by int, the same type GetGlyph takes as its code.
    /// </summary>
    System.Collections.Generic.IDictionary<int, fry> GetFontMap();
    void SetFontMap(System.Collections.Generic.IDictionary<int, fry> fontMap);
    mww GetGlyph(int code);
    bool IsSmoothed();
    void SetSmoothed(bool smoothed);
    int GetFlatness();
    void SetFlatness(int flatness);
    bil GetRenderIntent();
    void SetRenderIntent(bil intent);
    void ResetAll();
    ndm GetSoftMask();
    void SetSoftMask(ndm mask);
    ColorRef GetPattern();
    void SetPattern(ColorRef pattern);
    float GetMiterWidth();
    void SetMiterWidth(float width);
    System.Drawing.PointF GetPivot();
    void SetPivot(System.Drawing.PointF pivot);
    System.Drawing.PointF GetSkew();
    void SetSkew(System.Drawing.PointF skew);
    zcl GetShading();
    void SetShading(zcl shading);
    float GetOpacity();
    void SetOpacity(float opacity);
    yqv GetGroup();
    void SetGroup(yqv group);
    fki GetTransferFunction();
    void SetTransferFunction(fki function);
    System.Drawing.PointF GetTranslation();
    bool IsTranslated();
    /// <summary>
    /// SetFlags takes a BitVector32 and has no matching getter; translation has its own
    /// IsTranslated query.
    /// </summary>
    void SetFlags(System.Collections.Specialized.BitVector32 flags);
    void SetTranslation(System.Drawing.PointF translation);
    rri GetRendering();
    void SetRendering(rri rendering);
    gba GetHalftone();
    void SetHalftone(gba halftone);
    gyo GetColorSpace();
    void SetColorSpace(gyo colorSpace);
    gyo GetBackdrop();
    void SetBackdrop(gyo backdrop);
    gyo GetMask();
    void SetMask(gyo mask);
}
