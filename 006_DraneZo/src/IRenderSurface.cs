/// <summary>
/// Declares the drawing target that a renderer writes to. Paired members bracket work: Begin and
/// End, Save and Restore, BeginText and EndText, PushState and PopState, and PushIndex and
/// PopIndex. A path is started with BeginPath and ClosePath and then finished with Stroke, Fill or
/// Clip. Getter and setter pairs hold the current graphics state: fill, stroke, pen, encoding,
/// matrix, alpha, blend, shadow, filter, paint mode, bold, layer, lock and z-order. Style frames
/// are exposed both as an int-keyed map and as a stack, and each is returned directly.
/// </summary>
internal interface IRenderSurface
{
    RenderContext GetRenderContext();
    bool Contains(IDataBlock block);
    void SetScale(float scale, bool relative);
    void SetOffset(float offset, bool relative);
    void Begin();
    void End();
    void Save();
    void Restore();
    void BeginText();
    void EndText();
    void BeginPath();
    void ClosePath();
    void Stroke();
    void Fill();
    void Clip();
    void SetFontSize(int size);
    void SetLineWidth(int width);
    void SetDashed(bool dashed);
    SurfaceState GetState();
    TextStyle3 GetFill(bool flag);
    void SetFill(TextStyle3 style, bool flag);
    System.Text.Encoding GetEncoding(bool flag);
    void SetEncoding(System.Text.Encoding encoding, bool flag);
    TextStyle3 GetStroke();
    void SetStroke(TextStyle3 style);
    TextStyle3 GetPen();
    void SetPen(TextStyle3 style);
    bool IsClosed();
    StyleFrame GetCurrentStyle();
    void SetCurrentStyle(StyleFrame style);
    void PushIndex(int index);
    void PopIndex(int index);
    void PushState();
    void PopState();
    System.Collections.Generic.IDictionary<int, StyleFrame> GetStyleMap();
    System.Collections.Generic.Stack<StyleFrame> GetStyleStack();
    void SetDepth(int depth);
    int GetDepth();
    void SetIndent(int indent);
    bool IsBold();
    void SetBold(bool bold);
    IStyleSettings GetMatrix();
    void SetMatrix(IStyleSettings matrix);
    void SetClip(FrameBuilder clip);
    int GetAlpha();
    void SetAlpha(int alpha);
    BlendMode GetBlend();
    void SetBlend(BlendMode blend);
    IGraphicsPath2 GetShadow();
    void SetShadow(IGraphicsPath2 shadow);
    IBitmapState GetFilter();
    void SetFilter(IBitmapState filter);
    void SetWeight(int weight);
    void DrawBytes(byte[] data, int count, bool flag);
    void SetUnderline(bool underline);
    ITextLayoutEngine GetTransform();
    void SetRotation(int rotation);
    void SetMirrored(bool mirrored);
    void SetPaint(Pen2 pen);
    PaintMode GetPaint();
    void SetPaintMode(PaintMode mode);
    SurfaceCursor GetCursor();
    IGraphicsState3 GetHandle();
    byte[] GetPayload();
    void SetPayload(byte[] payload);
    void SetLayerIndex(int index);
    void SetHidden(bool hidden);
    bool IsLocked();
    SurfaceLayer GetLayer();
    void SetLocked(bool locked);
    void SetSelected(bool selected);
    void SetZOrder(int order);
    void Reset();
}
