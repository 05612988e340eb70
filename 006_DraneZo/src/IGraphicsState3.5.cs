/// <summary>
/// Broad graphics-state contract. It covers path closing, filling, stroking and clipping, Save and
/// Restore, begin and end calls for text and pages, and push and pop for layers. Line width and
/// miter limit each take an apply flag, alongside fill rule, cap, join and dash settings. Brushes
/// are read or set either through a stroke selector or through dedicated fill and stroke accessors,
/// and encodings take an output flag. It also holds colors with a color table and stack, opacity,
/// alpha, layer, flags, transform, clip region, matrix, pen, shadow, blend, compositing, raw data,
/// a buffer with a length and copy flag, hinting, kerning, spacing and Reset.
/// </summary>
internal interface IGraphicsState3
{
    tat GetPath();
    bool ApplyTransform(IBinaryDocument document);
    void SetLineWidth(float width, bool apply);
    void SetMiterLimit(float limit, bool apply);
    void Save();
    void Restore();
    void BeginText();
    void EndText();
    void BeginPage();
    void EndPage();
    void ClosePath();
    void FillPath();
    void StrokePath();
    void ClipPath();
    void ResetClip();
    void SetFillRule(int rule);
    void SetCapStyle(int style);
    void SetDashed(bool dashed);
    IGraphicsState2 GetFont();
    qsn GetBrush(bool stroke);
    void SetBrush(qsn brush, bool stroke);
    System.Text.Encoding GetEncoding(bool output);
    void SetEncoding(System.Text.Encoding encoding, bool output);
    qsn GetFillBrush();
    void SetFillBrush(qsn brush);
    qsn GetStrokeBrush();
    void SetStrokeBrush(qsn brush);
    bool IsVisible();
    caw GetColor();
    void SetColor(caw color);
    void SetOpacity(int opacity);
    void SetAlpha(int alpha);
    void PushLayer();
    void PopLayer();
    System.Collections.Generic.IDictionary<int, caw> GetColorTable();
    System.Collections.Generic.Stack<caw> GetColorStack();
    void SetLayer(int layer);
    int GetLayer();
    void SetFlags(int flags);
    bool HasFlag();
    void SetFlag(bool value);
    IGeometryTransform GetTransform();
    void SetTransform(IGeometryTransform transform);
    void SetClipRegion(nkn region);
    int GetWidth();
    void SetWidth(int width);
    jlk GetStyle();
    void SetStyle(jlk style);
    ITextStyle2 GetMatrix();
    void SetMatrix(ITextStyle2 matrix);
    IGraphicsState4 GetPen();
    void SetPen(IGraphicsState4 pen);
    void SetMode(int mode);
    void SetBuffer(byte[] buffer, int length, bool copy);
    void SetSmooth(bool smooth);
    uyr GetDash();
    void SetJoinStyle(int style);
    void SetAntialias(bool antialias);
    void SetFillPattern(khg pattern);
    csg GetShadow();
    void SetShadow(csg shadow);
    ayf GetBlend();
    IRenderSettings GetCompositing();
    byte[] GetData();
    void SetData(byte[] data);
    void SetIndex(int index);
    void SetEnabled(bool enabled);
    bool IsEmpty();
    dvb GetDevice();
    void SetHinting(bool hinting);
    void SetKerning(bool kerning);
    void SetSpacing(int spacing);
    void Reset();
}
