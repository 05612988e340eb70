/*
 * Declares a path and graphics-state builder. Paths are begun, moved, given rectangles, closed and
 * ended, then stroked, filled or clipped, with Save and Restore around transforms and other
 * settings. Many setters take a klt color argument alongside their own value.
 */
using System.Collections.Generic;
using System.Drawing;

internal interface IPathBuilder6
{
    void SetLineWidth(int width);

    void ClosePath();

    void MoveTo(float x, float y);

    void MoveToWithColor(float x, float y, klt color);

    void Stroke();

    void AddRectangle(float x, float y, float width, float height);

    void AddRectangleColored(klt color);

    void Fill();

    void SetClipRectangle(RectangleF bounds);

    void BeginPath();

    void SetListStyle(ListStyle style, string text);

    void EndPath();

    void SetColor(klt color);

    void Flush();

    void SetOpacity(float opacity, klt color);

    void Save();

    void Transform(vot matrix);

    void Restore();

    void SetFont(sjq font);

    void Clip();

    void SetDash(float width, klt color, bool dashed);

    void Reset();

    void SetAlpha(int alpha, klt color);

    void SetTag(string tag, klt color);

    /// <summary>
    /// Places image bytes at a location and size, with flip and stretch flags.
    /// </summary>
    void DrawImageBox(PointF location, SizeF size, byte[] data, bool flipX, bool flipY, bool stretch, klt color);

    /// <summary>
    /// Receives a writer and a map from SourceEntry to int.
    /// </summary>
    void WriteResources(nat writer, Dictionary<SourceEntry, int> entries);

    void SetStrokeStyle(klt color);

    void Finish();

    /// <summary>
    /// Keys lists of rectangles by an integer.
    /// </summary>
    void SetPageBoxes(IDictionary<int, List<RectangleF>> boxes);

    /// <summary>
    /// Nests a map from vot to rectangle under each integer key.
    /// </summary>
    void SetAnnotationBoxes(IDictionary<int, IDictionary<vot, RectangleF>> boxes);
}
