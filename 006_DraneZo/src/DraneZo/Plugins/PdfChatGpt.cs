using DraneZo.Text;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace DraneZo.Plugins
{
    /// <summary>
    /// Represents a plugin for processing PDF documents using ChatGPT.
    /// </summary>
    public sealed class PdfChatGpt : IPlugin, IDisposable
    {
        /// <summary>
        /// The HTTP client used to send requests.
        /// </summary>
        private HttpClient httpClient;

        /// <summary>
        /// Represents a cancellation token.
        /// </summary>
        private CancellationToken cancellationToken;

        /// <summary>
        /// Constructor for PdfChatGpt class.
        /// </summary>
        public PdfChatGpt()
        {
            // Default client; SetHttpClient can replace it, and Dispose releases neither.
            httpClient = new HttpClient();
            // No cancellation until SetCancellationToken supplies a token.
            cancellationToken = CancellationToken.None;
        }

        /// <summary>
        /// Process the options asynchronously.
        /// </summary>
        /// <param name="options">The plugin options.</param>
        /// <returns>A task representing the asynchronous operation. The task result is a <see cref="ResultContainer"/>.</returns>
        public async Task<ResultContainer> ProcessAsync(IPluginOptions options)
        {
            // Null is reported as ArgumentException, not ArgumentNullException.
            if (options == null)
            {
                throw new ArgumentException("Options cannot be null.", nameof(options));
            }
            else if (options is PdfChatGptRequestOptions)
            {
                // Only request options are handled; plain PdfChatGptOptions end at the throw
                // below.
                return await ProcessAsync(options as PdfChatGptRequestOptions);
            }

            throw new InvalidOperationException("Unsupported options.");
        }

        /// <summary>
        /// Synchronous processing is not supported by this plugin.
        /// </summary>
        /// <param name="options">The options to be processed.</param>
        /// <returns>A result container.</returns>
        public ResultContainer Process(IPluginOptions options)
        {
            // Callers must use ProcessAsync; this plugin has no blocking path.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Sets the cancellation token used for requests.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        public void SetCancellationToken(CancellationToken cancellationToken)
        {
            this.cancellationToken = cancellationToken;
        }

        /// <summary>
        /// Sets the HTTP client used for requests.
        /// </summary>
        /// <param name="client">The HTTP client.</param>
        internal void SetHttpClient(HttpClient client)
        {
            this.httpClient = client;
        }

        /// <summary>
        /// Asynchronously processes the given ChatRequest by calling the ChatGPT API and returning the result.
        /// </summary>
        /// <param name="options">The ChatRequest object containing the query, messages, stream input, and configuration for processing.</param>
        /// <returns>A Task representing the asynchronous operation. The task result is a ResultContainer containing the processed ChatResponse.</returns>
        private async Task<ResultContainer> ProcessAsync(PdfChatGptRequestOptions options)
        {
            ResultContainer result = new ResultContainer();
            ChatCompletionRequest request = this.CreateChatCompletionRequest(options);
            // The web call comes first, so a failed call writes no output file.
            var chatCompletion = await new ChatGptClient(options.ApiKey, options.ApiUrl, request, this.httpClient, this.cancellationToken).GetChatCompletionAsync();
            // Null when no outputs are set; then only the object result is returned.
            Stream output = options.GetOutputStream(0);
            try
            {
                if (output != null)
                {
                    using Document document = this.ProcessChatCompletion(chatCompletion.Choices);
                    document.Save(output);
                    // Must follow Save so a stream result holds the written document.
                    PdfChatGpt.ProcessResult(result, options, output, 0);
                }
            }
            finally
            {
                if (output != null && options.Outputs[0].DataType != DataType.Stream)
                {
                    output.Dispose();
                }
            }
            // The raw reply is always added last, after any file or stream result.
            result.ResultCollection.Add(new ObjectResult(chatCompletion));
            return result;
        }

        /// <summary>
        /// Creates a ChatCompletionRequest using the given options.
        /// </summary>
        /// <param name="options">The options used to create the ChatCompletionRequest.</param>
        /// <returns>A ChatCompletionRequest object.</returns>
        /// <exception cref="ArgumentException">If both Messages and Query are empty and there is no input stream.</exception>
        private ChatCompletionRequest CreateChatCompletionRequest(PdfChatGptRequestOptions options)
        {
            ChatCompletionRequest request = new ChatCompletionRequest()
            {
                Model = options.Model,
                Messages = new List<Message>()
            };

            // Checked before anything is added, so a request with no content never reaches the
            // service.
            if (PdfChatGpt.BothMessagesAndQueryAreEmpty(options))
            {
                throw new ArgumentException("Unsaved document messages and query cannot be null simultaneously.");
            }

            if (!string.IsNullOrEmpty(options.Query))
            {
                // The system prompt is added only together with a query, and it comes first.
                request.Messages.Add(new Message() { Role = Role.System, Content = "You are a helpful assistant." });
                request.Messages.Add(new Message() { Role = Role.User, Content = options.Query });
            }

            // Caller messages follow the query and come before the document text, so the service
            // sees them in that order.
            request.Messages.AddRange(options.Messages);

            // Each input document becomes one user message, in input order.
            request.Messages.AddRange(this.GetInputMessages(options));
            // A null MaxTokens is passed on unchanged.
            request.MaxTokens = options.MaxTokens;
            request.N = options.NumberOfChoices;
            request.Temperature = options.Temperature;

            return request;
        }

        /// <summary>
        /// Determines whether both messages and queries are empty in the given options.
        /// </summary>
        /// <param name="options">The options to check.</param>
        /// <returns>True if both the messages and queries are empty; otherwise, false.</returns>
        private static bool BothMessagesAndQueryAreEmpty(PdfChatGptRequestOptions options)
        {
            // Opening every input only to count them; a file input is opened here and again in
            // GetInputMessages.
            return options.Messages.Count == 0 && string.IsNullOrEmpty(options.Query) && (options.GetInputStreams().Length == 0);
        }

        /// <summary>
        /// Retrieves the input messages from the provided options.
        /// </summary>
        /// <param name="options">The options containing the input streams.</param>
        /// <returns>An enumerable collection of input messages.</returns>
        private IEnumerable<Message> GetInputMessages(PdfChatGptRequestOptions options)
        {
            var messages = new List<Message>();
            foreach (var stream in options.GetInputStreams())
            {
                // Each input is loaded and disposed one at a time, so only its text is kept.
                using var document = new Document(stream);
                document.SetPluginType(PluginType.ChatGpt);
                // The whole text of all pages goes into one message, with no length limit.
                var inputText = this.GetText(document);
                messages.Add(new Message() { Role = Role.User, Content = inputText });
            }

            return messages;
        }

        /// <summary>
        /// Processes a given list of Choices and returns a Document.
        /// </summary>
        /// <param name="choices">The list of Choices to be processed.</param>
        /// <returns>A Document containing the processed Choices.</returns>
        private Document ProcessChatCompletion(List<Choice> choices)
        {
            Document document = new Document();
            document.SetPluginType(PluginType.ChatGpt);
            Page page = document.Pages.Add();
            foreach (var choice in choices)
            {
                // Throws if a choice has no message; an empty choices list gives a single blank
                // page.
                TextFragment content = new TextFragment(choice.Message.Content);
                // The empty fragment puts a blank paragraph between answers.
                TextFragment empty = new TextFragment(string.Empty);
                page.Paragraphs.Add(content);
                page.Paragraphs.Add(empty);
            }

            return document;
        }

        /// <summary>
        /// Extracts text from a given document.
        /// </summary>
        /// <param name="input">The document from which to extract text.</param>
        /// <returns>The extracted text as a string.</returns>
        private string GetText(Document input)
        {
            // Collects the text of every page in document order.
            DraneZo.Text.TextAbsorber absorber = new DraneZo.Text.TextAbsorber();
            absorber.Visit(input);
            return absorber.Text;
        }

        /// <summary>
        /// Processes the result container, PDF options, output stream, and index and generates a corresponding result.
        /// </summary>
        /// <param name="container">The result container.</param>
        /// <param name="pdf">The PDF options.</param>
        /// <param name="outStream">The output stream.</param>
        /// <param name="index">The index.</param>
        private static void ProcessResult(ResultContainer container, PdfChatGptOptions pdf, Stream outStream, int index)
        {
            IOperationResult result = null;
            // Index must exist in Outputs, or this throws.
            IDataSource output = pdf.Outputs[index];

            // Other data types leave result null, and that null is still added.
            switch (output.DataType)
            {
                case DataType.File:
                    result = new FileResult((output as FileDataSource).Path);
                    break;
                case DataType.Stream:
                    result = new StreamResult(outStream);
                    break;
            }

            container.ResultCollection.Add(result);
        }

        /// <summary>
        /// Releases all resources used by the PdfChatGpt instance.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
