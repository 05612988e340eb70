/// <summary>
/// Rendering hub exposing a byte buffer pool, text layout, line and shape builders, glyph and image
/// caches, and clip, paint and canvas state. It holds a current position whose setter takes a
/// relative flag, and has a Flush.
/// </summary>
internal interface IRenderContext {
    ObjectPool<IByteBuffer2> GetBufferPool();
    TextLayout GetTextLayout();
    LineBuilder GetLineBuilder();
    ShapeBuilder GetShapeBuilder();
    GlyphCache GetGlyphCache();
    ClipState GetClipState();
    PaintState GetPaintState();
    ImageCache GetImageCache();
    CanvasState GetCanvasState();
    System.Drawing.PointF GetPosition();
    void SetPosition(float x, float y, bool relative);
    void Flush();
}
