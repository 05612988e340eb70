/*
 * Declares the content-stream side of the program: a token parser, abstract stream sources and
 * decoding filters, writers, loaders, a seekable reader, plain header and table records, and the
 * list of export formats. The interfaces and abstract classes carry only signatures, so data flow
 * among them is set by implementers. The two sealed classes are mutable bags of public fields,
 * which start at zero or null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

internal interface IContentParser
{
    ContentToken ReadToken();
    string GetText();
    bool HasMoreTokens();
    bool IsEndOfContent();
    void AddOperator(ProgressEventHandler handler);
    void RemoveOperator(ProgressEventHandler handler);
    /// <summary>
    /// EndParse takes a ContentContext, not the IAsyncResult that BeginParse returns.
    /// </summary>
    IAsyncResult BeginParse(ContentContext context);
    void EndParse(ContentContext context);
    void Flush();
    void SetOperators(List<IPdfObject> operators);
    void WriteTo(IStreamWriter3 writer);
    bool CanUndo();
    bool CanRedo();
    DraneZo.Operator GetOperator(int index);
    IContentParser Duplicate();
}

internal abstract class StreamSourceBase
{
    [KeepMember(true)]
    public abstract Stream OpenStream();
    public abstract int GetLength();
    public abstract bool CanRead();
}

internal interface IStreamPersistable : IFlushable2
{
    void Load(Stream stream);
    void Save(OutputTarget target);
}

internal interface IPageProcessor3
{
    void Process(DraneZo.Page page, ProcessingOptions options);
}

/// <summary>
/// Being a class, every reference to one header shares it, so a field changed through one reference
/// is seen through all. All fields start at zero.
/// </summary>
internal sealed class StreamHeader
{
    public int Version;
    public long Length;
    public int Count;
    public long Offset;
    public long Size;
    public long Checksum;
    public long Timestamp;
    public long Modified;
    public long Created;
    public int Width;
    public int Height;
    public int Depth;
    public int Flags;
}

internal interface IStreamWriter3 : IDisposable, IBinaryStream
{
    byte ReadByte();
    void Write(string value);
    /// <summary>
    /// Write(65) binds to Write(byte), because an in-range int constant converts implicitly to byte
    /// but not to char. Write('A') binds to Write(char).
    /// </summary>
    void Write(byte value);
    void Write(byte[] buffer);
    void Write(char value);
    void Write(char[] buffer);
    void Write(byte[] buffer, int offset, int count);
    Task WriteAsync(string value);
    Task WriteAsync(byte[] buffer);
    Task WriteAsync(char[] buffer);
    Task WriteAsync(byte[] buffer, int offset, int count);
}

internal enum ExportFormat : int
{
    /// <summary>
    /// Pdf is 0, so a default ExportFormat value is Pdf.
    /// </summary>
    Pdf = 0,
    Xps = 1,
    Html = 2,
    Svg = 3,
    Png = 4,
    Jpeg = 5,
    Bmp = 6,
    Tiff = 7,
    Gif = 8,
}

internal abstract class StreamFilterBase
{
    internal abstract Stream Decode(Stream input);
    internal abstract void Configure(FilterParameters parameters);
}

internal interface IConverter4
{
    ConversionResult Convert(ConversionSource source);
}

internal interface IDocumentLoader
{
    void Load(Stream stream);
    void Load(string path);
    void LoadWithOptions(Stream stream, LoaderOptions options);
}

internal interface IStreamSource2
{
    Stream GetStream();
    int GetLength();
    void Close();
    void Flush();
}

internal sealed class TableEntry
{
    public int Tag;
    /// <summary>
    /// Count is stored apart from Values, and nothing in this class ties it to Values.Length.
    /// Values is null until assigned.
    /// </summary>
    public int Count;
    public long Offset;
    public int Flags;
    public int[] Values;
}

internal interface ISeekableReader : INodeInfo, IDisposable
{
    int GetCount();
    List<IStreamBuffer2> GetItems();
    ISymbolMap GetHeader();
    IPdfObject Seek();
    int Read(byte[] buffer, int offset, int count, int position);
    /// <summary>
    /// SeekOrigin sets what offset counts from: the stream start, the current position or the end.
    /// </summary>
    IPdfObject Seek(long offset, SeekOrigin origin);
    Stream GetDecodedStream();
    Stream GetBaseStream();
}
