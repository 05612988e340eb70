/*
 * Covers path construction with moves, lines, curves, arcs, ellipses and rectangles, along with
 * closing, stroking, filling and ending paths. It also covers state save and restore, text output,
 * images, color, line style and clipping. Getter and setter pairs handle visibility, locking,
 * smoothing, opacity, layers, scale, skew and rotation.
 */
using System.Drawing;

internal interface IGraphicsContext
{
    /// <summary>
    /// Returns the same writer type that IBufferedWriter extends.
    /// </summary>
    IGraphicsStateWriter2 GetStateWriter();

    bool IsStrokeEnabled();

    IStrokeStyle GetTextState();

    RectangleF GetClipBounds();

    RectangleF GetBounds();

    void SetBounds(RectangleF bounds);

    float GetLineWidth();

    ILineCap GetLineCap();

    void SetLineCap(ILineCap lineCap);

    IPathState GetPathState();

    IJoinStyle GetJoinStyle();

    void SetJoinStyle(IJoinStyle joinStyle);

    IDashStyle GetDashStyle();

    void SetDashStyle(IDashStyle dashStyle);

    /// <summary>
    /// The fill rule is passed here as a char, not as the FillRule enum.
    /// </summary>
    char GetFillRule();

    void SetFillRule(char fillRule);

    PointF GetCurrentPoint();

    void SetCurrentPoint(PointF point);

    PointF GetStartPoint();

    void SetStartPoint(PointF point);

    void BeginPath();

    /// <summary>
    /// Dashes can be set in two ways: SetDashPattern also carries an enabled flag, while
    /// SetDashArray takes only the array.
    /// </summary>
    void SetDashPattern(bool enabled, float[] pattern);

    void SetDashArray(float[] dashArray);

    void SetFontName(string fontName);

    void MoveTo(float x, float y);

    /// <summary>
    /// The render mode is read and written as a DrawCommand, and both directions take a bool stroke
    /// argument.
    /// </summary>
    DrawCommand GetTextRenderMode(bool stroke);

    void SetTextRenderMode(DrawCommand command, bool stroke);

    void ClosePath();

    void StrokePath();

    void FillPath();

    void EndPath();

    void SaveState();

    void RestoreState();

    void ShowChar(char value);

    void EndText();

    void DrawImage(bool inline, IImageData2 image);

    void AddRectangle(float width, float height, bool fill, bool stroke);

    void AddCurveSegment(float x, float y, float tension, bool close);

    void LineTo(float x, float y);

    void AddArc(float x, float y, float width, float height, bool close);

    void AddEllipse(float x, float y, float width, float height, float angle, bool close);

    /// <summary>
    /// Color can be set from a component array, from a value array, or one component at a time by
    /// index, and each form takes a stroke flag.
    /// </summary>
    void SetColorSpace(float[] components, bool stroke);

    void SetColorValues(float[] values, bool stroke);

    void SetColorComponent(float value, int index, bool stroke);

    void SetRgbColor(int red, float green, float blue);

    void SetPixelData(int width, int height, int bitsPerComponent, byte[] data);

    void SetOffset(float x, float y);

    void SetRange(int start, int end);

    ISubState GetSubState();

    IClipState GetClipState();

    void SetClipState(IClipState clipState);

    void PushFilter(IFilterState filter);

    void PopFilter(IFilterState filter);

    int GetLayerCount();

    void SetLayerCount(int count);

    /// <summary>
    /// The raw matrix array here sits alongside the separate scale, skew and rotation float
    /// accessors below.
    /// </summary>
    void SetMatrixValues(float[] values);

    /// <summary>
    /// Each boolean state comes as an Is and Set pair, and opacity is an int level rather than a
    /// float.
    /// </summary>
    bool IsVisible();

    void SetVisible(bool visible);

    bool IsLocked();

    void SetLocked(bool locked);

    bool IsClipped();

    void SetClipped(bool clipped);

    bool IsSmoothed();

    void SetSmoothed(bool smoothed);

    bool IsHidden();

    void SetHidden(bool hidden);

    bool IsMarked();

    void SetMarked(bool marked);

    int GetOpacityLevel();

    void SetOpacityLevel(int level);

    bool IsEnabled();

    void SetEnabled(bool enabled);

    float GetScaleX();

    void SetScaleX(float scale);

    float GetScaleY();

    void SetScaleY(float scale);

    float GetSkew();

    void SetSkew(float skew);

    float GetRotation();

    void SetRotation(float rotation);
}
