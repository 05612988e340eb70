using System;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using DraneZo.AI.Extensions;

namespace DraneZo.AI
{
    /// <summary>
    /// This class implements a service for interacting with the Llama AI model.
    /// </summary>
    public class LlamaClient : AIClientBase, ILlamaClient, ISummaryClient<LlamaSummaryCopilotOptions>
    {
        private readonly RequestTracker _requestTracker;

        private LlamaClient(ClientOptions options, HttpClient httpClient = null) : base(httpClient)
        {
            // The options are read only here and the client keeps no reference to them, so builder
            // changes after Build never reach this instance. BaseAddress must be an absolute URI,
            // because new Uri throws on null or a relative string.
            HttpClient.BaseAddress = new Uri(options.BaseAddress);
            // The key goes into the default headers, so every request sent through this HttpClient
            // carries it.
            HttpClient.DefaultRequestHeaders.Add("Authorization", AuthHeaders.Bearer.Format(options.ApiKey));
            _requestTracker = new RequestTracker();
        }

        /// <summary>
        /// Create a chat completion.
        /// </summary>
        /// <param name="chatCompletionRequest">Request data to send</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <returns>The created chat completion</returns>
        public async Task<LlamaChatCompletionResponse> CreateCompletionAsync(LlamaChatCompletionRequest chatCompletionRequest, CancellationToken? cancellationToken = null)
        {
            // Disposal is checked before the argument, so a disposed client fails the same way
            // whatever it is given. A null request throws AIClientException, not
            // ArgumentNullException.
            AssertDisposed();
            if (chatCompletionRequest == null)
            {
                throw new AIClientException(TextFormatter.FormatText("The chatCompletionRequest argument is required."));
            }

            // The relative path resolves against BaseAddress by URI rules. A base ending in /v1
            // loses the v1 segment, while a base ending in /v1/ gives /v1/chat/completions.
            var response = await HandleRequestAsync<LlamaChatCompletionResponse>(async () => await HttpClient.PostAsJsonAsync<LlamaChatCompletionRequest, LlamaChatCompletionResponse>("chat/completions", chatCompletionRequest, cancellationToken).ConfigureAwait(false), ex => TextFormatter.PrependHeader(ex), cancellationToken).ConfigureAwait(false);
            return response;
        }

        /// <summary>
        /// Builds an instance of <see cref="LlamaClient"/>.
        /// </summary>
        /// <param name="apiKey">The apiKey to use for requests.</param>
        public static Builder CreateWithApiKey(string apiKey)
        {
            return new Builder(apiKey);
        }

        /// <summary>
        /// Gets the instances summary copilot based on this client.
        /// </summary>
        /// <returns>a <see cref="ISummaryCopilot"/> instance based on this client.</returns>
        public ISummaryCopilot GetSummaryCopilot(ISummaryCopilotOptions<LlamaSummaryCopilotOptions> options)
        {
            // Each call returns a new copilot that wraps this client.
            return new LlamaSummaryCopilot(this, options);
        }

        /// <summary>
        /// Provides the builder for the <see cref="LlamaClient"/> class.
        /// </summary>
        /// <remarks>
        /// Don't inherit this class from this class. This class is supposed to be changed with the
        /// new releases.
        /// </remarks>
        public class Builder
        {
            private readonly ClientOptions _options;
            private HttpClient _httpClient;

            /// <summary>
            /// Creates new instance of the builder for the <see cref="LlamaClient"/>.
            /// </summary>
            /// <param name="apiKey">The apiKey to use for requests.</param>
            public Builder(string apiKey)
            {
                ClientOptions options = new ClientOptions();
                options.ApiKey = apiKey;

                _options = options;
            }

            /// <summary>
            /// Assigns a base domain to use.
            /// </summary>
            /// <param name="baseDomain">The base domain to use.</param>
            /// <remarks> Domain where either inference or fine-tune endpoints are hosted.</remarks>
            public Builder WithBaseDomain(string baseDomain)
            {
                _options.BaseAddress = baseDomain;

                return this;
            }

            /// <summary>
            /// Builds an instance of the <see cref="LlamaClient"/>.
            /// </summary>
            public LlamaClient Build()
            {
                // A null HttpClient is passed on when WithHttpClient was not called.
                return new LlamaClient(_options, _httpClient);
            }

            internal Builder WithHttpClient(HttpClient httpClient)
            {
                _httpClient = httpClient;
                return this;
            }
        }
    }
}
