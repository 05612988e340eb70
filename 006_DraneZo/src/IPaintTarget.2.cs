/// <summary>
/// Layout provider that takes a paint, fills, strokes, clips, masks or paints cyx paths, and draws
/// sro images and text.
/// </summary>
internal interface IPaintTarget : ILayoutProvider
{
    void SetPaint(abi paint);
    void FillPath(cyx path);
    void StrokePath(cyx path);
    void ClipPath(cyx path);
    void MaskPath(cyx path);
    void PaintPath(cyx path);
    void DrawImage(sro item);
    void DrawText(sro item);
}
