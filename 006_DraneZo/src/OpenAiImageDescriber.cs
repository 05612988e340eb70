/*
 * Collects images from in-memory PDF documents, PDF files on disk and standalone image files, then
 * has an assistant service describe each image. Extraction fills two concurrent bags: one flat bag
 * of every image, and one of per-source results that hold the same image objects. The call order
 * is: extraction, then the indexer, then assistant creation, then one thread-and-run per image.
 * Each description is written back onto its image, so it also shows up in the returned per-source
 * results.
 */
using System;
using System.IO;
using System.Threading;
using System.Linq;
using System.Drawing.Imaging;
using DraneZo;
using DraneZo.AI;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;

/// <summary>
/// openai image description copilot.
/// </summary>
internal sealed partial class OpenAiImageDescriber : IImageDescriber {
    
    private readonly string _prompt;
    private readonly IDocumentIndexer _indexer;
    private readonly IAssistantService _assistantService;
    private readonly OpenAIImageDescriptionCopilotOptions _options;
    /// <summary>
    /// One entry per processed source, including sources that yielded no images; a ConcurrentBag
    /// gives no ordering, so results do not follow input order.
    /// </summary>
    private readonly ConcurrentBag<ImageDescriptionResult> _results;
    /// <summary>
    /// Flat view of every extracted image, filled in parallel by the extraction tasks and read by
    /// the indexer and the describe step.
    /// </summary>
    private readonly ConcurrentBag<ImageDescription> _images;
    
    internal OpenAiImageDescriber(IDocumentIndexer indexer, IAssistantService assistantService, OpenAIImageDescriptionCopilotOptions options)
    {
        _indexer = indexer;
        _assistantService = assistantService;
        _options = options;
        _prompt = options.ImageDescriptionPrompt;
        _images = new ConcurrentBag<ImageDescription>();
        _results = new ConcurrentBag<ImageDescriptionResult>();
    }

    private ConcurrentBag<ImageDescription> GetImages()
    {
        return _images;
    }

    /// <summary>
    /// generate image descriptions.
    /// </summary>
    /// <param name="files">the files.</param>
    /// <param name="cancellationToken">the cancellation token.</param>
    /// <returns>a task containing the image description copilot results.</returns>
    public async Task<List<ImageDescriptionResult>> DescribeImagesAsync(DocumentCollection files, CancellationToken? cancellationToken)
    {
        // Extraction runs outside the try, so the finally block is reached only once every source
        // has been read.
        await ProcessCollectionAsync(files).ConfigureAwait(false);
        try
        {
            // With no images, the indexer and assistant steps are skipped, but results for sources
            // without images are still returned.
            if (GetImages().Count > 0)
            {
                await RunPipelineAsync(cancellationToken).ConfigureAwait(false);
            }

            // The bag is copied into a List here because the method returns a List.
            List<ImageDescriptionResult> results = new List<ImageDescriptionResult>();
            foreach (ImageDescriptionResult result in _results)
            {
                results.Add(result);
            }

            return results;
        }
        finally
        {
            // Runs whether the pipeline succeeds or throws, after the result list has been built.
            await ReleaseResourcesAsync(cancellationToken).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// The order matters: images go to the indexer first, then the assistant is created, and only
    /// then do the per-image runs read the assistant's id.
    /// </summary>
    private async Task RunPipelineAsync(CancellationToken? cancellationToken)
    {
        await SaveDescriptionsAsync(cancellationToken).ConfigureAwait(false);
        await CreateAssistantAsync(cancellationToken).ConfigureAwait(false);
        await ProcessImagesAsync(cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// All images are described concurrently with no limit, one task each; the first failure
    /// surfaces through WhenAll after every task has finished.
    /// </summary>
    private async Task ProcessImagesAsync(CancellationToken? cancellationToken)
    {
        List<Task> tasks = new List<Task>();
        foreach (ImageDescription image in GetImages())
        {
            tasks.Add(DescribeImageAsync(image, cancellationToken));
        }

        await Task.WhenAll(tasks).ConfigureAwait(false);
    }

    /// <summary>
    /// Sends the configured prompt and the image's file id as one user message, then runs it
    /// against the assistant with the configured token limits.
    /// </summary>
    private async Task DescribeImageAsync(ImageDescription image, CancellationToken? cancellationToken)
    {
        string description = await _assistantService.CreateThreadAndRunAsync(new ThreadCreateRequest
        {
            Messages = new List<ThreadMessageCreateRequest>
            {
                ThreadMessageCreateRequest.FromUser().WithContent(MessageContentRequest.CreateTextContent(_prompt)).WithContent(MessageContentRequest.CreateImageFileContent(image.GetFileId(), _options.ImageDetail))
            }
        }, new RunCreateRequest
        {
            AssistantId = _assistantService.GetAssistant()
            .Id,
            MaxPromptTokens = _options.MaxPromptTokens,
            MaxCompletionTokens = _options.MaxCompletionTokens
        }, cancellationToken).ConfigureAwait(false);
        // The image is shared with its ImageDescriptionResult, so this assignment also fills in
        // the returned result.
        image.Description = description;
    }

    private async Task CreateAssistantAsync(CancellationToken? cancellationToken)
    {
        await _assistantService.CreateAssistantAsync(new AssistantCreateRequest
        {
            Name = _options.AssistantName,
            Model = _options.Model,
            Instructions = _options.SystemInstructions,
            Temperature = _options.Temperature,
            TopP = _options.TopP
        }, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Passes the whole image bag in one call.
    /// </summary>
    private async Task SaveDescriptionsAsync(CancellationToken? cancellationToken)
    {
        await _indexer.DescribeImagesAsync(GetImages(), cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// In-memory PDFs are handled fully before paths are read; the cancellation token is not used
    /// during extraction.
    /// </summary>
    private async Task ProcessCollectionAsync(DocumentCollection files)
    {
        await ProcessDocumentsAsync(files.PdfDocuments).ConfigureAwait(false);
        await DescribePathsAsync(files.DocumentPaths).ConfigureAwait(false);
    }

    private async Task ProcessDocumentsAsync(List<PdfDocument> documents)
    {
        List<Task> tasks = new List<Task>();
        foreach (PdfDocument document in documents)
        {
            // Each document is processed on its own thread-pool task.
            tasks.Add(Task.Run(() => ExtractDocumentImages(document)));
        }

        await Task.WhenAll(tasks).ConfigureAwait(false);
    }

    /// <summary>
    /// Turns every image placement in an already-loaded PDF into a JPEG-encoded ImageDescription.
    /// This method does not dispose the document; the caller owns it.
    /// </summary>
    private void ExtractDocumentImages(PdfDocument document)
    {
        ImagePlacementAbsorber absorber = new ImagePlacementAbsorber();
        absorber.Visit(document.Document);
        ImageDescriptionResult result = new ImageDescriptionResult
        {
            PdfDocument = document
        };
        foreach (ImagePlacement placement in absorber.ImagePlacements)
        {
            using MemoryStream stream = new MemoryStream();
            // Every placement is re-encoded as JPEG, whatever its format inside the PDF.
            placement.Save(stream, ImageFormat.Jpeg);
            // The name is a fresh GUID with a suffix from StringDecoder2, so repeated images on a
            // page still get distinct names; the page number and rectangle locate the placement.
            ImageDescription image = new ImageDescription
            {
                Name = StringExtensions3.AppendText(Guid.NewGuid().ToString(), StringDecoder2.GetString(1580695761)),
                PageNumber = placement.Page.Number,
                ImageBytes = stream.ToArray(),
                Rectangle = placement.Rectangle
            };
            result.ImageDescriptions.Add(image);
            GetImages()
            .Add(image);
        }

        // The result is added even when the document has no images, leaving ImageDescriptions
        // empty.
        _results.Add(result);
    }

    private async Task DescribePathsAsync(List<string> paths)
    {
        List<Task> tasks = new List<Task>();
        foreach (string path in paths)
        {
            // The PDF check comes first, so a path that passes both checks is treated as a PDF.
            // Paths that fail both checks are skipped and get no result.
            if (FileHelpers.IsPdfFile(path))
            {
                tasks.Add(Task.Run(() => ProcessPdfFile(path)));
                continue;
            }

            if (FileExtensionChecker.IsInSecondSet(path))
            {
                tasks.Add(Task.Run(() => ProcessImageFile(path)));
            }
        }

        await Task.WhenAll(tasks).ConfigureAwait(false);
    }

    /// <summary>
    /// Reads the whole file as-is; no page number or rectangle is set, and the file name can repeat
    /// across folders.
    /// </summary>
    private void ProcessImageFile(string path)
    {
        ImageDescriptionResult result = new ImageDescriptionResult
        {
            FilePath = path
        };
        ImageDescription image = new ImageDescription
        {
            Name = Path.GetFileName(path),
            ImageBytes = File.ReadAllBytes(path)
        };
        result.ImageDescriptions.Add(image);
        GetImages()
        .Add(image);
        _results.Add(result);
    }

    private void ProcessPdfFile(string path)
    {
        ImageDescriptionResult result = new ImageDescriptionResult
        {
            FilePath = path
        };
        // Here the document is opened from disk and disposed after its placements are read; the
        // JPEG bytes are copied out with ToArray before each stream is disposed.
        using (Document document = new Document(path))
        {
            ImagePlacementAbsorber absorber = new ImagePlacementAbsorber();
            absorber.Visit(document);
            foreach (ImagePlacement placement in absorber.ImagePlacements)
            {
                using MemoryStream stream = new MemoryStream();
                placement.Save(stream, ImageFormat.Jpeg);
                ImageDescription image = new ImageDescription
                {
                    Name = StringExtensions3.AppendText(Guid.NewGuid().ToString(), StringDecoder2.GetString(1580695761)),
                    PageNumber = placement.Page.Number,
                    ImageBytes = stream.ToArray(),
                    Rectangle = placement.Rectangle
                };
                result.ImageDescriptions.Add(image);
                GetImages()
                .Add(image);
            }
        }

        // Added after the document is closed, so a file that fails to open or read adds no result.
        _results.Add(result);
    }
}
