/// <summary>
/// Disposable drawing surface that also visits paths and takes page-description style operations:
/// page bracketing, graphics state with a replaceable matrix stack, text objects and text
/// positioning, path construction, stroking, filling with even-odd variants, clipping, images and
/// bitmaps with optional masks, shading, layers and marked content. It declares matching pairs such
/// as SaveState and RestoreState, BeginText and EndText, PushLayer and PopLayer, and
/// BeginMarkedContent and EndMarkedContent. Paths are built from MoveTo, LineTo, CurveTo, Rectangle
/// and ClosePath, with float coordinates throughout.
/// </summary>
internal interface IDocumentCanvas : IPathVisitor, System.IDisposable
{
    bool GetAntialias();
    void SetAntialias(bool value);
    pax GetTransform();
    void SetTransform(pax value);
    IBitmapSource GetBitmap();
    bool IsEmpty();
    int GetHeight();
    int GetWidth();
    void BeginPage();
    void EndPage();
    void Flush();
    /// <summary>
    /// The matrix stack is exposed as a mutable Stack of IMatrix and can be replaced as a whole
    /// through SetMatrixStack.
    /// </summary>
    System.Collections.Generic.Stack<IMatrix> GetMatrixStack();
    void SetMatrixStack(System.Collections.Generic.Stack<IMatrix> value);
    ITextStateModel GetTextState();
    IDrawingState GetGraphicsState();
    ygc GetClip();
    zng GetEncoding();
    IEncodingProvider GetEncodingProvider();
    void SaveState();
    void RestoreState();
    void BeginText();
    void EndText();
    void ClosePath();
    void Stroke();
    void CloseAndStroke();
    void Fill();
    void FillEvenOdd();
    void FillAndStroke();
    void FillAndStrokeEvenOdd();
    /// <summary>
    /// Unlike the separate fill methods, this takes the even-odd choice as a bool argument instead
    /// of offering two methods.
    /// </summary>
    void CloseFillAndStroke(bool evenOdd);
    void EndPath();
    void Clip();
    void ClipEvenOdd();
    void NextLine();
    void SetTextMatrix(float a, float b, float c, float d, float e, float f);
    void BeginMarkedContent();
    void EndMarkedContent();
    void ShowText(IFlagProbe text);
    void DrawImage(IFlagProbe image);
    void DrawImageWithMask(IFlagProbe image, IByteValue mask);
    void Shade(IFlagProbe shading);
    void PushLayer();
    void PopLayer();
    void MoveTo(float x, float y);
    void CurveTo(float x1, float y1, float x2, float y2, float x3, float y3);
    void LineTo(float x, float y);
    void Rectangle(float _x, float _y, float _width, float _height);
    void SetFontDescriptor(IFontDescriptor font);
    void MoveTextPosition(float x, float y);
    void DrawBitmap(IBitmapSource bitmap);
    void DrawBitmapWithMask(IBitmapSource bitmap, IByteValue mask);
    void Run(IRunnable action);
    void ApplyExtGState(string name);
    void Reset();
}
