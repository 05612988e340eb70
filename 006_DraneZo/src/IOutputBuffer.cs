/// <summary>
/// Output and drawing buffer contract that joins several concerns: path building and painting,
/// graphics-state save and restore, text blocks, fonts, encoders and encodings. It also tracks
/// cursors and a seekable position and length, writes raw bytes, and holds flags for compression,
/// flushing, closing, trailing data and padding.
/// </summary>
internal interface IOutputBuffer
{
    hod GetState();
    bool Contains(IValueStore store);
    /// <summary>
    /// MoveTo and LineTo each take one float and a relative flag, not an x, y pair.
    /// </summary>
    void MoveTo(float value, bool relative);
    void LineTo(float value, bool relative);
    void ClosePath();
    void BeginPath();
    void EndPath();
    void Stroke();
    void Fill();
    void Clip();
    void Save();
    void Restore();
    void BeginText();
    void EndText();
    void Flush();
    void SetFontSize(int size);
    void SetLineWidth(int width);
    void SetAntialias(bool value);
    ITextStyleApplier GetFont();
    /// <summary>
    /// Unlike GetDecoder and GetWriter, these getters take a create flag, and their setters take a
    /// second bool.
    /// </summary>
    FontHandle2 GetEncoder(bool create);
    void SetEncoder(FontHandle2 encoder, bool value);
    System.Text.Encoding GetEncoding(bool create);
    void SetEncoding(System.Text.Encoding encoding, bool value);
    FontHandle2 GetDecoder();
    void SetDecoder(FontHandle2 decoder);
    FontHandle2 GetWriter();
    void SetWriter(FontHandle2 writer);
    bool IsOpen();
    UnitInfo GetCursor();
    void SetCursor(UnitInfo cursor);
    void Push(int value);
    void Pop(int value);
    void Rewind();
    void Clear();
    /// <summary>
    /// Cursors are exposed in two forms: an int-keyed dictionary of UnitInfo and a stack of
    /// UnitInfo.
    /// </summary>
    System.Collections.Generic.IDictionary<int, UnitInfo> GetCursors();
    System.Collections.Generic.Stack<UnitInfo> GetCursorStack();
    void SeekTo(int position);
    int GetPosition();
    void SetPosition(int position);
    bool IsReading();
    void SetReading(bool value);
    IFloatAdjustable GetBuffer();
    void SetBuffer(IFloatAdjustable buffer);
    void Write(uv value);
    int GetLength();
    void SetLength(int length);
    zrl GetMode();
    void SetMode(zrl mode);
    IDrawingSurface2 GetFilter();
    void SetFilter(IDrawingSurface2 filter);
    IRenderSettings GetTransform();
    void SetTransform(IRenderSettings transform);
    void SetIndent(int indent);
    /// <summary>
    /// The count is passed apart from the array, so it can differ from data.Length.
    /// </summary>
    void WriteBytes(byte[] data, int count, bool flag);
    void SetCompressed(bool value);
    IGraphicsContext3 GetHeader();
    void SetHeaderSize(int size);
    void SetStrict(bool value);
    void SetOptions(cgz options);
    rmf GetMatrix();
    void SetMatrix(rmf matrix);
    fny GetPaint();
    IRenderState GetRenderState();
    byte[] GetData();
    void SetData(byte[] data);
    void SetCapacity(int capacity);
    void SetFlushed(bool value);
    bool IsFlushed();
    uio GetEncodingState();
    void SetClosed(bool value);
    void SetTrailing(bool value);
    void SetPadding(int padding);
    /// <summary>
    /// The interface does not extend IDisposable, so a using statement cannot take a value typed as
    /// IOutputBuffer directly.
    /// </summary>
    void Dispose();
}
