/*
 * Page-level drawing target: pages are bracketed by BeginPage and EndPage with a page number, and
 * inside them callers save and restore state, clip, transform and draw rectangles, lines, paths,
 * glyphs, text and images, mostly styled by a usg state. Layers, groups and elements have
 * Begin/End pairs, links attach to a target string, and region maps for text and elements can be
 * set.
 */
using System.Collections.Generic;
using System.Drawing;

internal interface IPageRenderer {
    void BeginPage(int pageNumber);
    int GetPageNumber();
    void EndPage(int pageNumber);
    void SaveState();
    void MoveTo(float x, float y);
    void MoveTo(float x, float y, usg state);
    void RestoreState();
    void SetClip(float x, float y, float width, float height);
    void SetClip(usg state);
    void ResetClip();
    void DrawRectangle(RectangleF rectangle);
    void BeginLayer();
    void AddLink(sxu link, string target);
    void EndLayer();
    void FillPath(usg state);
    void BeginGroup();
    void StrokePath(float width, usg state);
    void EndGroup();
    void BeginElement(abem element);
    void EndElement();
    void SetTransform(qti transform);
    void ResetTransform();
    void DrawLine(float width, usg state, bool closed);
    void Flush();
    void DrawGlyph(int code, usg state);
    void DrawText(string text, usg state);
    void DrawImage(PointF location, SizeF size, byte[] data, bool isMask, bool interpolate, bool inverted, usg state);
    void DrawPaths(ehx context, Dictionary<GraphicsPath2, int> paths);
    void ClipPath(usg state);
    void Finish();
    void SetTextRegions(IDictionary<int, List<RectangleF>> regions);
    void SetElementRegions(IDictionary<int, IDictionary<abem, RectangleF>> regions);
}
