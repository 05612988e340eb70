/*
 * Runs an assistant conversation session. On the first run it prepares an OpenAIContext, either
 * restored from a JSON backup through the client or created anew, then starts runs for the
 * context's assistant using token limits and truncation from the options. The initialized flag
 * controls three things: whether the context is prepared before a run, whether uploads happen, and
 * what CancelRunAsync hands to the client. The Create helpers record each new id in the shared
 * context, and the assistant reads the vector store id, so the vector store must exist before the
 * assistant.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using DraneZo.AI;

internal sealed partial class AssistantSession : IThreadClient
{
    private readonly IDocumentIndexer indexer;
    private readonly IOpenAiClient client;
    private readonly IAssistantService assistantService;
    private readonly OpenAIChatCopilotOptions options;
    /// <summary>
    /// False until a context is in place; CancelRunAsync sets it back to false, so the next run
    /// prepares the context again.
    /// </summary>
    private bool initialized;
    /// <summary>
    /// Set in the constructor, so GetContext returns an empty context until a restore replaces it.
    /// </summary>
    private OpenAIContext? context;

    internal AssistantSession(IDocumentIndexer indexer, IOpenAiClient client, IAssistantService assistantService, OpenAIChatCopilotOptions options)
    {
        this.options = options;
        this.indexer = indexer;
        this.client = client;
        this.assistantService = assistantService;
        SetContext(new OpenAIContext());
    }

    private OpenAIContext GetContext()
    {
        return context;
    }

    private void SetContext(OpenAIContext context)
    {
        this.context = context;
    }

    /// <summary>
    /// Prepares the context lazily, then starts a run with the messages added to the thread.
    /// </summary>
    public async Task<string> CreateRunAsync(List<ThreadMessageCreateRequest> messages, CancellationToken? cancellationToken)
    {
        if (!initialized)
        {
            await EnsureContextAsync(cancellationToken).ConfigureAwait(false);
        }

        // AssistantId is taken as non-null, so the context must already hold an assistant id.
        var request = new RunCreateRequest
        {
            AssistantId = GetContext().AssistantId!,
            MaxPromptTokens = options.MaxPromptTokens,
            MaxCompletionTokens = options.MaxCompletionTokens,
            TruncationStrategy = options.TruncationStrategy,
            AdditionalMessages = messages
        };

        return await assistantService.CreateRunAsync(request, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Before initialization the upload is skipped without error.
    /// </summary>
    public async Task UploadFileAsync(string filePath, CancellationToken? cancellationToken)
    {
        if (initialized)
        {
            await client.UploadFileAsync(filePath, GetContext(), cancellationToken).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// When initialized, this hands the live context to the client and clears the flag. Otherwise
    /// it passes the backup file path, but only if that file exists.
    /// </summary>
    public async Task CancelRunAsync(CancellationToken? cancellationToken)
    {
        if (initialized)
        {
            await client.SetContext(GetContext(), cancellationToken).ConfigureAwait(false);
            initialized = false;
        }
        else if (File.Exists(options.ContextBackupJsonPath))
        {
            await client.SetContext(options.ContextBackupJsonPath, cancellationToken).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// A backup load that returns false throws instead of falling back to creating a fresh context.
    /// A successful load shares the client's context with the assistant service too.
    /// </summary>
    private async Task EnsureContextAsync(CancellationToken? cancellationToken)
    {
        if (options.RestoreContextFromBackup)
        {
            var contextLoaded = await client.LoadContextAsync(options.ContextBackupJsonPath!, cancellationToken).ConfigureAwait(false);
            if (contextLoaded)
            {
                SetContext(client.GetContext());
                assistantService.SetContext(GetContext());
                initialized = true;
            }
            else
            {
                throw new AICopilotException(StringDecoder2.GetString(1581214996));
            }
        }
        else
        {
            await CreateContextAsync(cancellationToken).ConfigureAwait(false);
        }
    }

    private async Task CreateThreadAsync(CancellationToken? cancellationToken)
    {
        await assistantService.CreateThreadAsync(new ThreadCreateRequest(), cancellationToken).ConfigureAwait(false);
        // The id is read back from the service's current thread, so it must come right after the
        // awaited create.
        GetContext().ThreadId = assistantService.GetThread().Id;
    }

    private async Task CreateVectorStoreAsync(CancellationToken? cancellationToken)
    {
        // Uses the file ids already in the context. The store expires the configured number of
        // days after the anchor.
        await assistantService.CreateVectorStoreAsync(new VectorStoreCreateRequest
        {
            Name = options.AssistantName,
            FileIds = GetContext().FileIds!,
            ExpiresAfter = new ExpiresAfter
            {
                Anchor = StringDecoder2.GetString(1581214985),
                Days = options.VectorStoreExpireDays
            }
        }, cancellationToken).ConfigureAwait(false);
        GetContext().VectorStoreId = assistantService.GetVectorStore().Id;
    }

    private async Task CreateAssistantAsync(CancellationToken? cancellationToken)
    {
        // The only tool is file search, limited to this session's vector store.
        await assistantService.CreateAssistantAsync(new AssistantCreateRequest
        {
            Model = options.Model,
            Name = options.AssistantName,
            Instructions = options.SystemInstructions,
            Tools = new List<Tool> { Tool.FileSearch },
            ToolResources = new ToolResources
            {
                FileSearch = new FileSearch
                {
                    VectorStoreIds = new List<string> { GetContext().VectorStoreId! }
                }
            }
        }, cancellationToken).ConfigureAwait(false);
        GetContext().AssistantId = assistantService.GetAssistant().Id;
    }
}
