/*
 * Wraps a binary stream, opened from a file path or an existing Stream, together with a page
 * context. It saves the document either through a script engine or by writing the stream with an
 * Emitter. Only the path constructor marks the stream as owned, which decides whether Dispose
 * closes it.
 */
using System;
using System.IO;

internal sealed class StreamDocument : IDocumentSaver, IDisposable
{
    private readonly IBinaryStream fileAccess;
    private readonly IPageContext provider;
    private readonly bool ownsStream;

    /// <summary>
    /// Both public constructors chain here, so a null provider throws ArgumentNullException before
    /// any stream is opened.
    /// </summary>
    private StreamDocument(IPageContext provider)
    {
        if (provider == null)
            throw new ArgumentNullException(StringTable5.Lookup(-844358166));
        this.provider = provider;
    }

    public StreamDocument(string path, IPageContext provider) : this(provider)
    {
        fileAccess = PdfObjectFactory.OpenStream(path);
        ownsStream = true;
        // The reader is told to leave the source open, so this document still owns it.
        fileAccess.GetReader().SetLeaveOpen(true);
    }

    /// <summary>
    /// ownsStream stays false here, so the caller remains responsible for closing the stream.
    /// </summary>
    public StreamDocument(Stream source, IPageContext provider) : this(provider)
    {
        fileAccess = PdfObjectFactory.OpenStream(source);
        fileAccess.GetReader().SetLeaveOpen(true);
    }

    /// <summary>
    /// Disposing flushes the stream and closes it only if this document opened it.
    /// </summary>
    public void Dispose()
    {
        fileAccess.Flush();
        if (ownsStream)
            (fileAccess as IDisposable)?.Dispose();
    }

    private PdfObject GetRootObject()
    {
        return GetOptions().GetRoot();
    }

    public IPageContext GetOptions()
    {
        return provider;
    }

    public void Save(DraneZo.SaveOptions option)
    {
        // The engine receives this document at index 0 and the save options at index 1.
        object[] arguments = new object[2];
        arguments[0] = this;
        arguments[1] = option;
        ScriptEngine engine = ScriptHost3.GetEngine();
        Stream resource = ScriptHost3.GetResourceStream();
        engine.Execute(resource, "ji#'R`PffQ", arguments);
    }

    public void SaveToStream(DraneZo.SaveOptions option)
    {
        // Rewinds to the start so the Emitter gets the stream from its first byte, wherever
        // earlier access left the position.
        fileAccess.Seek(0L, SeekOrigin.Begin);
        Emitter dstDoc = new Emitter();
        ((ISaveWriter)dstDoc).Save(fileAccess, GetOptions(), option);
    }
}
