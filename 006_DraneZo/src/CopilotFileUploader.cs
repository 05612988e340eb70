using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using DraneZo;
using DraneZo.AI;

internal sealed partial class CopilotFileUploader : IDocumentIndexer
{
    /// <summary>
    /// The client used for every upload and delete call in this class.
    /// </summary>
    private readonly IOpenAIClient _opeanAIClient;
    /// <summary>
    /// A concurrent bag because the parallel Task.Run workers add to it at the same time. Entries
    /// stay until FlushAsync removes them, so later calls check everything queued since and upload
    /// only the entries not yet uploaded.
    /// </summary>
    private readonly ConcurrentBag<UploadRequest> _fileEntries;
    /// <summary>
    /// Passed to each UploadFileAsync call, while DeleteFileAsync in FlushAsync is called without
    /// it.
    /// </summary>
    private readonly string _apiKey;
    /// <summary>
    /// Compared with each entry's TokenCount in AssertDescriptionsDoNotExceedTokenSize; with the
    /// default 512, an entry of 512 tokens passes and one of 513 fails.
    /// </summary>
    private readonly double _chunkSizeLimit;
    /// <summary>
    /// Chooses how PDF documents are queued: true extracts their text on a worker thread, false
    /// saves the whole document and queues its bytes.
    /// </summary>
    private readonly bool _useAsyncZip;
    /// <summary>
    /// Filled by ValidateUploadsAsync, which clears it at the start of each pass, so it holds only
    /// the ids found by the most recent validation.
    /// </summary>
    private readonly List<string> _fileIdsToDelete;

    internal CopilotFileUploader(IOpenAIClient opeanAIClient, string apiKey, double chunkSizeLimit = 512, bool useAsyncZip = true)
    {
        _opeanAIClient = opeanAIClient;
        _apiKey = apiKey;
        _chunkSizeLimit = chunkSizeLimit;
        _useAsyncZip = useAsyncZip;
        _fileEntries = new ConcurrentBag<UploadRequest>();
        _fileIdsToDelete = new List<string>();
    }

    private List<string> FileIdsToDelete() => _fileIdsToDelete;

    /// <summary>
    /// Runs three phases in order: queue the documents, upload every pending entry at once, then
    /// check the results. If any upload failed, nothing is returned. Every uploaded file is deleted
    /// and one exception lists all the failures.
    /// </summary>
    public async Task<List<string>> IndexDocumentsAsync(DocumentCollection documents, CancellationToken? cancellationToken)
    {
        // A null token becomes CancellationToken.None; each of the three phases repeats this
        // conversion.
        await AddDocumentsAsync(documents, cancellationToken == null ? CancellationToken.None : (CancellationToken)cancellationToken).ConfigureAwait(false);

        await UploadFilesAsync(cancellationToken == null ? CancellationToken.None : (CancellationToken)cancellationToken).ConfigureAwait(false);

        await ValidateUploadsAsync(cancellationToken == null ? CancellationToken.None : (CancellationToken)cancellationToken).ConfigureAwait(false);

        // A copy is returned because the next validation clears the shared list, which would
        // otherwise change what the caller holds.
        return new List<string>(FileIdsToDelete());
    }

    public async Task DescribeImagesAsync(ConcurrentBag<ImageDescription> images, CancellationToken? cancellationToken)
    {
        // Nothing is returned: each queued entry is the one the image holds after
        // SetCopilotResult, so the caller reads each upload result through its image.
        await AddImagesAsync(images, cancellationToken == null ? CancellationToken.None : (CancellationToken)cancellationToken).ConfigureAwait(false);

        await UploadFilesAsync(cancellationToken == null ? CancellationToken.None : (CancellationToken)cancellationToken).ConfigureAwait(false);

        await ValidateUploadsAsync(cancellationToken == null ? CancellationToken.None : (CancellationToken)cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Deletes every entry that has an upload response, including entries from earlier calls,
    /// then empties the entry set. Entries that were never uploaded are not deleted.
    /// </summary>
    public async Task FlushAsync(CancellationToken? cancellationToken)
    {
        List<Task> tasks = new List<Task>();

        foreach (UploadRequest file in _fileEntries)
        {
            // Entries with no successful response have no file id to delete, but they are still
            // removed from the bag below.
            if (file.IsUploaded())
            {
                // The deletes run concurrently; if any throws, WhenAll rethrows and the bag is
                // left unemptied.
                tasks.Add(_opeanAIClient.DeleteFileAsync(file.GetResponse().Id, cancellationToken));
            }
        }

        await Task.WhenAll(tasks).ConfigureAwait(false);

        // Takes entries one at a time until TryTake reports the bag empty.
        while (_fileEntries.TryTake(out _))
        {
        }
    }

    private async Task AddImagesAsync(ConcurrentBag<ImageDescription> images, CancellationToken cancellationToken)
    {
        List<Task> tasks = new List<Task>();

        foreach (ImageDescription image in images)
        {
            // Each image is wrapped on a thread-pool worker; the token only keeps workers that
            // have not yet started from running.
            tasks.Add(Task.Run(() => AddImage(image), cancellationToken));
        }

        await Task.WhenAll(tasks).ConfigureAwait(false);

        // The check covers the whole bag, so entries left from earlier calls are checked too, and
        // it runs before any upload starts.
        AssertDescriptionsDoNotExceedTokenSize();
    }

    private async Task UploadFilesAsync(CancellationToken? cancellationToken)
    {
        List<Task> tasks = new List<Task>();

        foreach (UploadRequest fileEntity in _fileEntries)
        {
            // A failed entry also reports not uploaded, but ValidateUploadsAsync flushes the bag
            // on any failure, so a failed entry is not retried by a later call.
            if (fileEntity.IsUploaded())
            {
                continue;
            }

            // Starts every pending upload without waiting, so all of them run at the same time and there
            // is no limit on how many.
            tasks.Add(UploadFileAsync(fileEntity, cancellationToken));
        }

        await Task.WhenAll(tasks).ConfigureAwait(false);
    }

    private async Task ValidateUploadsAsync(CancellationToken cancellationToken)
    {
        List<string> errors = new List<string>();
        // Cleared first so that the list holds only ids from this pass, including entries still in
        // the bag from earlier calls.
        FileIdsToDelete().Clear();

        foreach (UploadRequest file in _fileEntries)
        {
            if (!file.IsUploaded())
            {
                // A null response means no reply was recorded; otherwise the response's own error
                // message is used.
                string error = file.GetResponse() == null ? StringDecoder2.GetString(1581214747) : file.GetResponse().ErrorMessage;
                errors.Add(FormatUploadError(file.GetPath(), error));
            }
            else
            {
                // Only entries with a successful response add their id here, and IndexDocumentsAsync
                // returns a copy of this list.
                FileIdsToDelete().Add(file.GetResponse().Id);
            }
        }

        if (errors.Count > 0)
        {
            // Flushing deletes the files that did upload and empties the bag before the exception
            // is thrown, so the next call starts with no entries.
            await FlushAsync(cancellationToken).ConfigureAwait(false);
            throw new AICopilotException(TextFormatter5.FormatLines(errors));
        }
    }

    private string FormatUploadError(string path, string error)
    {
        return string.Format(StringDecoder2.GetString(1581214783), path, error);
    }

    private async Task UploadFileAsync(UploadRequest file, CancellationToken? cancellationToken)
    {
        // The response is stored on the entry whether or not the upload succeeded; if the client
        // throws instead, no response is set and the exception surfaces through WhenAll in
        // UploadFilesAsync.
        FileResponse status = await _opeanAIClient.UploadFileAsync(_apiKey, file.GetName(), file.GetContent(), cancellationToken).ConfigureAwait(false);

        file.SetResponse(status);
    }

    private void AddDocument(string documentPath)
    {
        // The file name, without its directory, is passed as both of the first two arguments, and
        // the whole file is read into memory.
        string fileName = Path.GetFileName(documentPath);

        _fileEntries.Add(new UploadRequest(fileName, fileName, File.ReadAllBytes(documentPath)));
    }

    private async Task AddFilesAsync(List<string> paths, CancellationToken cancellationToken)
    {
        List<Task> tasks = new List<Task>();

        foreach (string path in paths)
        {
            tasks.Add(Task.Run(() => AddDocument(path), cancellationToken));
        }

        await Task.WhenAll(tasks).ConfigureAwait(false);
    }

    private void AddDocumentText(string documentPath)
    {
        // The document is disposed once its text has been extracted. Only that text is queued, as
        // UTF-8 bytes, named by the file name without its extension plus a fixed suffix.
        using (Document document = new Document(documentPath))
        {
            _fileEntries.Add(new UploadRequest(StringExtensions3.AppendText(Path.GetFileNameWithoutExtension(documentPath), StringDecoder2.GetString(1580285691)), Path.GetFileName(documentPath), StringExtensions3.ToUtf8Bytes(PdfDocumentHelper.ExtractText(document))));
        }
    }

    private void AddDocumentText(PdfDocument pdfDocument)
    {
        // Works like the path overload, but the PDF is already loaded and is not disposed here, so
        // the caller keeps ownership of it.
        _fileEntries.Add(new UploadRequest(StringExtensions3.AppendText(StringExtensions3.StripExtension(pdfDocument.Name), StringDecoder2.GetString(1580285691)), pdfDocument.Name, StringExtensions3.ToUtf8Bytes(PdfDocumentHelper.ExtractText(pdfDocument.Document))));
    }

    private void AddImage(ImageDescription image)
    {
        image.SetCopilotResult(new UploadRequest(image.Name, image.Name, image.ImageBytes));
        _fileEntries.Add(image.GetCopilotResult());
    }

    private void AssertDescriptionsDoNotExceedTokenSize()
    {
        List<string> errors = new List<string>();

        foreach (UploadRequest entry in _fileEntries)
        {
            // Every entry over the limit is collected instead of stopping at the first, so the
            // exception lists them all; with a limit of 512 and counts of 300 and 600, only the
            // second path is listed.
            if (entry.TokenCount > _chunkSizeLimit)
            {
                errors.Add(entry.GetPath());
            }
        }

        if (errors.Count > 0)
        {
            throw new AICopilotException(TextFormatter5.FormatListWithCount(errors, _chunkSizeLimit));
        }
    }

    private async Task AddFilesToVectorStoreAsync(List<TextDocument> documentText, CancellationToken cancellationToken)
    {
        List<Task> tasks = new List<Task>();

        // A null list queues nothing and raises no error.
        if (documentText != null)
        {
            foreach (TextDocument text in documentText)
            {
                tasks.Add(Task.Run(() =>
                {
                    // The text is queued as UTF-8 bytes, with its Name used for both of the first
                    // two arguments.
                    _fileEntries.Add(new UploadRequest(text.Name, text.Name, StringExtensions3.ToUtf8Bytes(text.Content)));
                }, cancellationToken));
            }

            await Task.WhenAll(tasks).ConfigureAwait(false);
        }
    }

    private async Task AddFilesToVectorStoreAsync(List<string> pdfPath, CancellationToken cancellationToken)
    {
        List<Task> tasks = new List<Task>();

        foreach (string filePath in pdfPath)
        {
            tasks.Add(Task.Run(() => AddDocumentText(filePath), cancellationToken));
        }

        await Task.WhenAll(tasks).ConfigureAwait(false);
    }

    private async Task AddFilesToVectorStoreAsync(List<PdfDocument> pdfDocuments, CancellationToken cancellationToken)
    {
        // A null list returns without queuing anything.
        if (pdfDocuments == null)
        {
            return;
        }

        List<Task> tasks = new List<Task>();

        foreach (PdfDocument pdf in pdfDocuments)
        {
            // When true, only the extracted text is uploaded; otherwise the full document is saved
            // and uploaded under a different suffix.
            if (_useAsyncZip)
            {
                tasks.Add(Task.Run(() => AddDocumentText(pdf), cancellationToken));
            }
            else
            {
                tasks.Add(AddFileToVectorStoreAsync(pdf, cancellationToken));
            }
        }

        await Task.WhenAll(tasks).ConfigureAwait(false);
    }

    private async Task AddFileToVectorStoreAsync(PdfDocument pdf, CancellationToken cancellationToken)
    {
        // The document is saved into memory, and ToArray copies the bytes so the entry keeps them
        // after the stream is disposed.
        using (var contentStream = new MemoryStream())
        {
            await pdf.Document.SaveAsync(contentStream, cancellationToken).ConfigureAwait(false);
            _fileEntries.Add(new UploadRequest(StringExtensions3.AppendText(StringExtensions3.StripExtension(pdf.Name), StringDecoder2.GetString(1580280408)), pdf.Name, contentStream.ToArray()));
        }
    }
}
