/*
 * Large mutable layout and output state: font and style access, spacing and width that may be
 * relative, Begin and End pairs for blocks, lines, runs and tables, encoders, encodings, readers,
 * writers, cursors and cell maps, page and line numbers, borders, padding, tabs, alignment and
 * margins, buffered byte output with flushing, and read-only, visible and enabled flags, ending
 * with Finish.
 */
using System.Collections.Generic;
using System.Text;

internal interface ILayoutState
{
    ErrorReporterBase GetFont();

    bool IsApplied(IStringValue value);

    /// <summary>
    /// There are two SetSpacing overloads: this float one takes a relative flag, and the int one
    /// further down does not.
    /// </summary>
    void SetSpacing(float spacing, bool relative);

    void SetWidth(float width, bool relative);

    void ResetSpacing();

    void ResetWidth();

    void BeginBlock();

    void EndBlock();

    void BeginLine();

    void EndLine();

    void BeginRun();

    void EndRun();

    void Flush();

    void Measure();

    void Justify();

    void SetIndent(int indent);

    void SetLevel(int level);

    void SetWrap(bool wrap);

    ody GetStyle();

    /// <summary>
    /// Getters take a create flag and setters take an owned flag, for encoders and encodings alike.
    /// </summary>
    btf GetEncoder(bool create);

    void SetEncoder(btf encoder, bool owned);

    Encoding GetEncoding(bool create);

    void SetEncoding(Encoding encoding, bool owned);

    btf GetReader();

    void SetReader(btf reader);

    btf GetWriter();

    void SetWriter(btf writer);

    bool IsClosed();

    npl GetCursor();

    void SetCursor(npl cursor);

    void SetColumn(int column);

    void SetRow(int row);

    /// <summary>
    /// BeginTable and EndTable are paired by name, in the same way as the block, line and run
    /// methods above.
    /// </summary>
    void BeginTable();

    void EndTable();

    System.Collections.Generic.IDictionary<int, npl> GetCells();

    System.Collections.Generic.Stack<npl> GetCellStack();

    void SetPageNumber(int pageNumber);

    int GetPageNumber();

    void SetLineNumber(int lineNumber);

    bool IsEmpty();

    void SetEmpty(bool empty);

    IStyleState GetBorder();

    void SetBorder(IStyleState border);

    void SetPadding(zdf padding);

    int GetSpacing();

    void SetSpacing(int spacing);

    zat GetTabs();

    void SetTabs(zat tabs);

    IPathPainter GetAlignment();

    void SetAlignment(IPathPainter alignment);

    IGraphicsState2 GetMargins();

    void SetMargins(IGraphicsState2 margins);

    void SetMaxLength(int maxLength);

    /// <summary>
    /// WriteBytes takes a count separate from the array's length, plus a flush flag for that write.
    /// </summary>
    void WriteBytes(byte[] data, int count, bool flush);

    void SetAutoFlush(bool autoFlush);

    IGraphicsState3 GetBuffer();

    void SetBufferSize(int size);

    void SetKeepOpen(bool keepOpen);

    void SetColor(tke color);

    jjv GetFormat();

    void SetFormat(jjv format);

    ktg GetState();

    IGraphicsState5 GetSettings();

    byte[] GetData();

    void SetData(byte[] data);

    void SetOffset(int offset);

    void SetReadOnly(bool readOnly);

    bool IsReadOnly();

    qzk GetOptions();

    void SetVisible(bool visible);

    void SetEnabled(bool enabled);

    void SetCapacity(int capacity);

    void Finish();
}
