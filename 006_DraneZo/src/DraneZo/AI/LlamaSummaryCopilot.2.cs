/*
 * Builds one chat-completion request for a Llama client from the configured options and returns
 * the model's reply as the summary text. The request holds an optional system message, then the
 * summary prompt, then the messages made from the configured documents. The save and document
 * methods each call GetSummaryAsync first and pass the text to SummaryOutput. Options are read
 * from the same object on every call, and nothing is cached, so each call sends a new request.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace DraneZo.AI;

public class LlamaSummaryCopilot : ISummaryCopilot, IAICopilot
{
    private readonly ILlamaClient _client;
    private readonly LlamaSummaryCopilotOptions _opts;

    public LlamaSummaryCopilot(ILlamaClient client, ISummaryCopilotOptions<LlamaSummaryCopilotOptions> options)
    {
        _client = client;
        _opts = options.GetOptions();
    }

    /// <summary>
    /// Sets only the options; _client is left null by this constructor.
    /// </summary>
    internal LlamaSummaryCopilot(ISummaryCopilotOptions<LlamaSummaryCopilotOptions> options)
    {
        _opts = options.GetOptions();
    }

    
    /// <summary>
    /// With no format given, the summary is saved as a PDF.
    /// </summary>
    public async Task SaveSummaryAsync(string outputFileName, CancellationToken? cancellationToken = null) => await SaveSummaryAsync(outputFileName, SaveFormat.Pdf, cancellationToken).ConfigureAwait(false);

    public async Task SaveSummaryAsync(
        string outputFileName,
        SaveFormat saveFormat,
        CancellationToken? cancellationToken = null)
    {
        var text = await GetSummaryAsync(cancellationToken).ConfigureAwait(false);

        await SummaryOutput.SaveSummaryAsync(
            text,
            outputFileName,
            saveFormat,
            cancellationToken).ConfigureAwait(false);
    }

    public async Task<Document> GetSummaryDocumentAsync(CancellationToken? cancellationToken = null)
    {
        var text = await GetSummaryAsync(cancellationToken).ConfigureAwait(false);
        // Passing null for the page info lets SummaryOutput choose the page settings.
        return SummaryOutput.CreateSummaryDocument(text, null);
    }

    public async Task<Document> GetSummaryDocumentAsync(PageInfo pageInfo, CancellationToken? cancellationToken = null)
    {
        var text = await GetSummaryAsync(cancellationToken).ConfigureAwait(false);
        return SummaryOutput.CreateSummaryDocument(text, pageInfo);
    }

    public async Task<string> GetSummaryAsync(CancellationToken? cancellationToken = null)
    {
        var chatRequest = new LlamaChatCompletionRequest
        {
            Model = _opts.Model,
            MaxTokens = _opts.MaxCompletionTokens,
            Temperature = _opts.Temperature,
            Messages = new List<ChatMessage>()
        };

        // Only a null value skips the system message, so an empty string is still sent. It must be
        // added before the prompt so it comes first in the message list.
        if (_opts.SystemInstructions != null)
        {
            chatRequest.Messages.Add(ChatMessage.FromSystem(_opts.SystemInstructions));
        }

        chatRequest.Messages.Add(ChatMessage.FromUser(_opts.SummaryPrompt));
        var messages = chatRequest.Messages;
        // The documents are loaded again on every call and added after the prompt, so changes to
        // the collection show up in the next request.
        var documents = await DocumentTextLoader.CreateChatMessageDocumentsAsync(_opts.DocumentCollection, cancellationToken).ConfigureAwait(false);
        messages.AddRange(documents);

        var response = await _client.CreateCompletionAsync(chatRequest, cancellationToken).ConfigureAwait(false);

        // A failed response becomes an AICopilotException that carries the client's error message
        // plus a default note.
        if (!response.IsSuccessful)
        {
            throw new AICopilotException(MessageFormatter.AppendDefaultNote(response.ErrorMessage));
        }

        // When Choices is null, the lifted comparison null > 0 is false, so the result is an empty
        // string rather than an exception. Only the first choice is used.
        return response.Choices?.Count > 0
            ? response.Choices[0].Message.Content
            : string.Empty;
    }

    public bool HasContext => false;
}
