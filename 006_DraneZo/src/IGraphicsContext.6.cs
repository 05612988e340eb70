/// <summary>
/// Path-based drawing surface. Path-building calls such as BeginPath, MoveTo, AddRectangle and
/// ClosePath sit beside painting calls (Fill, Stroke, FillPath, DrawPath) and clipping calls (Clip,
/// ClipPath, SetClipRect). Line width and join, fill style, transform and font each have their own
/// setters, with SaveState and RestoreState as a pair and reset calls for transform and font. Text
/// goes through DrawText and DrawString, and images go through DrawImage as raw bytes with
/// interpolation and mask switches. SetRegions and SetFontRegions take rectangle sets keyed by
/// integer.
/// </summary>
internal interface IGraphicsContext
{
    void SetLineWidth(int lineWidth);

    int GetLineWidth();

    void SetLineJoin(int join);

    void SaveState();

    void MoveTo(float x, float y);

    void MoveTo(float x, float y, DrawOptions options);

    void RestoreState();

    void AddRectangle(float x, float y, float width, float height);

    void AddRectangle(DrawOptions options);

    void BeginPath();

    void FillRectangle(System.Drawing.RectangleF rectangle);

    void ClosePath();

    void DrawText(TextRun run, string text);

    void Fill();

    void SetFillStyle(DrawOptions options);

    void Stroke();

    void ConcatTransform(float value, DrawOptions options);

    void ResetTransform();

    void SetFont(FontKey font);

    void ResetFont();

    void ClipPath(ClipRegion region);

    void Clear();

    void DrawLine(float width, DrawOptions options, bool closed);

    void Flush();

    void SetClipRect(int command, DrawOptions options);

    void DrawString(string text, DrawOptions options);

    void DrawImage(System.Drawing.PointF location, System.Drawing.SizeF size, byte[] data, bool interpolate, bool isMask, bool preserveTwoByteCharacters, DrawOptions options);

    void FillPath(TransformMatrix matrix, System.Collections.Generic.Dictionary<StateValue, int> colors);

    void DrawPath(DrawOptions options);

    void Clip();

    void SetRegions(System.Collections.Generic.IDictionary<int, System.Collections.Generic.List<System.Drawing.RectangleF>> regions);

    void SetFontRegions(System.Collections.Generic.IDictionary<int, System.Collections.Generic.IDictionary<FontKey, System.Drawing.RectangleF>> regions);
}
