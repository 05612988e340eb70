/*
 * Drawing-command contract for an output device. It covers building, filling, stroking and
 * clipping paths, and text output between BeginText and EndText. It also covers images and raw
 * raster data; line, dash, fill and stroke colour state; Save and Restore of state; and page
 * output. Many of its operations take a Color2 alongside their geometry.
 */
using System.Drawing;

internal interface IGraphicsContext3
{
    void SetLineWidth(int width);
    int GetLineWidth();
    void SetLineCap(int cap);
    void BeginPath();
    void MoveTo(float x, float y);
    void MoveTo(float x, float y, Color2 color);
    void ClosePath();
    void AddRectangle(float x, float y, float width, float height);
    void AddRectangle(Color2 color);
    void FillPath();
    void ClipToRect(RectangleF rect);
    void StrokePath();
    void DrawString(FontHandle4 font, string text);
    void Save();
    void SetFillColor(Color2 color);
    void Restore();
    void SetStrokeWidth(float width, Color2 color);
    void BeginText();
    void SetFont(FontRef font);
    void EndText();
    void DrawImage(Image2 image);
    void ShowPage();
    void SetDash(float offset, Color2 color, bool enabled);
    void ResetDash();
    void SetTextRise(int rise, Color2 color);
    void ShowText(string text, Color2 color);
    /// <summary>
    /// Takes raw raster bytes placed at a location with a size; the three booleans select the mask,
    /// invert and interpolate handling.
    /// </summary>
    void DrawRaster(PointF location, SizeF size, byte[] data, bool mask, bool invert, bool interpolate, Color2 color);
    void ApplyEffects(ResourceMap resources, global::System.Collections.Generic.Dictionary<Effect, int> effects);
    void SetStrokeColor(Color2 color);
    void Flush();
    /// <summary>
    /// Each integer key maps to a list of rectangles for clipping.
    /// </summary>
    void SetClipRegions(global::System.Collections.Generic.IDictionary<int, global::System.Collections.Generic.List<RectangleF>> regions);
    /// <summary>
    /// Each integer key maps to a nested map from font reference to rectangle.
    /// </summary>
    void SetNestedRegions(global::System.Collections.Generic.IDictionary<int, global::System.Collections.Generic.IDictionary<FontRef, RectangleF>> regions);
}
