/*
 * Runs OCR over the documents named in the options by sending images to a chat completion client
 * and collecting one recognition result per source. GetTextRecognitionResultAsync first checks
 * every configured path and sorts it into a PDF list or an image list. It then starts one task for
 * the in-memory PDF collection, one per PDF file and one per image file, all writing into a shared
 * ConcurrentBag. PDFs are rendered page by page to JPEG, and each page becomes its own request.
 * The page details are then merged into one document result with summed token usage. Every image,
 * whether read from disk or rendered from a page, goes through ExtractTextFromImageAsync, which
 * builds the request from the options.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DraneZo.Devices;
using DraneZo.Text;

namespace DraneZo.AI
{
    /// <summary>
    /// <see cref="IOcrCopilot"/> implementation powered by OpenAI vision models through the
    /// <see cref="IOpenAIClient"/> abstraction.
    /// </summary>
    public class OpenAIOcrCopilot : IOcrCopilot, IAICopilot
    {
        private readonly IOpenAIClient _client;
        private readonly OpenAIOcrCopilotOptions _options;

        /// <summary>
        /// Initializes a new instance of the <see cref="OpenAIOcrCopilot"/> class.
        /// </summary>
        /// <param name="client">OpenAI client abstraction used to perform completion requests.</param>
        /// <param name="options">Copilot options carrying model and prompt settings.</param>
        public OpenAIOcrCopilot(IOpenAIClient client, IOcrCopilotOptions<OpenAIOcrCopilotOptions> options)
        {
            _client = client;
            // The options object is fetched once here and reused by every request this instance
            // makes.
            _options = options.GetOptions();
        }

        /// <summary>
        /// Extracts text from all configured documents and documents collection.
        /// </summary>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <returns>Collection of recognition results, one for each configured document.</returns>
        public async Task<List<TextRecognitionResult>> GetTextRecognitionResultAsync(
            CancellationToken? cancellationToken = default)
        {
            // A concurrent bag is used because many tasks add results at once. It keeps no order,
            // so the returned list follows completion order rather than configuration order.
            var results = new ConcurrentBag<TextRecognitionResult>();
            var pdfPaths = new List<string>();
            var imagePaths = new List<string>();

            // Every path is validated before any request starts, so one missing or unsupported
            // file throws and no work is done at all.
            foreach (var path in _options.DocumentCollection.DocumentPaths)
            {
                if (!File.Exists(path))
                {
                    throw new AICopilotException(TextFormatter5.FormatBracketed(path));
                }

                if (FileHelpers.IsPdfFile(path))
                {
                    pdfPaths.Add(path);
                }
                else if (FileExtensionChecker.IsInSecondSet(path))
                {
                    imagePaths.Add(path);
                }
                else
                {
                    throw new AICopilotException(TextFormatter5.FormatEnclosed(path));
                }
            }

            // The in-memory PDF collection runs as a single task alongside the per-file tasks.
            var tasks = new List<Task>
            {
                ProcessDocumentCollection(_options.DocumentCollection.PdfDocuments, results, cancellationToken)
            };

            foreach (var path in pdfPaths)
            {
                tasks.Add(ExtractTextFromPdfFileAsync(path, results, cancellationToken));
            }

            foreach (var path in imagePaths)
            {
                tasks.Add(ExtractTextFromImageFileAsync(path, results, cancellationToken));
            }

            // PDF file failures are caught and turned into results, but exceptions from image
            // files or from the in-memory collection are not caught on their way here, so they
            // fault this await.
            await Task.WhenAll(tasks).ConfigureAwait(false);

            return results.ToList();
        }

        private async Task ExtractTextFromImageFileAsync(
            string imagePath,
            ConcurrentBag<TextRecognitionResult> textRecognitionResults,
            CancellationToken? cancellationToken)
        {
            // The whole file is read synchronously into memory before the request is built.
            var imageBytes = File.ReadAllBytes(imagePath);
            var ocrDetail = await ExtractTextFromImageAsync(imageBytes, cancellationToken).ConfigureAwait(false);

            textRecognitionResults.Add(new TextRecognitionResult
            {
                SourceIdentifier = imagePath,
                OverallSuccess = ocrDetail.Success,
                OcrDetails = new List<OcrDetail> { ocrDetail },
                SummaryErrorMessage = ocrDetail.ErrorMessage,
                TotalUsage = ocrDetail.Usage
            });
        }

        private async Task ProcessDocumentCollection(
            List<PdfDocument> pdfDocuments,
            ConcurrentBag<TextRecognitionResult> textRecognitionResults,
            CancellationToken? cancellationToken)
        {
            var tasks = new List<Task>();
            foreach (var pdfDocument in pdfDocuments)
            {
                tasks.Add(ExtractTextFromPdfDocument(pdfDocument, textRecognitionResults, cancellationToken));
            }

            await Task.WhenAll(tasks).ConfigureAwait(false);
        }

        private async Task ExtractTextFromPdfFileAsync(
            string pdfPath,
            ConcurrentBag<TextRecognitionResult> textRecognitionResults,
            CancellationToken? cancellationToken)
        {
            try
            {
                // The document is opened from its path and disposed when this method ends.
                // Documents in the in-memory collection are not disposed here.
                using var document = new Document(pdfPath);
                var result = await ExtractTextFromPdfDocument(document, cancellationToken).ConfigureAwait(false);
                // The inner extraction leaves SourceIdentifier unset, so the caller stamps it with
                // the file path.
                result.SourceIdentifier = pdfPath;
                textRecognitionResults.Add(result);
            }
            catch (Exception exception)
            {
                // Any exception, including cancellation, becomes a failed result that has the
                // message but no OcrDetails and no usage.
                textRecognitionResults.Add(new TextRecognitionResult
                {
                    SourceIdentifier = pdfPath,
                    OverallSuccess = false,
                    SummaryErrorMessage = exception.Message
                });
            }
        }

        private async Task ExtractTextFromPdfDocument(
            PdfDocument pdfDocument,
            ConcurrentBag<TextRecognitionResult> textRecognitionResults,
            CancellationToken? cancellationToken)
        {
            var result = await ExtractTextFromPdfDocument(pdfDocument.Document, cancellationToken).ConfigureAwait(false);
            // The collection entry's Name identifies the result instead of a file path.
            result.SourceIdentifier = pdfDocument.Name;
            textRecognitionResults.Add(result);
        }

        private async Task<TextRecognitionResult> ExtractTextFromPdfDocument(
            Document document,
            CancellationToken? cancellationToken)
        {
            // All pages are submitted at once with no limit, so a 40-page PDF issues 40 concurrent
            // completion requests.
            var ocrDetails = new ConcurrentBag<OcrDetail>();
            var ocrDetailList = new List<OcrDetail>();
            var tasks = new List<Task>();
            foreach (var page in document.Pages)
            {
                tasks.Add(ExtractOcrDetailFromPdfPage(page, ocrDetails, cancellationToken));
            }

            await Task.WhenAll(tasks).ConfigureAwait(false);

            var totalUsage = new Usage();
            bool overallSuccess = true;
            // The message starts as null. C# string concatenation treats null as empty, so a
            // single failure on page 3 yields "Page 3: <error>" followed by a newline, and a fully
            // successful document keeps null.
            string? summaryErrorMessage = null;

            foreach (var ocrDetail in ocrDetails)
            {
                ocrDetailList.Add(ocrDetail);
                // A response without usage adds nothing, so the totals count only the pages that
                // reported tokens.
                if (ocrDetail.Usage != null)
                {
                    totalUsage.PromptTokens += ocrDetail.Usage.PromptTokens;
                    totalUsage.CompletionTokens += ocrDetail.Usage.CompletionTokens;
                    totalUsage.TotalTokens += ocrDetail.Usage.TotalTokens;
                }

                if (!ocrDetail.Success)
                {
                    overallSuccess = false;
                    summaryErrorMessage += $"Page {ocrDetail.PageNumber}: {ocrDetail.ErrorMessage}{Environment.NewLine}";
                }
            }

            // The bag yields details in no fixed order, so they are sorted with OcrDetail's
            // default comparison before being returned.
            ocrDetailList.Sort();

            return new TextRecognitionResult
            {
                OcrDetails = ocrDetailList,
                OverallSuccess = overallSuccess,
                SummaryErrorMessage = summaryErrorMessage,
                TotalUsage = totalUsage
            };
        }

        private async Task ExtractOcrDetailFromPdfPage(
            Page page,
            ConcurrentBag<OcrDetail> ocrDetails,
            CancellationToken? cancellationToken)
        {
            // A new device is created for each page call, with the resolution taken from the
            // options.
            var imageDevice = new JpegDevice(new Resolution(_options.Resolution));

            using var stream = new MemoryStream();
            // The page is rendered into the memory stream, and ToArray copies out the encoded
            // bytes for upload.
            imageDevice.Process(page, stream);

            var ocrDetail = await ExtractTextFromImageAsync(stream.ToArray(), cancellationToken).ConfigureAwait(false);
            // This overwrites the default page number of 1 that ExtractTextFromImageAsync assigns.
            ocrDetail.PageNumber = page.Number;
            ocrDetails.Add(ocrDetail);
        }

        private async Task<OcrDetail> ExtractTextFromImageAsync(
            byte[] imageBytes,
            CancellationToken? cancellationToken)
        {
            // The bytes are embedded inline as a data URI. The MIME type is always image/jpeg,
            // including for image files read from disk.
            var base64 = Convert.ToBase64String(imageBytes);
            var dataUri = $"data:image/jpeg;base64,{base64}";

            // The request has a system message, then a user message that carries the instruction
            // text and the image with its detail level. Sampling and token limits come straight
            // from the options.
            var response = await _client.CreateCompletionAsync(
                new CompletionCreateRequest
                {
                    Model = _options.Model,
                    Messages = new List<ChatMessage>
                    {
                        ChatMessage.FromSystem(_options.SystemInstructions),
                        new ChatMessage
                        {
                            Role = "user",
                            Content = new List<MessageContentRequest>
                            {
                                MessageContentRequest.CreateTextContent(_options.UserInstructions),
                                MessageContentRequest.CreateImageUrlContent(dataUri, GetDetailValue(_options.Detail))
                            }
                        }
                    },
                    Temperature = _options.Temperature,
                    TopP = _options.TopP,
                    MaxCompletionTokens = _options.MaxCompletionTokens,
                },
                cancellationToken).ConfigureAwait(false);

            string? text = null;
            // Text is taken only from the first choice, and only when the call succeeded and
            // returned at least one choice. Otherwise it stays null.
            if (response.IsSuccessful && response.Choices.Count > 0)
            {
                text = response.Choices[0].Message.Content;
            }

            // PageNumber defaults to 1, so a standalone image file reports as page 1.
            var ocrDetail = new OcrDetail
            {
                PageNumber = 1,
                ExtractedText = text,
                Success = response.IsSuccessful,
                Usage = response.Usage
            };

            if (!response.IsSuccessful)
            {
                // The client's error message is preferred, and the HTTP reason phrase is used only
                // when that message is null.
                ocrDetail.ErrorMessage = response.ErrorMessage == null
                    ? response.ReasonPhrase
                    : response.ErrorMessage;
            }

            return ocrDetail;
        }

        /// <summary>
        /// Converts the Detail setting into the string sent with the image content.
        /// </summary>
        private string GetDetailValue(Detail detail)
        {
            switch (detail)
            {
                case Detail.Low:
                    return "low";
                case Detail.High:
                    return "high";
                default:
                    // Any value other than Low or High is sent as "auto".
                    return "auto";
            }
        }

        /// <summary>
        /// Gets a value indicating whether the copilot has a context; always <c>false</c>.
        /// </summary>
        public bool HasContext => false;
    }
}
