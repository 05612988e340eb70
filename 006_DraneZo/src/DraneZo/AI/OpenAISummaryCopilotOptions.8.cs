using System;
using System.Collections.Generic;

namespace DraneZo.AI;

/// <summary>
/// A fluent builder: each With method changes this instance and returns it, so a chain of calls
/// configures one shared object rather than copies.
/// </summary>
public class OpenAISummaryCopilotOptions : OpenAIAssistantCopilotOptionsBase, ISummaryCopilotOptions<OpenAISummaryCopilotOptions>
{
    private string _assistantName;
    private string _summaryPrompt;
    private bool _isReady;
    private int? _maxPromptTokens;

    /// <summary>
    /// The constructor is private, so instances come only from Create; each one starts in the ready
    /// state.
    /// </summary>
    private OpenAISummaryCopilotOptions()
    {
        // Only internal code can change the flag afterwards, through SetIsReady.
        SetIsReady(true);
    }

    internal bool GetIsReady() => _isReady;
    internal void SetIsReady(bool value) => _isReady = value;

    /// <summary>
    /// The maximum number of prompt tokens that may be used over the course of the run. If the run exceeds the number of prompt tokens
    /// specified, the run will end with status complete. If not set, the run will use as many tokens as necessary.
    /// </summary>
    public int? MaxPromptTokens { get => _maxPromptTokens; set => _maxPromptTokens = value; }

    /// <summary>
    /// Gets or sets the prompt used for requesting a summary from document collection.
    /// </summary>
    public string SummaryPrompt
    {
        // A null or empty prompt falls back to the built-in default, so this getter never returns
        // the empty value itself. Setting "" restores the default.
        get => string.IsNullOrEmpty(_summaryPrompt) ? StringTable.gsek(-701823290) : _summaryPrompt;
        set => _summaryPrompt = value;
    }

    /// <summary>
    /// The name of the assistant. Defaults to a built-in name when not set.
    /// </summary>
    public string AssistantName
    {
        // Same fallback as SummaryPrompt: a null or empty name reads back as the built-in default
        // name.
        get => string.IsNullOrEmpty(_assistantName) ? StringTable.gsek(-701820885) : _assistantName;
        set => _assistantName = value;
    }

    /// <summary>
    /// Returns this same instance, not a copy, so changes made through the result also change this
    /// object.
    /// </summary>
    public OpenAISummaryCopilotOptions GetOptions() => this;

    /// <summary>
    /// Creates a new instance of <see cref="OpenAISummaryCopilotOptions"/> with default values.
    /// </summary>
    /// <returns>A new instance of <see cref="OpenAISummaryCopilotOptions"/>.</returns>
    public static OpenAISummaryCopilotOptions Create() => new OpenAISummaryCopilotOptions();

    /// <summary>
    /// Creates a new instance of <see cref="OpenAISummaryCopilotOptions"/> and applies the provided configuration.
    /// </summary>
    /// <param name="config">An action to configure the options.</param>
    /// <returns>A configured instance of <see cref="OpenAISummaryCopilotOptions"/>.</returns>
    public static OpenAISummaryCopilotOptions Create(Action<OpenAISummaryCopilotOptions> config)
    {
        var options = new OpenAISummaryCopilotOptions();
        // The callback runs on the new instance before it is returned. A null config throws, and
        // if config throws, no instance is returned.
        config(options);
        return options;
    }

    /// <summary>
    /// Sets the name or identifier of the model to use.
    /// </summary>
    /// <param name="model">The model name or ID.</param>
    public OpenAISummaryCopilotOptions WithModel(string model)
    {
        this.Model = model;
        return this;
    }

    /// <summary>
    /// Sets the sampling temperature between 0 and 2. 
    /// </summary>
    /// <param name="temperature">The sampling temperature.</param>
    public OpenAISummaryCopilotOptions WithTemperature(double? temperature)
    {
        // Stored as given; null clears the setting.
        this.Temperature = temperature;
        return this;
    }

    /// <summary>
    /// Sets the nucleus sampling probability mass (0.0–1.0).
    /// </summary>
    /// <param name="topP">The nucleus sampling probability mass.</param>
    public OpenAISummaryCopilotOptions WithTopP(double? topP)
    {
        // Stored as given; null clears the setting.
        this.TopP = topP;
        return this;
    }

    /// <summary>
    /// Sets the maximum number of prompt tokens allowed in the request.
    /// </summary>
    /// <param name="maxPromptTokens">Maximum number of prompt tokens.</param>
    public OpenAISummaryCopilotOptions WithMaxPromptTokens(int? maxPromptTokens)
    {
        // Goes through MaxPromptTokens; null means the run may use as many prompt tokens as it
        // needs.
        MaxPromptTokens = maxPromptTokens;
        return this;
    }

    /// <summary>
    /// Sets the maximum number of tokens to generate in the assistant's reply.
    /// </summary>
    /// <param name="maxCompletionTokens">Maximum number of completion tokens.</param>
    public OpenAISummaryCopilotOptions WithMaxCompletionTokens(int? maxCompletionTokens)
    {
        this.MaxCompletionTokens = maxCompletionTokens;
        return this;
    }

    /// <summary>
    /// Provides system-level instructions that guide the assistant’s behavior.
    /// </summary>
    /// <param name="instructions">System instructions for the assistant.</param>
    public OpenAISummaryCopilotOptions WithInstructions(string instructions)
    {
        this.SystemInstructions = instructions;
        return this;
    }

    /// <summary>
    /// Sets the prompt used for requesting a summary from document collection.
    /// </summary>
    /// <param name="summaryPrompt">The summary prompt to use.</param>
    public OpenAISummaryCopilotOptions WithSummaryPrompt(string summaryPrompt)
    {
        this.SummaryPrompt = summaryPrompt;
        return this;
    }

    /// <summary>
    /// Associates a collection of documents to include in this request.
    /// </summary>
    /// <param name="documentCollection">The collection of documents.</param>
    public OpenAISummaryCopilotOptions WithDocuments(DocumentCollection documentCollection)
    {
        // Replaces the whole collection, so documents added earlier through WithDocument are
        // dropped. Call this before adding single documents.
        this.DocumentCollection = documentCollection;
        return this;
    }

    /// <summary>
    /// Adds a single <see cref="TextDocument"/> to the request’s document collection.
    /// </summary>
    /// <param name="textDocument">The document to add.</param>
    public OpenAISummaryCopilotOptions WithDocument(TextDocument textDocument)
    {
        // Adds to whatever collection is current. A later WithDocuments(DocumentCollection) call
        // discards it.
        this.DocumentCollection.TextDocuments.Add(textDocument);
        return this;
    }

    /// <summary>
    /// Appends multiple <see cref="TextDocument"/> instances into the existing document collection.
    /// </summary>
    /// <param name="textDocuments">The list of documents to append.</param>
    public OpenAISummaryCopilotOptions WithDocuments(List<TextDocument> textDocuments)
    {
        // AddRange keeps order and duplicates; a null list throws ArgumentNullException.
        this.DocumentCollection.TextDocuments.AddRange(textDocuments);
        return this;
    }

    /// <summary>
    /// Adds a single <see cref="PdfDocument"/> to the request’s document collection.
    /// </summary>
    /// <param name="pdfDocument">The PDF document to add.</param>
    public OpenAISummaryCopilotOptions WithDocument(PdfDocument pdfDocument)
    {
        this.DocumentCollection.PdfDocuments.Add(pdfDocument);
        return this;
    }

    /// <summary>
    /// Appends multiple <see cref="PdfDocument"/> instances into the existing document collection.
    /// </summary>
    /// <param name="pdfDocuments">The list of PDF documents to append.</param>
    public OpenAISummaryCopilotOptions WithDocuments(List<PdfDocument> pdfDocuments)
    {
        // AddRange keeps order and duplicates; a null list throws ArgumentNullException.
        this.DocumentCollection.PdfDocuments.AddRange(pdfDocuments);
        return this;
    }

    /// <summary>
    /// Adds a single document file path to the request’s document collection.
    /// </summary>
    /// <param name="filePath">
    /// The full path to the document file (e.g. “/home/user/report.pdf” or “C:\\docs\\invoice.pdf”).
    /// </param>
    /// <returns>This <see cref="OpenAISummaryCopilotOptions"/> instance for chaining.</returns>
    public OpenAISummaryCopilotOptions WithDocument(string filePath)
    {
        // The path is stored as given; whether the file exists is not checked here.
        this.DocumentCollection.DocumentPaths.Add(filePath);
        return this;
    }

    /// <summary>
    /// Appends multiple document file paths into the existing document collection.
    /// </summary>
    /// <param name="filePaths">
    /// A list of full paths to document files. All paths will be included in the request.
    /// </param>
    /// <returns>This <see cref="OpenAISummaryCopilotOptions"/> instance for chaining.</returns>
    public OpenAISummaryCopilotOptions WithDocuments(List<string> filePaths)
    {
        // AddRange keeps order and duplicates; a null list throws ArgumentNullException.
        this.DocumentCollection.DocumentPaths.AddRange(filePaths);
        return this;
    }

    /// <summary>
    /// Set the name of the assistant.
    /// </summary>
    public OpenAISummaryCopilotOptions WithAssistantName(string assistantName)
    {
        this.AssistantName = assistantName;
        return this;
    }
}
