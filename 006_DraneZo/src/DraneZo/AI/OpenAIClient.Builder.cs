using DraneZo.Text;
using System.Text;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Net.Http.Headers;
using System;
using System.Threading.Tasks;
using System.Linq;
using DraneZo.AI;
using System.Threading;
using System.Diagnostics.CodeAnalysis;

namespace DraneZo.AI;

/// <summary>
/// Client for interacting with OpenAI and Azure OpenAI Assistants APIs.
/// Provides methods for creating and managing assistant threads, uploading files,
/// managing vector stores, and sending messages with attachments for processing.
/// </summary>
public partial class OpenAIClient : AIClientBase, IOpenAIClient
{
    /// <summary>
    /// Builder for creating an instance of <see cref="OpenAIClient"/>.
    /// Implements the Builder pattern for flexible configuration of OpenAI client settings.
    /// </summary>
    /// <remarks>
    /// <para><b>Usage Pattern:</b> Create a builder with your API key, configure optional settings
    /// (API version, base domain), then build the client using the Build() method.</para>
    /// 
    /// <para><b>Example - Standard OpenAI:</b></para>
    /// <code>
    /// var client = new OpenAIClient.Builder("sk-...")
    ///     .WithApiVersion("v1")
    ///     .Build();
    /// </code>
    /// 
    /// <para><b>Example - Azure OpenAI:</b></para>
    /// <code>
    /// var client = new OpenAIClient.Builder("your-azure-key")
    ///     .WithBaseDomain("your-resource.openai.azure.com/openai/deployments/your-deployment/")
    ///     .WithApiVersion("2023-09-01-preview")
    ///     .Build();
    /// </code>
    /// </remarks>
    public class Builder
    {
        /// <summary>
        /// Internal hook that lets a caller supply the HttpClient; when never called, Build passes
        /// null, so the client constructor must decide what a null HttpClient means.
        /// </summary>
        internal OpenAIClient.Builder SetHttpClient(HttpClient client)
        {
            httpClient = client;
            return this;
        }

        /// <summary>
        /// Holds every setting given to the builder; Build hands this same instance to the client,
        /// so calls made on the builder after Build still write into it.
        /// </summary>
        private readonly ClientOptionsBuilder options;
        private HttpClient httpClient;

        /// <summary>
        /// Initializes a new instance of the <see cref="Builder"/> class with the specified API key.
        /// </summary>
        /// <param name="apiKey">
        /// The API key for authenticating requests to OpenAI or Azure OpenAI.
        /// For OpenAI: Your OpenAI API key (starts with "sk-")
        /// For Azure OpenAI: Your Azure OpenAI resource key
        /// </param>
        public Builder(string apiKey)
        {
            // The key is stored in the constructor, so every client built from this builder
            // carries a key, whatever the later chained calls set.
            ClientOptionsBuilder builderOptions = new ClientOptionsBuilder();
            builderOptions.SetValue(apiKey);
            options = builderOptions;
        }

        /// <summary>
        /// Sets the API version to use for requests.
        /// For OpenAI, use "v1" (default). For Azure OpenAI, use version like "2023-09-01-preview".
        /// </summary>
        /// <param name="apiVersion">The API version string.</param>
        /// <returns>This builder instance for chaining other configuration methods.</returns>
        public OpenAIClient.Builder WithApiVersion(string apiVersion)
        {
            // No check is made here; the value goes straight into the options, and calling it
            // again simply overwrites the earlier version.
            options.SetTitle(apiVersion);
            return this;
        }
        
        /// <summary>
        /// Sets the base API domain URL. Required for Azure OpenAI deployments.
        /// For standard OpenAI, this is ignored as the default URL is used.
        /// </summary>
        /// <param name="baseDomain">
        /// For Azure OpenAI: Your resource endpoint (e.g., "your-resource.openai.azure.com/openai/deployments/your-deployment/")
        /// For OpenAI: Leave default or use standard OpenAI endpoint
        /// </param>
        /// <returns>This builder instance for chaining other configuration methods.</returns>
        public OpenAIClient.Builder WithBaseDomain(string baseDomain)
        {
            // Stored as given, with no scheme or slash checks, so the value has to match the form
            // the client expects when it builds request URLs.
            options.WriteName(baseDomain);
            return this;
        }

        /// <summary>
        /// Optional: Sets the OpenAI Project ID. 
        /// 
        /// In modern "Service-account/Project" mode (keys like sk-proj-… scoped to one project),
        /// this is REQUIRED and cannot be omitted.
        /// 
        /// For legacy user-OAuth tokens (sk-… issued from a personal sign-in flow), this is OPTIONAL.
        /// </summary>
        /// <param name="projectId">The unique identifier (e.g., proj_12345) for your OpenAI project.</param>
        /// <returns>This builder instance for chaining other configuration methods.</returns>
        public OpenAIClient.Builder WithProject(string? projectId)
        {
            // Null is accepted, so a project that was set earlier can be cleared by passing null.
            options.SetSource(projectId);
            return this;
        }

        /// <summary>
        /// Optional: Sets the OpenAI Organization ID. 
        /// 
        /// Typically used when the authenticated user or service account belongs to multiple organizations.
        /// If omitted and only one organization is associated with the credentials, OpenAI will use that by default.
        /// </summary>
        /// <param name="organizationId">The unique identifier (e.g., org_12345) for your OpenAI organization.</param>
        /// <returns>This builder instance for chaining other configuration methods.</returns>
        public OpenAIClient.Builder WithOrganization(string? organizationId)
        {
            // Null is accepted here too, which lets the organization be left unset or cleared.
            options.SetUrl(organizationId);
            return this;
        }

        
        /// <summary>
        /// Builds and returns a configured <see cref="OpenAIClient"/> instance.
        /// </summary>
        /// <returns>A new <see cref="OpenAIClient"/> configured with the specified settings.</returns>
        public OpenAIClient Build() => new OpenAIClient(options, httpClient);
    }

    /// <summary>
    /// Retrieves an existing message thread from the OpenAI Assistants API.
    /// </summary>
    /// <param name="threadId">The ID of the thread to retrieve.</param>
    /// <param name="cancellationToken">Cancellation token for async operation.</param>
    /// <returns>A <see cref="ThreadResponse"/> describing the thread.</returns>
    public async Task<ThreadResponse> GetThreadAsync(string threadId, CancellationToken? cancellationToken = null)
    {
        // Checked before any argument validation so that a disposed client fails the same way
        // whatever is passed in.
        AssertDisposed();
        // A blank id would turn the request path into the thread collection itself, so it is
        // rejected before any request is made.
        FileExtensionChecker.ValidateNotBlank(threadId, StringDecoder2.GetString(1581214730));
        // The second lambda gives HandleRequestAsync the same path suffix as the request, so the
        // URL it works with matches the one actually called.
        return await HandleRequestAsync<ThreadResponse>(async () =>
        {
            // GetFromJsonAsync throws on a non-success status instead of returning null, leaving
            // error handling to HandleRequestAsync.
            return await _client.GetFromJsonAsync<ThreadResponse>(
                $"{_threadUrl}/{threadId}",
                cancellationToken ?? default);
        },
        url => $"{url}/{threadId}", cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Sends an HTTP POST request to add a file to an existing vector store.
    /// The vector store enables semantic search and retrieval of document content.
    /// </summary>
    /// <param name="vectorStoreId">The ID of the vector store receiving the file.</param>
    /// <param name="request">The file create request containing file_id and optional attributes.</param>
    /// <param name="cancellationToken">Cancellation token for async operation.</param>
    /// <returns>A <see cref="VectorStoreFileResponse"/> containing the vector store file creation details and status.</returns>
    public async Task<VectorStoreFileResponse> CreateVectorStoreFileAsync(
        string vectorStoreId,
        VectorStoreFileCreateRequest request,
        CancellationToken? cancellationToken = null)
    {
        // Same order as GetThreadAsync: the disposal check first, then the argument checks.
        AssertDisposed();
        // A blank id would produce a "//files" path; the request body itself is not checked and is
        // sent as given.
        FileExtensionChecker.ValidateNotBlank(vectorStoreId, nameof(vectorStoreId));
        return await HandleRequestAsync<VectorStoreFileResponse>(async () =>
        {
            // Unlike GetFromJsonAsync, PostAsJsonAsync does not throw on an error status, so the
            // status is checked before the body reaches the deserializer below.
            using HttpResponseMessage response = await _client.PostAsJsonAsync(
                $"{_vectorStoresUrl}/{vectorStoreId}/files",
                request,
                cancellationToken ?? default);
            response.EnsureSuccessStatusCode();
            // The same token serves both the send and the body read, so one cancellation stops
            // either step.
            return await response.Content.ReadFromJsonAsync<VectorStoreFileResponse>(cancellationToken ?? default);
        },
        url => $"{url}/{vectorStoreId}/files", cancellationToken).ConfigureAwait(false);
    }
}
