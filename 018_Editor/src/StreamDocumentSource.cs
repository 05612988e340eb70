using System;
using System.IO;

internal sealed partial class StreamDocumentSource : FileSourceBase, IDisposableResource, IDisposable, IEquatable<FileSourceBase>, IEquatable<StreamDocumentSource>
{
    /// <summary> The event is fired when the font is disposed. </summary>
    private EventHandler disposed;

    /// <summary> The value indicating whether <see cref="stream"/> should be closed on dispose.</summary>
    private readonly bool closeStream;

    /// <summary> The value that indicates whether the font has been already disposed. </summary>
    bool isDisposed;

    /// <summary> The stream that contains font data. </summary>
    private Stream stream;

    /// <summary> The file path. If the only stream was supple to the constructor, the value is <c>null</c>.</summary>
    string filePath;

    /// <summary> The position of the font data in the source stream. </summary>
    long position;
    /// <summary> The name of the font. </summary>
    readonly string name;

    private readonly IdGenerator id = IdGenerator.Create();

    public StreamDocumentSource(string fontName, Stream stream, bool isStreamOwner)
    {
        if (StringUtil.IsNullOrEmpty(fontName))
        {
            throw new ArgumentException(FontConstant.emx, FontConstant.fgu);
        }

        this.closeStream = isStreamOwner;
        StreamHelpers.ValidateStream(stream, true);
        this.position = stream.Position;

        BinaryHeaderReader reader = new BinaryHeaderReader(stream, 3);
        byte[] bytes = reader.ReadBytes(3);
        stream.Position = this.position;
        if (!HasValidSignature(bytes))
        {
            throw new ArgumentException(FontConstant.enc, FontConstant.fgt);
        }

        this.name = Path.GetFileNameWithoutExtension(fontName);
        this.stream = stream;
    }

    public bool Equals(FileSourceBase other)
    {
        return ReferenceEquals(this, other);
    }

    public bool Equals(StreamDocumentSource other)
    {
        return ReferenceEquals(this, other);
    }

    public void Dispose()
    {
        if (isDisposed == true)
        {
            return;
        }
        if (closeStream)
        {
            this.stream.Dispose();
        }
        this.stream = null;
        this.filePath = null;

        this.isDisposed = true;

        EventHandler handler = this.disposed;
        if (handler != null)
        {
            handler.Invoke(this, EventArgs.Empty);
        }
    }
}
