using System;
using System.Collections.Generic;

namespace DraneZo.AI;

/// <summary>
/// Represents configuration options for <see cref="OpenAISummaryCopilot"/>.
/// </summary>
public class OpenAISummaryCopilotOptions : OpenAIAssistantCopilotOptionsBase, ISummaryCopilotOptions<OpenAISummaryCopilotOptions>
{
    private string? _assistantName;
    private string? _summaryPrompt;
    private bool _isEnabled;
    private int? _maxPromptTokens;

    /// <summary>
    /// The constructor is private so instances come only from the Create factories, and every new
    /// instance starts enabled.
    /// </summary>
    private OpenAISummaryCopilotOptions()
    {
        SetEnabled(true);
    }

    /// <summary>
    /// Internal switch read by the copilot; it is not part of the public fluent surface and no With
    /// method changes it.
    /// </summary>
    internal bool IsEnabled()
    {
        return _isEnabled;
    }

    internal void SetEnabled(bool value)
    {
        _isEnabled = value;
    }

    /// <summary>
    /// The maximum number of prompt tokens that may be used over the course of the run.
    /// </summary>
    public int? MaxPromptTokens
    {
        get => _maxPromptTokens;
        set => _maxPromptTokens = value;
    }

    /// <summary>
    /// The summary prompt of the Summary Copilot.
    /// </summary>
    public string? SummaryPrompt
    {
        // A null or empty stored prompt falls back to a built-in default, so the getter never
        // returns null or empty even though the property is declared nullable; assigning ""
        // restores the default.
        get => string.IsNullOrEmpty(_summaryPrompt) ? StringDecoder2.GetString(1581212659) : _summaryPrompt!;
        set => _summaryPrompt = value;
    }

    /// <summary>
    /// The name of the Assistant.
    /// </summary>
    public string? AssistantName
    {
        // Same fallback rule as SummaryPrompt: null or empty yields the built-in default name, so
        // callers always see a usable assistant name.
        get => string.IsNullOrEmpty(_assistantName) ? StringDecoder2.GetString(1581216790) : _assistantName!;
        set => _assistantName = value;
    }

    /// <summary>
    /// Gets the current <see cref="OpenAISummaryCopilotOptions"/>.
    /// </summary>
    /// <returns>This instance of <see cref="OpenAISummaryCopilotOptions"/>.</returns>
    public OpenAISummaryCopilotOptions GetOptions()
    {
        return this;
    }

    /// <summary>
    /// Creates a new instance of <see cref="OpenAISummaryCopilotOptions"/>.
    /// </summary>
    /// <returns>Instance of <see cref="OpenAISummaryCopilotOptions"/>.</returns>
    public static OpenAISummaryCopilotOptions Create()
    {
        return new OpenAISummaryCopilotOptions();
    }

    /// <summary>
    /// Creates a new instance of <see cref="OpenAISummaryCopilotOptions"/> with the specified configuration.
    /// </summary>
    /// <param name="config">Configuration of <see cref="OpenAISummaryCopilotOptions"/>.</param>
    /// <returns>Instance of <see cref="OpenAISummaryCopilotOptions"/> with the specified configuration applied.</returns>
    public static OpenAISummaryCopilotOptions Create(Action<OpenAISummaryCopilotOptions> config)
    {
        var options = new OpenAISummaryCopilotOptions();
        // The callback runs on the fresh instance before it is returned; any exception it throws
        // escapes and no options object is produced.
        config(options);
        return options;
    }

    /// <summary>
    /// Configures <see cref="OpenAISummaryCopilotOptions.Model"/>.
    /// </summary>
    /// <param name="model">The model.</param>
    /// <returns> <see cref="OpenAISummaryCopilotOptions"/>.</returns>
    public OpenAISummaryCopilotOptions WithModel(string model)
    {
        // Fluent setters return the same instance, so calls can be chained and every chain mutates
        // one shared object.
        Model = model;
        return this;
    }

    /// <summary>
    /// Configures <see cref="OpenAISummaryCopilotOptions.Temperature"/>.
    /// </summary>
    /// <param name="temperature">The temperature.</param>
    /// <returns> <see cref="OpenAISummaryCopilotOptions"/>.</returns>
    public OpenAISummaryCopilotOptions WithTemperature(double? temperature)
    {
        Temperature = temperature;
        return this;
    }

    /// <summary>
    /// Configures <see cref="OpenAISummaryCopilotOptions.TopP"/>.
    /// </summary>
    /// <param name="topP">The topP.</param>
    /// <returns> <see cref="OpenAISummaryCopilotOptions"/>.</returns>
    public OpenAISummaryCopilotOptions WithTopP(double? topP)
    {
        TopP = topP;
        return this;
    }

    /// <summary>
    /// Configures <see cref="OpenAISummaryCopilotOptions.MaxPromptTokens"/>.
    /// </summary>
    /// <param name="maxPromptTokens">The maximum number of prompt tokens ued over the course of the run.</param>
    /// <returns> <see cref="OpenAISummaryCopilotOptions"/></returns>
    public OpenAISummaryCopilotOptions WithMaxPromptTokens(int? maxPromptTokens)
    {
        MaxPromptTokens = maxPromptTokens;
        return this;
    }

    /// <summary>
    /// Configures <see cref="OpenAISummaryCopilotOptions.MaxCompletionTokens"/>.
    /// </summary>
    /// <param name="maxCompletionTokens">The maximum number of completion tokens ued over the course of the run.</param>
    /// <returns> <see cref="OpenAISummaryCopilotOptions"/></returns>
    public OpenAISummaryCopilotOptions WithMaxCompletionTokens(int? maxCompletionTokens)
    {
        MaxCompletionTokens = maxCompletionTokens;
        return this;
    }

    /// <summary>
    /// Configures <see cref="OpenAISummaryCopilotOptions.SystemInstructions"/>.
    /// </summary>
    /// <param name="instructions">The instructions.</param>
    /// <returns> <see cref="OpenAISummaryCopilotOptions"/>.</returns>
    public OpenAISummaryCopilotOptions WithInstructions(string? instructions)
    {
        SystemInstructions = instructions;
        return this;
    }

    /// <summary>
    /// Configures <see cref="OpenAISummaryCopilotOptions.SummaryPrompt"/>.
    /// </summary>
    /// <param name="summaryPrompt">The summary prompt.</param>
    /// <returns> <see cref="OpenAISummaryCopilotOptions"/>.</returns>
    public OpenAISummaryCopilotOptions WithSummaryPrompt(string? summaryPrompt)
    {
        SummaryPrompt = summaryPrompt;
        return this;
    }

    /// <summary>
    /// Configures <see cref="OpenAISummaryCopilotOptions.DocumentCollection"/>.
    /// </summary>
    /// <param name="documentCollection">Document collection.</param>
    /// <returns> <see cref="OpenAISummaryCopilotOptions"/>.</returns>
    public OpenAISummaryCopilotOptions WithDocuments(DocumentCollection documentCollection)
    {
        // Replaces the whole collection; documents added earlier through WithDocument or the list
        // overloads are dropped, so call this before the additive methods.
        DocumentCollection = documentCollection;
        return this;
    }

    /// <summary>
    /// Configures <see cref="OpenAISummaryCopilotOptions.DocumentCollection"/>.
    /// </summary>
    /// <param name="textDocument">TextDocument.</param>
    /// <returns> <see cref="OpenAISummaryCopilotOptions"/>.</returns>
    public OpenAISummaryCopilotOptions WithDocument(TextDocument textDocument)
    {
        // Appends to the existing collection instead of replacing it, so repeated calls accumulate
        // and adding the same document twice keeps both entries.
        DocumentCollection.TextDocuments.Add(textDocument);
        return this;
    }

    /// <summary>
    /// Configures <see cref="OpenAISummaryCopilotOptions.DocumentCollection"/>.
    /// </summary>
    /// <param name="textDocuments">Document collection.</param>
    /// <returns> <see cref="OpenAISummaryCopilotOptions"/>.</returns>
    public OpenAISummaryCopilotOptions WithDocuments(List<TextDocument> textDocuments)
    {
        // AddRange throws on a null list, and an empty list leaves the collection unchanged.
        DocumentCollection.TextDocuments.AddRange(textDocuments);
        return this;
    }

    /// <summary>
    /// Configures <see cref="OpenAISummaryCopilotOptions.DocumentCollection"/>.
    /// </summary>
    /// <param name="pdfDocument">PdfDocument.</param>
    /// <returns> <see cref="OpenAISummaryCopilotOptions"/>.</returns>
    public OpenAISummaryCopilotOptions WithDocument(PdfDocument pdfDocument)
    {
        DocumentCollection.PdfDocuments.Add(pdfDocument);
        return this;
    }

    /// <summary>
    /// Configures <see cref="OpenAISummaryCopilotOptions.DocumentCollection"/>.
    /// </summary>
    /// <param name="pdfDocuments">PdfDocuments.</param>
    /// <returns> <see cref="OpenAISummaryCopilotOptions"/>.</returns>
    public OpenAISummaryCopilotOptions WithDocuments(List<PdfDocument> pdfDocuments)
    {
        DocumentCollection.PdfDocuments.AddRange(pdfDocuments);
        return this;
    }

    /// <summary>
    /// Configures <see cref="OpenAISummaryCopilotOptions.DocumentCollection"/>.
    /// </summary>
    /// <param name="filePath">FilePath.</param>
    /// <returns> <see cref="OpenAISummaryCopilotOptions"/>.</returns>
    public OpenAISummaryCopilotOptions WithDocument(string filePath)
    {
        // The path is stored as given; it is not checked for existence here, so a bad path only
        // fails later when the document is read.
        DocumentCollection.DocumentPaths.Add(filePath);
        return this;
    }

    /// <summary>
    /// Configures <see cref="OpenAISummaryCopilotOptions.DocumentCollection"/>.
    /// </summary>
    /// <param name="filePaths">FilePaths.</param>
    /// <returns> <see cref="OpenAISummaryCopilotOptions"/>.</returns>
    public OpenAISummaryCopilotOptions WithDocuments(List<string> filePaths)
    {
        DocumentCollection.DocumentPaths.AddRange(filePaths);
        return this;
    }

    /// <summary>
    /// Configures <see cref="OpenAISummaryCopilotOptions.AssistantName"/>.
    /// </summary>
    /// <param name="assistantName">The name.</param>
    /// <returns> <see cref="OpenAISummaryCopilotOptions"/>.</returns>
    public OpenAISummaryCopilotOptions WithAssistantName(string assistantName)
    {
        AssistantName = assistantName;
        return this;
    }
}
