/// <summary>
/// Extends oxg with text drawing calls that each take an object context first and, apart from End,
/// an IColorSpaceInfo last. Begin and End pair around the drawing of glyphs, strings, plain,
/// decorated or styled runs, links, markers, text and annotations.
/// </summary>
internal interface ITextPainter2 : oxg
{
    void DrawGlyph(object p0, int p1, int p2, int p3, IColorSpaceInfo p4);
    void Begin(object p0, IColorSpaceInfo p1);
    void DrawString(object p0, string p1, int p2, int p3, IColorSpaceInfo p4);
    void DrawRun(object p0, string p1, int p2, IColorSpaceInfo p3);
    void DrawDecoratedRun(object p0, string p1, int p2, bool p3, bool p4, IColorSpaceInfo p5);
    void DrawStyledRun(object p0, string p1, string p2, int p3, bool p4, bool p5, IColorSpaceInfo p6);
    void DrawLink(object p0, string p1, string p2, IColorSpaceInfo p3);
    void DrawMarker(object p0, string p1, bool p2, IColorSpaceInfo p3);
    void DrawText(object p0, string p1, IColorSpaceInfo p2);
    void DrawAnnotation(object p0, string p1, string p2, IColorSpaceInfo p3);
    void End(object p0);
}
