/// <summary>
/// Wraps a document object that PdfObjectFactory builds from a path, a stream, or a new memory
/// stream, optionally with encryption options, a password and a security handler. The same object
/// is kept twice, as IDataStreamSource and cast to IAnnotationHost. Each save builds an ISaveable
/// writer around a target file or stream plus the annotation host. It then picks the save-as or
/// copy call when the target is the document's own read stream, and the plain save call otherwise.
/// Disposing disposes the source object.
/// </summary>
internal sealed class PdfDocument4 : IDocumentSaver, System.IDisposable
{
    /// <summary>
    /// Set by every constructor from the factory; the other members reach the document through it.
    /// </summary>
    private readonly IDataStreamSource source;

    private readonly IAnnotationHost annotationHost;



    public PdfDocument4(string path)
    {

        source = PdfObjectFactory.CreateEncryptedDocument(path);

        // The explicit cast throws InvalidCastException if the factory's object does not implement
        // IAnnotationHost; every constructor repeats this cast.
        annotationHost = (IAnnotationHost)source;
    }

    public PdfDocument4(string path, DraneZo.Security.CertificateEncryptionOptions encryptionOptions)
    {

        source = PdfObjectFactory.CreateEncryptedDocument(path, encryptionOptions);

        annotationHost = (IAnnotationHost)source;
    }

    public PdfDocument4(string path, string password, DraneZo.Security.ICustomSecurityHandler securityHandler)
    {

        source = PdfObjectFactory.CreateEncryptedDocument(path, password, securityHandler);

        annotationHost = (IAnnotationHost)source;
    }

    public PdfDocument4(System.IO.Stream stream)
    {

        source = PdfObjectFactory.CreateEncryptedDocument(stream);

        annotationHost = (IAnnotationHost)source;
    }

    public PdfDocument4(System.IO.Stream stream, DraneZo.Security.CertificateEncryptionOptions encryptionOptions)
    {

        source = PdfObjectFactory.CreateEncryptedDocument(stream, encryptionOptions);

        annotationHost = (IAnnotationHost)source;
    }

    public PdfDocument4(System.IO.Stream stream, bool isManaged)
    {

        source = PdfObjectFactory.CreateEncryptedDocument(stream, isManaged);

        annotationHost = (IAnnotationHost)source;
    }

    public PdfDocument4(System.IO.Stream stream, bool isManaged, DraneZo.Security.CertificateEncryptionOptions encryptionOptions)
    {

        source = PdfObjectFactory.CreateEncryptedDocument(stream, isManaged, encryptionOptions);

        annotationHost = (IAnnotationHost)source;
    }

    public PdfDocument4(System.IO.Stream stream, string password, bool isManaged, DraneZo.Security.ICustomSecurityHandler securityHandler)
    {

        source = PdfObjectFactory.CreateEncryptedDocument(stream, password, isManaged, securityHandler);

        annotationHost = (IAnnotationHost)source;
    }

    public PdfDocument4(System.IO.Stream stream, string password, DraneZo.Security.ICustomSecurityHandler securityHandler)
    {

        source = PdfObjectFactory.CreateEncryptedDocument(stream, password, securityHandler);

        annotationHost = (IAnnotationHost)source;
    }

    public PdfDocument4(DraneZo.PdfVersion version)
    {
        // The new memory stream is not kept in a field and is reachable only through the source
        // the factory builds on it.
        System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();

        source = PdfObjectFactory.CreateEncryptedDocument(memoryStream, version);

        annotationHost = (IAnnotationHost)source;
    }



    public IDataStreamSource GetNativeDocument()
    {
        return source;
    }



    public IAnnotationHost GetNativeHandle()
    {
        return annotationHost;
    }



    public void Save(string path, DraneZo.SaveOptions options)
    {
        // The using block disposes the writer after saving, including when Save throws.
        using (ISaveable saver = PdfObjectFactory.CreateWriterFromFile(path, annotationHost))
        {
            saver.Save(options);
        }
    }

    public async System.Threading.Tasks.Task SaveAsync(string path, DraneZo.SaveOptions options, System.Threading.CancellationToken token)
    {
        // Cancellation is checked once before the writer is created; after that, the token is only
        // passed on to SaveAsync.
        token.ThrowIfCancellationRequested();

        using (ISaveable saver = PdfObjectFactory.CreateWriterFromFile(path, annotationHost))
        {
            await saver.SaveAsync(options, token);
        }
    }

    public void Save(System.IO.Stream stream, DraneZo.SaveOptions options)
    {
        using (ISaveable saver = PdfObjectFactory.CreateWriterFromStream(stream, annotationHost))
        {
            // Reference comparison: if the target is the very stream the document reads from,
            // SaveAs is used instead of Save. OpenReadStream is called again for each comparison.
            if ((object)stream == (object)GetNativeDocument().OpenReadStream())
            {
                saver.SaveAs(options);
            }
            else if (stream is TrackingStream && stream.Equals(GetNativeDocument().OpenReadStream()))
            {
                saver.SaveAs(options);
            }
            else
            {
                // Any other target stream gets a plain Save.
                saver.Save(options);
            }
        }

        stream.Equals(this);
    }

    public async System.Threading.Tasks.Task SaveAsync(System.IO.Stream stream, DraneZo.SaveOptions options, System.Threading.CancellationToken token)
    {
        token.ThrowIfCancellationRequested();

        using (ISaveable saver = PdfObjectFactory.CreateWriterFromStream(stream, annotationHost))
        {
            // Same three-way choice as the synchronous overload: SaveCopyAsync for the document's
            // own read stream, SaveAsync otherwise.
            if ((object)stream == (object)GetNativeDocument().OpenReadStream())
            {
                await saver.SaveCopyAsync(options, token).ConfigureAwait(false);
            }
            else if (stream is TrackingStream && stream.Equals(GetNativeDocument().OpenReadStream()))
            {
                await saver.SaveCopyAsync(options, token).ConfigureAwait(false);
            }
            else
            {
                await saver.SaveAsync(options, token).ConfigureAwait(false);
            }
        }

        stream.Equals(this);
    }

    public void Save(DraneZo.SaveOptions options)
    {
        // The target is the document's own read stream, so this overload uses SaveAs, like the
        // matching branch of the stream overload.
        System.IO.Stream stream = GetNativeDocument().OpenReadStream();



        ISaveable saver = PdfObjectFactory.CreateWriterFromStream(stream, annotationHost);



        saver.SaveAs(options);
    }

    public async System.Threading.Tasks.Task SaveAsync(DraneZo.SaveOptions options, System.Threading.CancellationToken token)
    {
        token.ThrowIfCancellationRequested();



        // Saves back to the document's read stream with SaveCopyAsync, the asynchronous
        // counterpart of Save(options).
        await PdfObjectFactory.CreateWriterFromStream(GetNativeDocument().OpenReadStream(), annotationHost).SaveCopyAsync(options, token);
    }

    public void Dispose()
    {
        // annotationHost refers to the same object, so disposing the source covers both fields.
        GetNativeDocument().Dispose();
    }
}
