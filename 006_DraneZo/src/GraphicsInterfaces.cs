/*
 * Declares six drawing contracts with no implementation: two state and context interfaces, a
 * surface, a fluent path builder, a renderer and a scene context. Geometry uses System.Drawing
 * structs such as RectangleF, PointF and SizeF, and rendering accepts a CancellationToken from
 * System.Threading. Nothing here enforces the order of Begin/End, BeginText/EndText,
 * BeginGroup/EndGroup or Save/Restore calls; any pairing rule belongs to the implementers.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Threading;

internal interface IGraphicsState3
{
    void SetWidth(int width);

    bool IsEnabled();

    void SetEnabled(bool enabled);

    void SetActive(bool active);

    int GetDepth();

    void SetDepth(int depth);

    Palette GetBrush();

    void SetBrush(Palette brush);

    int GetCount();

    void SetCount(int count);

    Pen2 GetPen();

    void SetPen(Pen2 pen);

    void SetData(byte[] data);

    void SetOffset(float x, float y);

    void Reset();

    void End();

    void Begin();

    IDictionary<int, Palette> GetBrushes();

    Palette GetBrushAt(int index);

    Palette FindBrush(Pen2 pen);

    StateSnapshot Clone(StateSnapshot snapshot);
}

internal interface IGraphicsContext3
{
    void SetMode(int mode);

    int GetMode();

    void SetLevel(int level);

    void Save();

    void MoveTo(float x, float y);

    void MoveTo(float x, float y, Paint paint);

    void ClosePath();

    void AddRect(float x, float y, float width, float height);

    void AddRect(Paint paint);

    void EndPath();

    void ClipRect(RectangleF rect);

    void BeginText();

    void DrawText(FontFace font, string text);

    void EndText();

    void SetFont(Paint paint);

    void Stroke();

    void SetLineWidth(float width, Paint paint);

    void Fill();

    void SetPattern(Pattern pattern);

    void Concat();

    void DrawImage(IMetadata image);

    void BeginGroup();

    void SetStrokeWidth(float width, Paint paint, bool scaled);

    void EndGroup();

    void SetDash(int dash, Paint paint);

    void ShowText(string text, Paint paint);

    /// <summary>
    /// Three bool parameters sit side by side, so swapping isMask, interpolate or inverted at a
    /// call site still compiles. Named arguments guard against that.
    /// </summary>
    void DrawInlineImage(PointF location, SizeF size, byte[] data, bool isMask, bool interpolate, bool inverted, Paint paint);

    void SetGlyphMap(CharacterMap map, Dictionary<GlyphKey, int> glyphs);

    void DrawPath(Paint paint);

    void ResetState();

    void SetRegions(IDictionary<int, List<RectangleF>> regions);

    /// <summary>
    /// SetRegions maps each int to a list of rectangles. This method instead maps each int to a
    /// dictionary holding one RectangleF per Pattern.
    /// </summary>
    void SetNestedRegions(IDictionary<int, IDictionary<Pattern, RectangleF>> regions);
}

internal interface IDrawingSurface
{
    void DrawTextAt(string text, TextStyle2 style, PointF location, float angle);

    void DrawSegment(string name, Point2 start, Point2 end);

    void DrawImageData(byte[] data, ImageData image, RectangleF bounds, ImageOptions2 options);

    void DrawStamp(Stamp2 stamp);

    void Save();

    void AddAnnotation(Annotation3 annotation);

    void Restore();

    void Flush();

    void SetTextStyle(TextStyle2 style);
}

/// <summary>
/// Every method returns IPathBuilder5, so calls chain, as in builder.Scale(2).Close(). The
/// interface does not say whether the result is the same instance.
/// </summary>
internal interface IPathBuilder5 : INodeFactory
{
    IPathBuilder5 Close();

    IPathBuilder5 Normalize();

    IPathBuilder5 CurveTo(double x1, double y1, double x2, double y2, double x3, double y3);

    IPathBuilder5 LineTo(double value);

    IPathBuilder5 Transform(Transform2 transform);

    IPathBuilder5 AddShape(Shape2 shape);

    IPathBuilder5 Scale(double factor);

    IPathBuilder5 SetDashPattern(double[] pattern, double phase);

    IPathBuilder5 Append(PathSegment segment);

    IPathBuilder5 SetMiterLimit(double limit);

    IPathBuilder5 AppendPathData(string data);
}

internal interface IRenderer4
{
    /// <summary>
    /// The CancellationToken is the only cancellation channel in the signature; whether and how
    /// often it is checked is up to the implementation.
    /// </summary>
    void Render(TaskContext context, ResourceRef[] resources, ICanvas canvas, CancellationToken cancellationToken);
}

internal interface ISceneContext
{
    Camera GetCamera();

    LayerList GetLayers();

    EvalSupport GetViewport();
}
