/// <summary>
/// Drawing target for strings, glyph spans and raw image bytes placed in a rectangle. It also
/// offers clipping, style and spec setters, and a Save and Restore pair.
/// </summary>
internal interface IDrawingSurface2
{
    void DrawString(string p0, sih p1, System.Drawing.PointF p2, float p3);
    void DrawSpan(string p0, Glyph p1, Glyph p2);
    void DrawImage(byte[] p0, xmb p1, System.Drawing.RectangleF p2, ptq p3);
    void Clip(biu p0);
    void Save();
    void SetSpec(ElementSpec p0);
    void Restore();
    void SetStyle(sih p0);
}
