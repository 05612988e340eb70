/*
 * Mutable graphics state contract. It holds stroke and fill colour, the font, the clip path and
 * mask, and line cap, join, width, dash and miter limit. It also holds blend mode, alpha and
 * opacity, text position, matrix, mode and rise, resource tables and the current point. Reset,
 * commit, rollback, clone and copy operations act on the whole state.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;

internal interface IGraphicsState3
{
    /// <summary>
    /// Reset, Clear, Invalidate, Commit and Rollback all take no arguments and return nothing;
    /// IsDirty is the only query among the lifecycle members.
    /// </summary>
    void Reset();
    void Clear();
    bool IsDirty();
    void Invalidate();
    void Commit();
    void Rollback();
    /// <summary>
    /// Clone returns a plain object that callers must cast, while CopyFrom takes another
    /// IGraphicsState3 as its source.
    /// </summary>
    object Clone();
    void CopyFrom(IGraphicsState3 other);
    ColorValue GetStrokeColor();
    void SetStrokeColor(ColorValue color);
    ColorValue GetFillColor();
    void SetFillColor(ColorValue color);
    FontResource GetFont();
    void SetFont(FontResource font);
    ClipRegion GetClipPath();
    void SetClipPath(ClipRegion clip);
    LineCapStyle GetLineCap();
    void SetLineCap(LineCapStyle cap);
    LineJoinStyle GetLineJoin();
    void SetLineJoin(LineJoinStyle join);
    float GetLineWidth();
    void SetLineWidth(float width);
    DashPattern GetDashPattern();
    void SetDashPattern(DashPattern pattern);
    float GetMiterLimit();
    void SetMiterLimit(float limit);
    BlendModeValue GetBlendMode();
    void SetBlendMode(BlendModeValue mode);
    /// <summary>
    /// Alpha is exposed as an int and opacity as a float, each through its own accessors.
    /// </summary>
    int GetAlpha();
    void SetAlpha(int alpha);
    PointF GetTextPosition();
    void SetTextPosition(PointF position);
    TextRenderMode GetTextRenderMode();
    void SetTextRenderMode(TextRenderMode mode);
    TextMatrix GetTextMatrix();
    void SetTextMatrix(TextMatrix matrix);
    /// <summary>
    /// Character spacing and text rise are ints, whereas line width, miter limit and horizontal
    /// scale are floats.
    /// </summary>
    int GetCharSpacing();
    void SetCharSpacing(int spacing);
    bool IsOverprint();
    void SetOverprint(bool overprint);
    PointF GetPathStart();
    void SetPathStart(PointF point);
    /// <summary>
    /// XObjects are keyed by int, and GetResource likewise takes an int index and returns a
    /// ResourceEntry.
    /// </summary>
    IDictionary<int, XObjectResource> GetXObjects();
    void SetXObjects(IDictionary<int, XObjectResource> xObjects);
    ResourceEntry GetResource(int index);
    bool IsKnockout();
    void SetKnockout(bool knockout);
    int GetTextRise();
    void SetTextRise(int rise);
    ShadingResource GetShading();
    void SetShading(ShadingResource shading);
    void ApplyState();
    ClipRegion GetClipMask();
    void SetClipMask(ClipRegion mask);
    PatternResource GetPattern();
    void SetPattern(PatternResource pattern);
    float GetScaleX();
    void SetScaleX(float scale);
    PointF GetTranslation();
    void SetTranslation(PointF translation);
    PointF GetSkew();
    void SetSkew(PointF skew);
    FilterResource GetFilter();
    void SetFilter(FilterResource filter);
    float GetOpacity();
    void SetOpacity(float opacity);
    SoftMaskResource GetSoftMask();
    void SetSoftMask(SoftMaskResource mask);
    GroupResource GetGroup();
    void SetGroup(GroupResource group);
    /// <summary>
    /// The current point has a getter, a setter and HasCurrentPoint but no clearing member;
    /// SetFlags takes a BitVector32 and has no matching getter.
    /// </summary>
    PointF GetCurrentPoint();
    bool HasCurrentPoint();
    void SetFlags(BitVector32 flags);
    void SetCurrentPoint(PointF point);
    TextObject GetTextObject();
    void SetTextObject(TextObject textObject);
    TransferFunction GetTransferFunction();
    void SetTransferFunction(TransferFunction function);
    /// <summary>
    /// Halftone, colour key and default colour all share the ColorSetting type.
    /// </summary>
    ColorSetting GetHalftone();
    void SetHalftone(ColorSetting halftone);
    ColorSetting GetColorKey();
    void SetColorKey(ColorSetting colorKey);
    ColorSetting GetDefaultColor();
    void SetDefaultColor(ColorSetting color);
}
