/*
 * Drawing target whose calls come in matched pairs: BeginPage/EndPage, BeginGroup/EndGroup,
 * BeginText/EndText, BeginElement/EndElement and PushState/PopState. Paths, text, images and
 * glyphs are drawn inside these pairs. It also sets clipping, brush, opacity, line width and fill
 * rule, takes highlight and element-bound maps, and has Flush and Finish calls.
 */
using System.Collections.Generic;
using System.Drawing;

internal interface IDrawingSurface2
{
    void BeginPage(int p0);
    void EndPage();
    void MoveTo(float p0, float p1);
    void MoveTo(float p0, float p1, ubg p2);
    void PushState();
    /// <summary>
    /// The four floats describe a clip region; the other overload takes a ubg instead.
    /// </summary>
    void SetClip(float p0, float p1, float p2, float p3);
    void SetClip(ubg p0);
    void PopState();
    void FillRectangle(RectangleF p0);
    void ResetClip();
    void BeginGroup(ukn p0, string p1);
    void EndGroup();
    void DrawPath(ubg p0);
    void BeginText();
    void SetLineWidth(float p0, ubg p1);
    void EndText();
    void BeginElement(yun p0);
    void EndElement();
    void SetBrush(nze p0);
    void ResetBrush();
    void SetOpacity(float p0, ubg p1, bool p2);
    void Flush();
    void SetFillRule(int p0, ubg p1);
    void DrawText(string p0, ubg p1);
    /// <summary>
    /// The three bool flags are positional and unnamed, so every caller must match their order
    /// exactly.
    /// </summary>
    void DrawImage(PointF p0, SizeF p1, byte[] p2, bool p3, bool p4, bool p5, ubg p6);
    void DrawGlyphs(tm p0, System.Collections.Generic.Dictionary<nfn, int> p1);
    void StrokePath(ubg p0);
    void Finish();
    /// <summary>
    /// Highlight rectangles are grouped into lists under int keys.
    /// </summary>
    void SetHighlights(System.Collections.Generic.IDictionary<int, System.Collections.Generic.List<RectangleF>> p0);
    /// <summary>
    /// Element bounds are nested: an int key maps to a per-yun dictionary of rectangles.
    /// </summary>
    void SetElementBounds(System.Collections.Generic.IDictionary<int, System.Collections.Generic.IDictionary<yun, RectangleF>> p0);
}
