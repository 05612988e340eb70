/*
 * Wraps a page builder and an output Document2 made from a file name or a stream, and writes the
 * builder's content to that output. Save and SaveAsync pass this instance and the options to
 * Host2's invoker, while Export and ExportAsync write directly through a new DefaultSaver.
 * Disposing the saver disposes the output.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using DraneZo;

internal sealed class DocumentSaver : IDocumentWriter, IDisposable
{
    private readonly Document2 _output;

    private readonly IPageBuilder _document;

    /// <summary>
    /// Both public constructors chain here first, so a null builder throws before any output
    /// document is created.
    /// </summary>
    private DocumentSaver(IPageBuilder document)
    {
        if (document == null)
        {
            throw new ArgumentNullException(StringTable2.GetString(734350786));
        }

        _document = document;
    }

    public DocumentSaver(string fileName, IPageBuilder document) : this(document)
    {
        _output = ObjectFactory.Create(fileName);
        _output.GetMetadata().SetInternalUsage(true);
    }

    public DocumentSaver(Stream stream, IPageBuilder document) : this(document)
    {
        _output = ObjectFactory.Create(stream);
        _output.GetMetadata().SetInternalUsage(true);
    }

    public void Dispose()
    {
        _output.Dispose();
    }

    public IPageBuilder GetDocument()
    {
        return _document;
    }

    public void Save(SaveOptions options)
    {
        object[] args = new object[2] { this, options };
        Host2.GetInvoker().Invoke(Host2.GetResourceStream(), "GF>(pR@'I!", args);
    }

    public Task SaveAsync(SaveOptions options, CancellationToken cancellationToken)
    {
        object[] args = new object[3] { this, options, cancellationToken };
        return (Task)Host2.GetInvoker().InvokeWithResult(Host2.GetResourceStream(), "I$pUuR@'Ht", args);
    }

    public void Export(SaveOptions options)
    {
        // Rewinds the output so each export writes from its start, even when it is called again on
        // the same instance.
        _output.Seek(0L, SeekOrigin.Begin);
        ((IDocumentSaver)new DefaultSaver()).Save(_output, GetDocument(), options);
    }

    public Task ExportAsync(SaveOptions options, CancellationToken cancellationToken)
    {
        // Cancellation is checked before seeking, so a cancelled token leaves the output position
        // untouched.
        cancellationToken.ThrowIfCancellationRequested();
        _output.Seek(0L, SeekOrigin.Begin);
        return ((IDocumentSaver)new DefaultSaver()).SaveAsync(_output, GetDocument(), options, cancellationToken);
    }
}
