namespace DraneZo.AI;

/// <summary>
/// Represents the options for configuring the OpenAI Summary Copilot.
/// </summary>
public class OpenAISummaryCopilotOptions : OpenAIAssistantCopilotOptionsBase, ISummaryCopilotOptions<OpenAISummaryCopilotOptions>
{
    /// <summary>
    /// Null or empty values are kept as given; the AssistantName getter substitutes the default on
    /// read.
    /// </summary>
    private string? assistantName;
    private string? summaryPrompt;
    private bool initialized;
    private int? maxPromptTokens;

    /// <summary>
    /// Private, so instances come only from Create, and each one is marked initialized before any
    /// configurator runs.
    /// </summary>
    private OpenAISummaryCopilotOptions()
    {
        SetInitialized(true);
    }

    internal bool IsInitialized()
    {
        return initialized;
    }
    internal void SetInitialized(bool initialized)
    {
        this.initialized = initialized;
    }
    /// <summary>
    /// Gets or sets the maximum number of tokens for the prompt.
    /// </summary>
    public int? MaxPromptTokens { get => maxPromptTokens; set => maxPromptTokens = value; }

    /// <summary>
    /// Gets or sets the prompt for generating summaries.
    /// </summary>
    public string SummaryPrompt
    {
        get
        {
            // Null and empty both fall back to the default prompt, so assigning an empty string
            // cannot leave the prompt blank.
            return string.IsNullOrEmpty(summaryPrompt) ? "You are a helpful assistant that summarizes text." : summaryPrompt!;
        }
        set
        {
            summaryPrompt = value;
        }
    }

    /// <summary>
    /// Gets the name of the assistant associated with this copilot.
    /// </summary>
    public string AssistantName
    {
        get
        {
            // Null and empty both fall back to the default name, so an empty string cannot clear
            // it.
            return string.IsNullOrEmpty(assistantName) ? "Summarization Assistant" : assistantName!;
        }
        set
        {
            assistantName = value;
        }
    }

    /// <summary>
    /// Retrieves the configured summary copilot options.
    /// </summary>
    /// <returns>The configured <see cref="OpenAISummaryCopilotOptions"/> instance.</returns>
    public OpenAISummaryCopilotOptions GetOptions()
    {
        // Returns this same instance, not a copy, so changes made through the result apply here
        // too.
        return this;
    }

    /// <summary>
    /// Creates default options for OpenAI summary.
    /// </summary>
    /// <returns>The created <see cref="OpenAISummaryCopilotOptions"/> instance with default settings.</returns>
    public static OpenAISummaryCopilotOptions Create()
    {
        return new OpenAISummaryCopilotOptions();
    }

    /// <summary>
    /// Creates OpenAI summary options using the specified configurator.
    /// </summary>
    /// <param name="config">An <see cref="Action{T}"/> configurator, where the <typeparamref name="T"/> is <see cref="OpenAISummaryCopilotOptions"/>.</param>
    /// <returns>The created <see cref="OpenAISummaryCopilotOptions"/> instance.</returns>
    public static OpenAISummaryCopilotOptions Create(Action<OpenAISummaryCopilotOptions> config)
    {
        OpenAISummaryCopilotOptions options = new OpenAISummaryCopilotOptions();
        // The configurator runs on the new instance before it is returned. A null config throws
        // NullReferenceException here.
        config.Invoke(options);
        return options;
    }

    /// <summary>
    /// Sets the AI model to be used for summary operations.
    /// </summary>
    /// <param name="model">The AI model identifier.</param>
    /// <returns>The current instance for method chaining.</returns>
    public OpenAISummaryCopilotOptions WithModel(string model)
    {
        // Model and the other sampling and token values are inherited. These With methods only
        // assign and return the same instance for chaining.
        Model = model;
        return this;
    }

    /// <summary>
    /// Sets the temperature for the AI model.
    /// </summary>
    /// <param name="temperature">The temperature value.</param>
    /// <returns>The current instance for method chaining.</returns>
    public OpenAISummaryCopilotOptions WithTemperature(double? temperature)
    {
        // Passing null clears a value set earlier.
        Temperature = temperature;
        return this;
    }

    /// <summary>
    /// Sets the Top P value for the AI model.
    /// </summary>
    /// <param name="topP">The Top P value.</param>
    /// <returns>The current instance for method chaining.</returns>
    public OpenAISummaryCopilotOptions WithTopP(double? topP)
    {
        TopP = topP;
        return this;
    }

    /// <summary>
    /// Sets the maximum number of tokens for the prompt.
    /// </summary>
    /// <param name="maxPromptTokens">The maximum number of prompt tokens.</param>
    /// <returns>The current instance for method chaining.</returns>
    public OpenAISummaryCopilotOptions WithMaxPromptTokens(int? maxPromptTokens)
    {
        MaxPromptTokens = maxPromptTokens;
        return this;
    }

    /// <summary>
    /// Sets the maximum number of tokens for the completion.
    /// </summary>
    /// <param name="maxCompletionTokens">The maximum number of completion tokens.</param>
    /// <returns>The current instance for method chaining.</returns>
    public OpenAISummaryCopilotOptions WithMaxCompletionTokens(int? maxCompletionTokens)
    {
        MaxCompletionTokens = maxCompletionTokens;
        return this;
    }

    /// <summary>
    /// Sets the instructions for the summary operations.
    /// </summary>
    /// <param name="instructions">The instructions to be set.</param>
    /// <returns>The current instance for method chaining.</returns>
    public OpenAISummaryCopilotOptions WithInstructions(string instructions)
    {
        SystemInstructions = instructions;
        return this;
    }

    /// <summary>
    /// Sets the summary prompt for summary generation.
    /// </summary>
    /// <param name="summaryPrompt">The summary prompt to be set.</param>
    /// <returns>The current instance for method chaining.</returns>
    public OpenAISummaryCopilotOptions WithSummaryPrompt(string summaryPrompt)
    {
        SummaryPrompt = summaryPrompt;
        return this;
    }

    /// <summary>
    /// Sets the documents collection for the summary operations.
    /// </summary>
    /// <param name="documentCollection">The document collection to be processed.</param>
    /// <returns>The current instance for method chaining.</returns>
    public OpenAISummaryCopilotOptions WithDocuments(DocumentCollection documentCollection)
    {
        // Replaces the whole collection, so documents added earlier through WithDocument are
        // dropped. Call this before the single-document methods.
        DocumentCollection = documentCollection;
        return this;
    }

    /// <summary>
    /// Sets a text document for the summary operations.
    /// </summary>
    /// <param name="textDocument">A text document instance.</param>
    /// <returns>The current instance for method chaining.</returns>
    public OpenAISummaryCopilotOptions WithDocument(TextDocument textDocument)
    {
        // DocumentCollection and its TextDocuments list must already exist, because the ! operator
        // adds no check. Duplicates are kept.
        DocumentCollection!.TextDocuments.Add(textDocument);
        return this;
    }

    /// <summary>
    /// Sets multiple text documents for the summary operations.
    /// </summary>
    /// <param name="textDocuments">A collection of text document instances.</param>
    /// <returns>The current instance for method chaining.</returns>
    public OpenAISummaryCopilotOptions WithDocuments(List<TextDocument> textDocuments)
    {
        // Appends in order. A null list throws ArgumentNullException from AddRange.
        DocumentCollection!.TextDocuments!.AddRange(textDocuments);
        return this;
    }

    /// <summary>
    /// Sets a PDF document for the summary operations.
    /// </summary>
    /// <param name="pdfDocument">A PDF document instance.</param>
    /// <returns>The current instance for method chaining.</returns>
    public OpenAISummaryCopilotOptions WithDocument(PdfDocument pdfDocument)
    {
        // Requires DocumentCollection to be set first. The same PDF instance can be added more
        // than once.
        DocumentCollection!.PdfDocuments.Add(pdfDocument);
        return this;
    }

    /// <summary>
    /// Sets multiple PDF documents for the summary operations.
    /// </summary>
    /// <param name="pdfDocuments">A collection of PDF document instances.</param>
    /// <returns>The current instance for method chaining.</returns>
    public OpenAISummaryCopilotOptions WithDocuments(List<PdfDocument> pdfDocuments)
    {
        DocumentCollection!.PdfDocuments.AddRange(pdfDocuments);
        return this;
    }

    /// <summary>
    /// Sets a document (local or remote) for the summary operations.
    /// </summary>
    /// <param name="filePath">A URI path or local path string.</param>
    /// <returns>The current instance for method chaining.</returns>
    public OpenAISummaryCopilotOptions WithDocument(string filePath)
    {
        // Paths are stored as given. Local and URI forms share one list and are not validated
        // here.
        DocumentCollection!.DocumentPaths!.Add(filePath);
        return this;
    }

    /// <summary>
    /// Sets multiple documents (local or remote) for the summary operations.
    /// </summary>
    /// <param name="filePaths">A collection of URI paths or local path strings.</param>
    /// <returns>The current instance for method chaining.</returns>
    public OpenAISummaryCopilotOptions WithDocuments(List<string> filePaths)
    {
        DocumentCollection!.DocumentPaths!.AddRange(filePaths);
        return this;
    }

    /// <summary>
    /// Sets the name of the assistant for the summary operations.
    /// </summary>
    /// <param name="assistantName">The assistant name.</param>
    /// <returns>The current instance for method chaining.</returns>
    public OpenAISummaryCopilotOptions WithAssistantName(string assistantName)
    {
        AssistantName = assistantName;
        return this;
    }
}
