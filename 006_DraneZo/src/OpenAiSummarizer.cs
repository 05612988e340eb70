/*
 * Summarises a document collection through an assistant service by running a fixed sequence of
 * awaited steps. It uploads the collection to get file ids, then creates a thread that carries the
 * summary prompt. It then builds a vector store from those files, creates an assistant with file
 * search, and returns the result of a run. The fileIds field passes the upload result to the
 * vector-store step. Later steps read the vector store and assistant ids from the service rather
 * than from the preceding calls. Any failure in the sequence is rethrown as an
 * InvalidOperationException whose message comes from the options.
 */
using DraneZo.AI;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

internal sealed class OpenAiSummarizer : IDocumentClassifier
{
    private readonly string summaryPrompt;
    private readonly IDocumentIndexer indexer;
    private readonly IAssistantService assistantService;
    private readonly OpenAISummaryCopilotOptions options;
    private List<string> fileIds;

    internal OpenAiSummarizer(IDocumentIndexer a, IAssistantService b, OpenAISummaryCopilotOptions c)
    {
        options = c;
        indexer = a;
        assistantService = b;
        // A null, empty or whitespace prompt in the options falls back to a built-in default
        // prompt.
        summaryPrompt = string.IsNullOrWhiteSpace(c.SummaryPrompt) ? StringDecoder2.GetString(1581212659) : c.SummaryPrompt;
        fileIds = new List<string>();
    }

    public async Task<string> ClassifyAsync(DocumentCollection a, CancellationToken? b)
    {
        try
        {
            // Each call replaces the stored file ids with those from this upload.
            fileIds = await assistantService.__nd8ffe180f506f5f20046dd18(a).ConfigureAwait(continueOnCapturedContext: false);

            await CreateThreadAsync(b).ConfigureAwait(continueOnCapturedContext: false);

            await CreateVectorStoreAsync(b).ConfigureAwait(continueOnCapturedContext: false);

            await CreateAssistantAsync(b).ConfigureAwait(continueOnCapturedContext: false);

            return await RunAsync(b).ConfigureAwait(continueOnCapturedContext: false);
        }
        catch (Exception ex)
        {
            // Because every Exception is caught, cancellation is also rethrown in this wrapped
            // form. The original exception is kept as the inner exception.
            throw new InvalidOperationException(options.GetExceptionMessage(ex), ex);
        }
    }

    private async Task CreateThreadAsync(CancellationToken? a)
    {
        // The thread starts with one user message holding the summary prompt, and its file search
        // uses the vector store id the service currently holds.
        await assistantService.CreateThreadAsync(new ThreadCreateRequest
        {
            Messages = [ThreadMessageCreateRequest.FromUser().WithContent(MessageContentRequest
            .CreateTextContent(summaryPrompt))],
            ToolResources = new ToolResources
            {
                FileSearch = new FileSearch
                {
                    VectorStoreIds = [assistantService.GetVectorStore().Id]
                }
            }
        }, a).ConfigureAwait(continueOnCapturedContext: false);
    }

    private async Task CreateVectorStoreAsync(CancellationToken? a)
    {
        // The store is named after the assistant, holds the uploaded files and is set to expire
        // one day after the given anchor.
        await assistantService.CreateVectorStoreAsync(new VectorStoreCreateRequest
        {
            Name = options.AssistantName,
            FileIds = fileIds,
            ExpiresAfter = new ExpiresAfter
            {
                Anchor = StringDecoder2.GetString(1581214985),
                Days = 1
            }
        }, a).ConfigureAwait(continueOnCapturedContext: false);
    }

    private async Task CreateAssistantAsync(CancellationToken? a)
    {
        // File search is the only tool given to the assistant.
        await assistantService.CreateAssistantAsync(new AssistantCreateRequest
        {
            Model = options.Model,
            Instructions = options.SystemInstructions,
            Tools = [Tool.FileSearch]
        }, a).ConfigureAwait(continueOnCapturedContext: false);
    }

    private async Task<string> RunAsync(CancellationToken? a)
    {
        // The run targets the assistant id recorded by the service and caps prompt and completion
        // tokens with the values from the options.
        RunCreateRequest m1 = new()
        {
            AssistantId = assistantService.GetAssistant().Id,
            MaxPromptTokens = options.MaxPromptTokens,
            MaxCompletionTokens = options.MaxCompletionTokens
        };

        return await assistantService.CreateRunAsync(m1, a).ConfigureAwait(continueOnCapturedContext: false);
    }
}
