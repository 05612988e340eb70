/*
 * Central writer state covering streams, encoding, formatter, levels, stack, cursor, buffers, data
 * and flags. It provides begin and end calls for document, page and group, along with Save,
 * Restore, Push and Pop.
 */
using System.Collections.Generic;
using System.Text;

internal interface IWriterContext
{
    qmg GetStream();
    bool Contains(IBlob blob);
    void SetFloat(float value, bool apply);
    void SetScale(float value, bool apply);
    /// <summary>
    /// BeginDocument, BeginPage and BeginGroup each have an End counterpart, but nothing in the
    /// interface itself checks that they are nested correctly.
    /// </summary>
    void BeginDocument();
    void EndDocument();
    void BeginPage();
    void EndPage();
    void BeginGroup();
    void EndGroup();
    void Save();
    void Restore();
    void Flush();
    void Close();
    void Reset();
    void SetIndent(int indent);
    void SetDepth(int depth);
    void SetCompressed(bool compressed);
    IFontWriter GetFontWriter();
    IBitmapSource GetWriter(bool create);
    void SetWriter(IBitmapSource writer, bool owned);
    Encoding GetEncoding(bool useDefault);
    void SetEncoding(Encoding encoding, bool apply);
    IBitmapSource GetOutput();
    void SetOutput(IBitmapSource output);
    IBitmapSource GetInput();
    void SetInput(IBitmapSource input);
    bool IsOpen();
    pue GetFormatter();
    void SetFormatter(pue formatter);
    void SetLevel(int level);
    void SetMaxLevel(int level);
    /// <summary>
    /// GetStack returns a Stack of pue, the same type used by GetFormatter, SetFormatter and
    /// GetStates.
    /// </summary>
    void Push();
    void Pop();
    IDictionary<int, pue> GetStates();
    Stack<pue> GetStack();
    void SetStackSize(int size);
    int GetStackSize();
    void SetCapacity(int capacity);
    bool HasCapacity();
    void SetFlag(bool value);
    ILayoutOptions GetSettings();
    void SetSettings(ILayoutOptions settings);
    void Write(abux value);
    int GetPosition();
    void SetPosition(int position);
    txp GetCursor();
    void SetCursor(txp cursor);
    IGraphicsState3 GetBuffer();
    void SetBuffer(IGraphicsState3 buffer);
    IImageSettings GetReader();
    void SetReader(IImageSettings reader);
    void Skip(int count);
    /// <summary>
    /// WriteBytes takes the data, a count and a flush flag, and unlike IStreamWriter2 it has no
    /// offset parameter.
    /// </summary>
    void WriteBytes(byte[] data, int count, bool flush);
    void SetStrict(bool strict);
    IPaintState GetResult();
    void SetResult(int result);
    void SetEnabled(bool enabled);
    void SetHandler(ggt handler);
    cqo GetHandler();
    void SetHandlerAlt(cqo handler);
    idd GetContext();
    IRenderState GetScope();
    byte[] GetData();
    void SetData(byte[] data);
    void SetLength(int length);
    void SetDirty(bool dirty);
    bool IsDirty();
    thf GetLayout();
    void SetAutoFlush(bool autoFlush);
    void SetIgnoreErrors(bool ignore);
    void SetBufferSize(int size);
    /// <summary>
    /// The interface does not extend IDisposable, so declaring Dispose here does not allow a
    /// variable of this type in a using statement.
    /// </summary>
    void Dispose();
}
