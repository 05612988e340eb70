/*
 * Builds a document from a stream on first request and keeps it until disposal. GetDocument and
 * EnsureLoaded both go through LoadDocument. While nothing is cached, LoadDocument rewinds the
 * stream and calls the subclass's CreateDocument. Dispose(true) passes the cached document to
 * ReleaseDocument, clears it and marks the loader disposed. After that, any load throws
 * ObjectDisposedException.
 */
using GalnoRas.Metadata.Options;
using System;
using System.IO;

internal abstract class DocumentLoader2<TDocument> : IDisposable where TDocument : class
{
    private bool disposed;
    private TDocument document;
    private Stream sourceStream;
    private LoadOptions loadOptions;
    #region  Constructors 
    internal DocumentLoader2(Stream stream, LoadOptions options)
    {
        SetLoadOptions(options);
        SetSourceStream(stream);
    }
    #endregion
    #region  Properties 
    internal TDocument GetDocument()
    {
        return LoadDocument();
    }

    internal Stream GetSourceStream()
    {
        return sourceStream;
    }

    private void SetSourceStream(Stream value)
    {
        sourceStream = value;
    }

    /// <summary>
    /// False when no options were given or their Password is null or empty.
    /// </summary>
    protected bool HasPassword()
    {
        if (GetLoadOptions() == null)
        {
            return false;
        }
        return !string.IsNullOrEmpty(GetLoadOptions().Password);
    }

    protected bool IsLoaded()
    {
        return document != null;
    }

    protected LoadOptions GetLoadOptions()
    {
        return loadOptions;
    }

    private void SetLoadOptions(LoadOptions value)
    {
        loadOptions = value;
    }
    #endregion
    #region  Methods 
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    internal void EnsureLoaded()
    {
        LoadDocument();
    }

    protected virtual void ReleaseDocument(TDocument value)
    {
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            UnloadDocument();
        }
        disposed = true;
    }

    private TDocument LoadDocument()
    {
        if (disposed)
        {
            throw new ObjectDisposedException(GetType().FullName);
        }
        if (document == null)
        {
            // CreateDocument always starts at offset zero, whatever position the stream was left
            // at, so the stream must be seekable.
            GetSourceStream().Seek(0L, SeekOrigin.Begin);
            document = CreateDocument();
        }
        return document;
    }

    private void UnloadDocument()
    {
        if (document == null)
        {
            return;
        }
        ReleaseDocument(document);
        // Clearing the field makes IsLoaded report false after release.
        document = default(TDocument);
    }
    #endregion
    protected abstract TDocument CreateDocument();
}
