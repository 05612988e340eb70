/*
 * Receives drawing commands for paged output. These cover page setup and numbering, building and
 * closing paths, fills and strokes, clipping, text blocks with fonts and strings, and raw or
 * referenced images. Before drawing, font and color tables and per-page region maps can be
 * supplied.
 */
using System.Drawing;

internal interface IDrawingTarget2
{
    void SetPageNumber(int pageNumber);
    void Initialize();
    void MoveTo(float x, float y);
    void MoveTo(float x, float y, Brush2 brush);
    void ClosePath();
    void DrawRectangle(float x, float y, float width, float height);
    void DrawRectangle(Brush2 brush);
    void BeginPage();
    void ClipRegion(RectangleF region);
    void EndPage();
    void DrawText(ListKind kind, string text);
    void Reset();
    void FillPath(Brush2 brush);
    void Stroke();
    void SetLineWidth(float width, Brush2 brush);
    void Fill();
    void DrawImage(ImageSource image);
    void BeginText();
    void SetFont(FontRef font);
    void EndText();
    void DrawLine(float value, Brush2 brush, bool flag);
    void Close();
    void SetColor(int color, Brush2 brush);
    void ShowTextString(string text, Brush2 brush);
    /// <summary>
    /// Takes raw image bytes with a location and size; the three flags select mask, interpolation
    /// and inline placement.
    /// </summary>
    void DrawEmbeddedImage(PointF location, SizeF size, byte[] imageData, bool isMask, bool interpolate, bool isInline, Brush2 brush);
    void SetResources(FontCollection fonts, System.Collections.Generic.Dictionary<ColorValue, int> colors);
    void SetBrush(Brush2 brush);
    void Finish();
    void SetPageRegions(System.Collections.Generic.IDictionary<int, System.Collections.Generic.List<RectangleF>> regions);
    /// <summary>
    /// Like SetPageRegions, this is keyed by an integer, but each entry maps individual images to
    /// their rectangles.
    /// </summary>
    void SetImageRegions(System.Collections.Generic.IDictionary<int, System.Collections.Generic.IDictionary<ImageSource, RectangleF>> regions);
}
