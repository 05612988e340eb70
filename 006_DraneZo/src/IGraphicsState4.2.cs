/// <summary>
/// Declares the graphics-state surface a content renderer works against. It covers save and
/// restore, text and path blocks, stroke, fill and clip, brushes, pens and encodings, transforms
/// and a level stack. It also covers clip path, line style, dash and color space, text matrix and
/// font metrics, raw bytes, and a Reset. Several members come as matching pairs, such as Save and
/// Restore, BeginText and EndText, BeginGroup and EndGroup, and PushLevel and PopLevel.
/// </summary>
internal interface IGraphicsState4 {
    TextState2 GetTextState();

    bool HasOperator(IPdfValue value);

    /// <summary>
    /// The relative flag travels with the scale, and SetScaleY takes the same pair of arguments.
    /// </summary>
    void SetScaleX(float scale, bool relative);

    void SetScaleY(float scale, bool relative);

    void Save();

    void Restore();

    void BeginText();

    void EndText();

    void BeginPath();

    void ClosePath();

    void Stroke();

    void Fill();

    void Clip();

    void NextLine();

    void ResetMatrix();

    void SetWordSpacing(int spacing);

    void SetCharSpacing(int spacing);

    void SetBold(bool bold);

    IGraphicsState2 GetParentState();

    /// <summary>
    /// Brush access here is chosen by a bool stroking flag, unlike GetPen and GetStrokeBrush below,
    /// which take no flag.
    /// </summary>
    BrushHandle2 GetBrush(bool stroking);

    void SetBrush(BrushHandle2 brush, bool stroking);

    /// <summary>
    /// Encodings are likewise chosen by a bool, named forText.
    /// </summary>
    System.Text.Encoding GetEncoding(bool forText);

    void SetEncoding(System.Text.Encoding encoding, bool forText);

    BrushHandle2 GetPen();

    void SetPen(BrushHandle2 pen);

    BrushHandle2 GetStrokeBrush();

    void SetStrokeBrush(BrushHandle2 brush);

    bool IsStrokeEnabled();

    TransformMatrix GetTransform();

    void SetTransform(TransformMatrix transform);

    void PushLevel(int level);

    void PopLevel(int level);

    void BeginGroup();

    void EndGroup();

    /// <summary>
    /// Two separate TransformMatrix collections are exposed, a dictionary keyed by int and a stack.
    /// </summary>
    System.Collections.Generic.IDictionary<int, TransformMatrix> GetStates();

    System.Collections.Generic.Stack<TransformMatrix> GetStack();

    void SetStackDepth(int depth);

    int GetStackDepth();

    void SetLayer(int layer);

    bool IsVisible();

    void SetVisible(bool visible);

    IFloatProperties GetClipPath();

    void SetClipPath(IFloatProperties clipPath);

    void ApplyMatrix(AffineMatrix matrix);

    int GetLineCap();

    void SetLineCap(int lineCap);

    LineJoinStyle GetLineJoin();

    void SetLineJoin(LineJoinStyle lineJoin);

    IPathBuilder7 GetDashPattern();

    void SetDashPattern(IPathBuilder7 dashPattern);

    IImageSettings GetColorSpace();

    void SetColorSpace(IImageSettings colorSpace);

    void SetRenderMode(int mode);

    /// <summary>
    /// The count is passed apart from the array, so it need not equal data.Length.
    /// </summary>
    void WriteBytes(byte[] data, int count, bool flush);

    void SetAntialias(bool antialias);

    IGraphicsContext2 GetRenderTarget();

    void SetRise(int rise);

    void SetSmoothing(bool smoothing);

    void SetMatrix(MatrixValue matrix);

    TextMatrix GetTextMatrix();

    void SetTextMatrix(TextMatrix matrix);

    FontMetrics GetFontMetrics();

    IGraphicsState6 GetImage();

    byte[] GetBytes();

    void SetBytes(byte[] data);

    void SetWidth(int width);

    void SetFill(bool fill);

    bool IsFilled();

    ShadingData GetShading();

    void SetStroke(bool stroke);

    void SetDash(bool dash);

    void SetLayerDepth(int depth);

    void Reset();
}
