/// <summary>
/// Combines drawing state (painter, pen width, line cap and join, miter limit, opacity, scale, dash
/// style and pattern, fill mode, blending, compositing, origin, clip region, rotation, text state)
/// with raster data access through width, stride, depth and raw bytes. Line join, blend mode,
/// rendering intent, clip region, stride and depth have getters only. ReadData loads bytes from an
/// offset with an optional compressed flag, and the five-argument form also takes a count and an
/// xzx format and returns an int.
/// </summary>
internal interface IGraphicsState2 {
    IPathPainter GetPainter();
    int GetPenWidth();
    void SetPenWidth(int value);
    int GetLineCap();
    void SetLineCap(int value);
    int GetLineJoin();
    int GetMiterLimit();
    void SetMiterLimit(int value);
    float GetOpacity();
    void SetOpacity(float value);
    float GetScale();
    void SetScale(float value);
    int GetDashStyle();
    void SetDashStyle(int value);
    int GetFillMode();
    void SetFillMode(int value);
    int GetBlendMode();
    int GetCompositing();
    void SetCompositing(int value);
    int GetRenderingIntent();
    byte[] GetDashPattern();
    void SetDashPattern(byte[] pattern);
    System.Drawing.PointF GetOrigin();
    void SetOrigin(System.Drawing.PointF origin);
    uzd GetClipRegion();
    float GetRotation();
    void SetRotation(float angle);
    void ApplyTransform(jgw transform);
    gpo GetTextState();
    int GetStateAt(int index);
    void ReadData(byte[] data, int offset, bool compressed);
    int ReadData(byte[] data, int offset, int count, xzx format, bool compressed);
    int GetWidth();
    int GetStride();
    int GetDepth();
    void SetWidth(int value);
    void SetHeight(int value);
    byte[] GetData();
    byte[] GetDataCompressed(bool compress);
    byte[] GetDataCompressed(bool compress, bool includeHeader);
    int GetStateCount();
    void SetTag(object tag);
    int GetStateIndex(int index);
}
