/*
 * Contract for a mutable drawing state. It offers lifecycle calls (start, stop, pause, resume and
 * reset), a link to a parent state, and settings for paint, pen, font, clip, transform, opacity,
 * blending, line style, geometry and effects. Most settings come as Get/Set pairs. GetTag,
 * IsRunning, GetFormat, GetCenter and IsClipped have no setter, while SetFlags and SetAnchor have
 * no getter.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;

internal interface IDrawingState2
{
    void Start();
    void Stop();
    bool IsRunning();
    void Pause();
    void Resume();
    void Reset();
    object GetTag();
    /// <summary>
    /// The parent is another state of this same contract, so states can be chained together.
    /// </summary>
    void SetParent(IDrawingState2 parent);
    PaintInfo GetBrush();
    void SetBrush(PaintInfo brush);
    PaintInfo GetPen();
    void SetPen(PaintInfo pen);
    AttributeCode GetFont();
    void SetFont(AttributeCode font);
    ClipRegion GetClip();
    void SetClip(ClipRegion clip);
    TransformInfo GetTransform();
    void SetTransform(TransformInfo transform);
    OpacityMode GetOpacityMode();
    void SetOpacityMode(OpacityMode mode);
    float GetOpacity();
    void SetOpacity(float opacity);
    BlendMode GetBlend();
    void SetBlend(BlendMode blend);
    float GetThickness();
    void SetThickness(float thickness);
    DashStyle GetDash();
    void SetDash(DashStyle dash);
    /// <summary>
    /// The line cap is passed as a raw int here, not as an enum.
    /// </summary>
    int GetLineCap();
    void SetLineCap(int lineCap);
    PointF GetLocation();
    void SetLocation(PointF location);
    HatchInfo GetHatch();
    void SetHatch(HatchInfo hatch);
    CompositingInfo GetCompositing();
    void SetCompositing(CompositingInfo compositing);
    int GetQuality();
    void SetQuality(int quality);
    bool GetAntiAlias();
    void SetAntiAlias(bool antiAlias);
    PointF GetOffset();
    void SetOffset(PointF offset);
    /// <summary>
    /// Tab stops are keyed by int. The setter takes a whole dictionary, not individual stops.
    /// </summary>
    IDictionary<int, TabStop> GetTabStops();
    void SetTabStops(IDictionary<int, TabStop> tabStops);
    /// <summary>
    /// This is the only indexed getter in the contract, and it has no matching setter.
    /// </summary>
    FormatInfo GetFormat(int index);
    bool GetVisible();
    void SetVisible(bool visible);
    int GetZoom();
    void SetZoom(int zoom);
    BackgroundInfo GetBackground();
    void SetBackground(BackgroundInfo background);
    void Flush();
    ClipRegion GetClipPath();
    void SetClipPath(ClipRegion clipPath);
    Entry GetCrop();
    void SetCrop(Entry crop);
    float GetScale();
    void SetScale(float scale);
    PointF GetPosition();
    void SetPosition(PointF position);
    PointF GetSize();
    void SetSize(PointF size);
    MarginInfo GetMargin();
    void SetMargin(MarginInfo margin);
    float GetSpacing();
    void SetSpacing(float spacing);
    PaintStyle GetPaint();
    void SetPaint(PaintStyle paint);
    ColorSpaceType GetStroke();
    void SetStroke(ColorSpaceType stroke);
    PointF GetCenter();
    bool IsClipped();
    /// <summary>
    /// The flags are packed as bits in a single 32-bit BitVector32 value.
    /// </summary>
    void SetFlags(BitVector32 flags);
    void SetAnchor(PointF anchor);
    MatrixInfo GetMatrix();
    void SetMatrix(MatrixInfo matrix);
    ShadowInfo GetShadow();
    void SetShadow(ShadowInfo shadow);
    EffectInfo GetLighting();
    void SetLighting(EffectInfo lighting);
    EffectInfo GetOutline();
    void SetOutline(EffectInfo outline);
    EffectInfo GetGlow();
    void SetGlow(EffectInfo glow);
}
