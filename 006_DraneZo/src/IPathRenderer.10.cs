/// <summary>
/// Page-geometry renderer that visits paths, draws, fills or strokes shapes, and draws text and
/// image content.
/// </summary>
internal interface IPathRenderer : IPageGeometry
{
    void VisitPath(iin path);
    void DrawLine(hmp shape);
    void DrawRectangle(hmp shape);
    void DrawCurve(hmp shape);
    void FillShape(hmp shape);
    void StrokeShape(hmp shape);
    void DrawText(mbf content);
    void DrawImage(mbf content);
}
