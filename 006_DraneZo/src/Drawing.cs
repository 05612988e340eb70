/*
 * Declares drawing contracts: a path-and-paint surface with save and restore, layers, clipping,
 * text, glyph and bitmap output, and a brush painter. It also covers a shape source exposing many
 * geometric and paint properties, geometry and render state queries, a renderer factory, a
 * script-visible gradient, two enums and a plain box-metrics record. The surface uses RectangleF,
 * PointF and SizeF from System.Drawing for coordinates, and several of its setters take a
 * DrawStyle alongside the value to apply.
 */
using System.Collections.Generic;
using System.Drawing;

internal interface IDrawingSurface
{
    void SetLevel(int level);
    int GetLevel();
    void Resize(int size);
    void BeginPath();
    void MoveTo(float x, float y);
    void MoveToWithStyle(float x, float y, DrawStyle style);
    void ClosePath();
    void AddRectangle(float x, float y, float width, float height);
    void AddRectangleWithStyle(DrawStyle style);
    void Stroke();
    void SetClipRectangle(RectangleF rectangle);
    void Fill();
    void DrawText(ListKind kind, string text);
    /// <summary>
    /// Save and Restore, like BeginLayer and EndLayer, are declared as separate calls with no
    /// handle, so nothing in the signatures ties a Restore to the Save it undoes.
    /// </summary>
    void Save();
    void ApplyStyle(DrawStyle style);
    void Restore();
    void SetLineWidth(float width, DrawStyle style);
    void Flush();
    void DrawImage(ImageResource image);
    void Reset();
    void SetClipRegion(ClipRegion region);
    void BeginLayer();
    void SetOpacity(float opacity, DrawStyle style, bool forStroke);
    void EndLayer();
    void SetDashPattern(int pattern, DrawStyle style);
    void SetFontName(string fontName, DrawStyle style);
    void DrawBitmap(PointF location, SizeF size, byte[] data, bool flipX, bool flipY, bool interpolate, DrawStyle style);
    void WriteGlyphs(GlyphRun run, Dictionary<GlyphKey, int> glyphIndices);
    void FillWithStyle(DrawStyle style);
    void Commit();
    /// <summary>
    /// Both region maps are keyed by int. The nested form maps each key to a rectangle per
    /// ImageResource rather than to a plain list of rectangles.
    /// </summary>
    void SetRegions(IDictionary<int, List<RectangleF>> regions);
    void SetNestedRegions(IDictionary<int, IDictionary<ImageResource, RectangleF>> regions);
}

internal interface IBrushPainter
{
    void SetOpacity(double opacity);
    void SetSource(IScaleAdjuster source);
    BrushInfo GetBrush();
    void Reset();
    PenInfo GetPen();
}

internal interface IShapeSource : System.IDisposable
{
    ShapeTransform GetTransform();
    ShapeTransform GetInverseTransform();
    ITypedResource GetLeadSegment(TrailContext context);
    ITypedResource GetTrailSegment(TrailContext context);
    IMatrixTransform GetLayout();
    ShapePoint GetAnchor();
    ShapePoint GetHandle();
    ShapeColor GetColor();
    float GetAlpha();
    ShapeMatrix GetMatrix();
    ShapePoint GetOffset();
    float[] GetWeights();
    ShapePoint GetOrigin();
    ShapePoint GetNormal();
    ShapePoint GetTangent();
    ShapePoint GetCenter();
    ShapePoint GetPivot();
    ShapePoint GetTarget();
    ShapePoint GetDirection();
    ShapePoint GetBasis();
    ShapePoint GetCorner();
    ShapePoint GetEdge();
    ShapePoint GetFace();
    CssValue GetBounds();
    ShapePoint GetRay();
    float GetWidth();
    float GetHeight();
    float GetDepth();
    CssValue GetClipBounds();
    PaintInfo GetStroke();
    PaintInfo GetFill();
    PaintInfo GetShadow();
    CssValue GetPadding();
    DashInfo GetDash();
    CssValue GetMargin();
    CssValue GetInset();
    CssValue GetOutline();
    FrameInfo GetFrame();
}

internal interface IGeometryState
{
    bool IsAnimated();
    GeometryPoint GetPosition();
    PointTransformer GetTransformer();
    uint GetFlags();
    void SetFlags(uint flags);
    double GetWidth();
    void SetWidth(double width);
    double GetHeight();
    void SetHeight(double height);
    double GetOpacity();
    void SetOpacity(double opacity);
    double GetRotation();
    void SetRotation(double rotation);
    double GetSkew();
    double GetScale();
    double Distance(SequenceItem from, SequenceItem to);
    double Measure(SequenceItem item);
    GeometryPoint Project(SequenceItem item);
    double Smooth(double value);
    double Normalize(double value);
    double Clamp(double value);
    double Round(double value);
    double Scale(double value);
    double Lookup(string name, double defaultValue);
}

internal interface IRenderState
{
    bool IsVisible();
    bool IsSolid();
    float GetOpacity();
}

internal interface IRenderFactory
{
    Renderer CreateRenderer(RenderOptions options);
}

[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[ComType(ExposureLevel.Partial)]
internal interface IGradient
{
    [DomName("addColorStop")]
    void AddColorStop(double offset, string color);
}

internal enum PatternMode : int
{
    /// <summary>
    /// Pad is 0, so an unassigned PatternMode field defaults to Pad.
    /// </summary>
    Pad = 0,
    Repeat = 1,
    Reflect = 2,
}

internal enum BorderStyle2 : int
{
    /// <summary>
    /// Center is 0, so an unassigned BorderStyle2 field defaults to Center.
    /// </summary>
    Center = 0,
    Inset = 1,
    Outset = 2,
    Left = 3,
    Right = 4,
}

/// <summary>
/// Width and Height are stored alongside Left, Top, Right and Bottom rather than computed from
/// them, and nothing here keeps the two in step. A box with Left 10 and Right 30 can still hold any
/// Width, so code that moves edges must also update Width and Height.
/// </summary>
internal sealed class BoxMetrics2
{
    public int Left;
    public int Top;
    public int Right;
    public int Bottom;
    public int Width;
    public int Height;
}
