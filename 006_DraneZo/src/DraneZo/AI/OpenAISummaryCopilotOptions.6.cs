using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DraneZo.AI;

/// <summary>
/// Provides options for configuring the behavior of an OpenAI-based summary copilot.
/// </summary>
public class OpenAISummaryCopilotOptions : OpenAIAssistantCopilotOptionsBase, ISummaryCopilotOptions<OpenAISummaryCopilotOptions>
{
    private string assistantName;
    private string summaryPrompt;
    private bool initialized;
    private int? maxPromptTokens;

    /// <summary>
    /// The constructor is private, so instances are made only through Create. Every new instance
    /// starts out marked initialized.
    /// </summary>
    private OpenAISummaryCopilotOptions()
    {
        SetInitialized(true);
    }

    /// <summary>
    /// This reports false only after SetInitialized(false) has been called on the instance.
    /// </summary>
    internal bool IsInitialized()
    {
        return initialized;
    }

    internal void SetInitialized(bool value)
    {
        initialized = value;
    }


    /// <summary>
    /// Gets or sets the maximum number of tokens allowed in the prompt for the OpenAI model.
    /// </summary>
    /// <value>
    /// An integer representing the maximum prompt length in tokens, or <c>null</c> to use the default model limit.
    /// </value>
    /// <remarks>
    /// This limit restricts how much input can be sent to the model in a single request.
    /// If exceeded, the prompt will be truncated or rejected depending on OpenAI's validation logic.
    /// </remarks>
    public int? MaxPromptTokens
    {
        // A null value means this instance sets no limit. The value is stored as given, with no
        // range check here.
        get => maxPromptTokens;
        set => maxPromptTokens = value;
    }

    /// <summary>
    /// Gets or sets the prompt used to instruct the model how to generate a summary.
    /// </summary>
    /// <value>
    /// A string containing the summary instruction prompt, or a default instruction if not specified.
    /// </value>
    /// <remarks>
    /// This prompt is combined with the document content when sending the request to OpenAI.
    /// It can be used to define summary style, length, or focus (e.g. technical, high-level, keywords).
    /// </remarks>
    public string SummaryPrompt
    {
        // A null or empty value falls back to the default prompt, so this getter never returns
        // null or empty. Setting "" or null brings back the default rather than clearing the
        // prompt.
        get => string.IsNullOrEmpty(summaryPrompt) ? "Can you summarize the input document?" : summaryPrompt;
        set => summaryPrompt = value;
    }

    /// <summary>
    /// Gets or sets the name of the assistant to be created or used during summary operations.
    /// </summary>
    /// <value>
    /// A string representing the assistant name. Defaults to "DraneZo OpenAI Assistant".
    /// </value>
    /// <remarks>
    /// This name is used when creating a new assistant or identifying an existing one in an OpenAI thread.
    /// </remarks>
    public string AssistantName
    {
        // A null or empty value falls back to the default name, as with SummaryPrompt, so the name
        // can never be read back as empty.
        get => string.IsNullOrEmpty(assistantName) ? "DraneZo OpenAI Assistant" : assistantName;
        set => assistantName = value;
    }

    /// <inheritdoc />
    public OpenAISummaryCopilotOptions GetOptions()
    {
        // This returns this same instance, not a copy. Changes made through the result apply to
        // these options.
        return this;
    }

    /// <summary>
    /// Creates a new instance of <see cref="OpenAISummaryCopilotOptions"/> with default values.
    /// </summary>
    /// <returns>
    /// A new instance of <see cref="OpenAISummaryCopilotOptions"/> that can be used to configure summary operations with OpenAI.
    /// </returns>
    public static OpenAISummaryCopilotOptions Create()
    {
        return new OpenAISummaryCopilotOptions();
    }

    /// <summary>
    /// Creates a new instance of <see cref="OpenAISummaryCopilotOptions"/> with custom configuration.
    /// </summary>
    /// <param name="config">An action to configure the options.</param>
    /// <returns>An instance of <see cref="OpenAISummaryCopilotOptions"/> that can be used to configure summary operations.</returns>
    public static OpenAISummaryCopilotOptions Create(Action<OpenAISummaryCopilotOptions> config)
    {
        var options = new OpenAISummaryCopilotOptions();
        // The delegate runs on the new instance before it is returned. An exception thrown by it
        // propagates, and no instance is returned.
        config(options);
        return options;
    }

    /// <summary>
    /// Sets the model to be used for OpenAI operations.
    /// </summary>
    /// <param name="model">The model identifier to be used for OpenAI operations.</param>
    /// <returns>
    /// Returns the current <see cref="OpenAISummaryCopilotOptions"/> instance for method chaining.
    /// </returns>
    public OpenAISummaryCopilotOptions WithModel(string model)
    {
        // This method does no check of its own. The value goes straight to the inherited property,
        // as in the other With* setters.
        Model = model;
        return this;
    }

    /// <summary>
    /// Sets the temperature for OpenAI operations.
    /// </summary>
    /// <param name="temperature">The temperature value to be used for OpenAI operations.</param>
    /// <returns>
    /// Returns the current <see cref="OpenAISummaryCopilotOptions"/> instance for method chaining.
    /// </returns>
    public OpenAISummaryCopilotOptions WithTemperature(double? temperature)
    {
        Temperature = temperature;
        return this;
    }

    /// <summary>
    /// Sets the top P value for OpenAI operations.
    /// </summary>
    /// <param name="topP">The top P value to be used for OpenAI operations.</param>
    /// <returns>
    /// Returns the current <see cref="OpenAISummaryCopilotOptions"/> instance for method chaining.
    /// </returns>
    public OpenAISummaryCopilotOptions WithTopP(double? topP)
    {
        TopP = topP;
        return this;
    }

    /// <summary>
    /// Sets the maximum number of prompt tokens for OpenAI operations.
    /// </summary>
    /// <param name="maxPromptTokens">The maximum number of prompt tokens to be used for OpenAI operations.</param>
    /// <returns>
    /// Returns the current <see cref="OpenAISummaryCopilotOptions"/> instance for method chaining.
    /// </returns>
    public OpenAISummaryCopilotOptions WithMaxPromptTokens(int? maxPromptTokens)
    {
        MaxPromptTokens = maxPromptTokens;
        return this;
    }

    /// <summary>
    /// Sets the maximum number of completion tokens for OpenAI operations.
    /// </summary>
    /// <param name="maxCompletionTokens">The maximum number of completion tokens to be used for OpenAI operations.</param>
    /// <returns>
    /// Returns the current <see cref="OpenAISummaryCopilotOptions"/> instance for method chaining.
    /// </returns>
    public OpenAISummaryCopilotOptions WithMaxCompletionTokens(int? maxCompletionTokens)
    {
        MaxCompletionTokens = maxCompletionTokens;
        return this;
    }

    /// <summary>
    /// Sets the system instructions for OpenAI operations.
    /// </summary>
    /// <param name="instructions">The system instructions to be used for OpenAI operations.</param>
    /// <returns>
    /// Returns the current <see cref="OpenAISummaryCopilotOptions"/> instance for method chaining.
    /// </returns>
    public OpenAISummaryCopilotOptions WithInstructions(string instructions)
    {
        SystemInstructions = instructions;
        return this;
    }

    /// <summary>
    /// Sets the summary prompt for OpenAI operations.
    /// </summary>
    /// <param name="summaryPrompt">The summary prompt to be used for OpenAI operations.</param>
    /// <returns>
    /// Returns the current <see cref="OpenAISummaryCopilotOptions"/> instance for method chaining.
    /// </returns>
    public OpenAISummaryCopilotOptions WithSummaryPrompt(string summaryPrompt)
    {
        SummaryPrompt = summaryPrompt;
        return this;
    }

    /// <summary>
    /// Sets the document collection for OpenAI operations.
    /// </summary>
    /// <param name="documentCollection">The document collection to be used for OpenAI operations.</param>
    /// <returns>
    /// Returns the current <see cref="OpenAISummaryCopilotOptions"/> instance for method chaining.
    /// </returns>
    public OpenAISummaryCopilotOptions WithDocuments(DocumentCollection documentCollection)
    {
        // This replaces the whole collection. Documents added earlier through WithDocument or the
        // list overloads are dropped if this is called after them, so call it first.
        DocumentCollection = documentCollection;
        return this;
    }

    /// <summary>
    /// Adds single text document for OpenAI operations.
    /// </summary>
    /// <param name="textDocument">The text document to be used for OpenAI operations.</param>
    /// <returns>
    /// Returns the current <see cref="OpenAISummaryCopilotOptions"/> instance for method chaining.
    /// </returns>
    public OpenAISummaryCopilotOptions WithDocument(TextDocument textDocument)
    {
        // This appends to whatever collection is current and requires DocumentCollection to be
        // set. No duplicate check is made here.
        DocumentCollection.TextDocuments.Add(textDocument);
        return this;
    }

    /// <summary>
    /// Adds text document collection for OpenAI operations.
    /// </summary>
    /// <param name="textDocuments">The text document collection to be used for OpenAI operations.</param>
    /// <returns>
    /// Returns the current <see cref="OpenAISummaryCopilotOptions"/> instance for method chaining.
    /// </returns>
    public OpenAISummaryCopilotOptions WithDocuments(List<TextDocument> textDocuments)
    {
        // The documents are appended in list order after any added earlier.
        DocumentCollection.TextDocuments.AddRange(textDocuments);
        return this;
    }

    /// <summary>
    /// Adds single PDF document for OpenAI operations.
    /// </summary>
    /// <param name="pdfDocument">The PDF document to be used for OpenAI operations.</param>
    /// <returns>
    /// Returns the current <see cref="OpenAISummaryCopilotOptions"/> instance for method chaining.
    /// </returns>
    public OpenAISummaryCopilotOptions WithDocument(PdfDocument pdfDocument)
    {
        DocumentCollection.PdfDocuments.Add(pdfDocument);
        return this;
    }

    /// <summary>
    /// Adds PDF document collection for OpenAI operations.
    /// </summary>
    /// <param name="pdfDocuments">The PDF document collection to be used for OpenAI operations.</param>
    /// <returns>
    /// Returns the current <see cref="OpenAISummaryCopilotOptions"/> instance for method chaining.
    /// </returns>
    public OpenAISummaryCopilotOptions WithDocuments(List<PdfDocument> pdfDocuments)
    {
        DocumentCollection.PdfDocuments.AddRange(pdfDocuments);
        return this;
    }

    /// <summary>
    /// Adds document collection by its file path for OpenAI operations.
    /// </summary>
    /// <param name="filePath">The document file path to be used for OpenAI operations.</param>
    /// <returns>
    /// Returns the current <see cref="OpenAISummaryCopilotOptions"/> instance for method chaining.
    /// </returns>
    public OpenAISummaryCopilotOptions WithDocument(string filePath)
    {
        // The path is stored as given. Nothing here checks that the file exists.
        DocumentCollection.DocumentPaths.Add(filePath);
        return this;
    }

    /// <summary>
    /// Adds document collection by its file paths for OpenAI operations.
    /// </summary>
    /// <param name="filePaths">The document file path collection to be used for OpenAI operations.</param>
    /// <returns>
    /// Returns the current <see cref="OpenAISummaryCopilotOptions"/> instance for method chaining.
    /// </returns>
    public OpenAISummaryCopilotOptions WithDocuments(List<string> filePaths)
    {
        DocumentCollection.DocumentPaths.AddRange(filePaths);
        return this;
    }

    /// <summary>
    /// Sets the assistant name for OpenAI operations.
    /// </summary>
    /// <param name="assistantName">The assistant name to be used for OpenAI operations.</param>
    /// <returns>
    /// Returns the current <see cref="OpenAISummaryCopilotOptions"/> instance for method chaining.
    /// </returns>
    public OpenAISummaryCopilotOptions WithAssistantName(string assistantName)
    {
        AssistantName = assistantName;
        return this;
    }

}
