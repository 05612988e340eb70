/// <summary>
/// Drawing target for text at a point with font, size and spacing, for paths and images, exposing
/// its current transform and clip region.
/// </summary>
internal interface IDrawingContext2 {
    TransformMatrix GetTransform();
    void DrawText(FontInfo font, double x, double y, string text, double size, double spacing);
    void DrawPath(IPointWriter path);
    void DrawImage(IGeometrySettings settings);
    ClipRegion GetClipRegion();
}
