using System.Collections.Generic;

namespace DraneZo.AI;

/// <summary>
/// Represents the options for Assistant's copilot.
/// </summary>
public class OpenAIChatCopilotOptions : OpenAIAssistantCopilotOptionsBase, IChatCopilotOptions<OpenAIChatCopilotOptions>
{
    private string? _assistantName;
    private int _vectorStoreExpireDays;
    private TruncationStrategy _truncationStrategy;
    private bool _restoreContextFromBackup;
    private string _contextBackupJsonPath;
    private bool _isInitialized;

    /// <summary>
    /// The only constructor is private, so instances come from Create. It marks every instance as
    /// initialized before any caller sees it, including the one handed to the configuration
    /// delegate.
    /// </summary>
    private OpenAIChatCopilotOptions()
    {
        SetInitialized(true);
    }

    /// <summary>
    /// Gets or sets the name that will be used to create the assistant. Default value is "DraneZo Assistant".
    /// </summary>
    public string AssistantName
    {
        // Null and empty both count as unset, so assigning either brings back the default name
        // rather than storing a blank one.
        get => string.IsNullOrEmpty(_assistantName) ? "DraneZo Assistant" : _assistantName;
        // Null is accepted and stored as is; the getter turns it back into the default name on the
        // next read.
        set => _assistantName = value!;
    }

    /// <summary>
    /// Get or sets the expiration period in days. After this time the assistant is considered expired and may be removed.
    /// Default value is 1.
    /// </summary>
    public int VectorStoreExpireDays
    {
        // Only zero is replaced, so an unset field reads as 1. Any other value comes back exactly
        // as set: set 0, read 1; set 7, read 7; set -2, read -2.
        get => _vectorStoreExpireDays == 0 ? 1 : _vectorStoreExpireDays;
        set => _vectorStoreExpireDays = value;
    }

    /// <summary>
    /// Get or sets a strategy that defines how the Model's context is handled if number of input tokens exceeds <see cref="OpenAIAssistantCopilotOptionsBase.MaxPromptTokens"/> in <see cref="OpenAIAssistantCopilotOptionsBase"/>
    /// Default value is <see cref="TruncationStrategy.Auto"/>
    /// </summary>
    public TruncationStrategy TruncationStrategy
    {
        // Unlike AssistantName and VectorStoreExpireDays, no fallback is applied here; an unset
        // field returns the enum's zero value.
        get => _truncationStrategy;
        set => _truncationStrategy = value;
    }

    /// <summary>
    /// Returns <see cref="OpenAIChatCopilotOptions"/> with configured properties.
    /// </summary>
    /// <returns>The current instance of <see cref="OpenAIChatCopilotOptions"/>.</returns>
    public OpenAIChatCopilotOptions GetOptions()
    {
        // Returns this same instance, not a copy, so later changes through either reference are
        // seen by both.
        return this;
    }

    /// <summary>
    /// Gets or sets a value indicating whether the chat context (thread history for OpenAI, or Chat messages for Gemini) should be reconstructed
    /// from previously saved backup files.
    /// This option can be used to restore context after server restart.
    /// </summary>
    /// <value>
    /// <c>true</c> to restore the chat context from saved backups; otherwise, <c>false</c>.
    /// </value>
    /// <remarks>
    /// When this option is enabled:
    /// <list type="bullet">
    /// <item>
    /// <description>
    /// <b>OpenAI:</b> Restores saved thread history so that all uploaded documents can be referenced without reuploading them before every request.
    /// </description>
    /// </item>
    /// <item>
    /// <description>
    /// <b>Gemini:</b> Restores all chat (Content) that were used in conversation, along with their roles (user/model).
    /// </description>
    /// </item>
    /// </list>
    /// </remarks>
    public bool RestoreContextFromBackup
    {
        get => _restoreContextFromBackup;
        set => _restoreContextFromBackup = value;
    }

    /// <summary>
    /// Gets or sets the full path to the JSON file (including file name and extension)
    /// where all thread-related data such as thread history, document IDs and vector stores is stored. Otherwise all the data will be lost when server stops.
    /// </summary>
    /// <value>
    /// A string representing the absolute path to the JSON file.
    /// </value>
    /// <example>
    /// Example of use:
    /// <code lang="csharp">
    /// var options = OpenAIChatCopilotOptions.Create();
    /// options.ContextBackupJsonPath = "D:/ChatGPT/backups/thread_backup.json";
    /// </code>
    /// </example>
    public string ContextBackupJsonPath
    {
        // No fallback is applied, so this returns null until a path is assigned.
        get => _contextBackupJsonPath;
        set => _contextBackupJsonPath = value;
    }

    /// <summary>
    /// The flag is set to true in the constructor, so it stays true unless SetInitialized(false) is
    /// called.
    /// </summary>
    internal bool IsInitialized() => _isInitialized;

    internal void SetInitialized(bool value) => _isInitialized = value;

    /// <summary>
    /// Creates a new <see cref="OpenAIChatCopilotOptions" /> instance.
    /// </summary>
    /// <returns>A new instance of <see cref="OpenAIChatCopilotOptions" />.</returns>
    public static OpenAIChatCopilotOptions Create()
    {
        return new OpenAIChatCopilotOptions();
    }

    /// <summary>
    /// Creates and configures a new <see cref="OpenAIChatCopilotOptions" /> instance using the specified configuration delegate.
    /// </summary>
    public static OpenAIChatCopilotOptions Create(System.Action<OpenAIChatCopilotOptions> config)
    {
        // Uses the same private constructor as Create(), so this instance is also marked
        // initialized before the delegate runs.
        OpenAIChatCopilotOptions options = new();
        // The delegate configures the new instance before it is returned. If the delegate throws,
        // the exception propagates and no instance is returned; a null delegate fails here with
        // NullReferenceException.
        config(options);
        return options;
    }

    /// <summary>
    /// Returns <see cref="OpenAIChatCopilotOptions" /> with configured <see cref="Model" /> property.
    /// </summary>
    /// <param name="model">Value for <see cref="Model" /></param>
    /// <returns>The current instance of <see cref="OpenAIChatCopilotOptions" />.</returns>
    public OpenAIChatCopilotOptions WithModel(string model)
    {
        // Each With* method changes this instance and returns it, so a chain of calls configures
        // one shared object rather than building copies.
        Model = model;
        return this;
    }

    /// <summary>
    /// Returns <see cref="OpenAIChatCopilotOptions" /> with configured <see cref="Temperature" /> property.
    /// </summary>
    /// <param name="temperature">Value for <see cref="Temperature" /></param>
    /// <returns>The current instance of <see cref="OpenAIChatCopilotOptions" />.</returns>
    public OpenAIChatCopilotOptions WithTemperature(double? temperature)
    {
        Temperature = temperature;
        return this;
    }

    /// <summary>
    /// Returns <see cref="OpenAIChatCopilotOptions" /> with configured <see cref="TopP" /> property.
    /// </summary>
    /// <param name="topP">Value for <see cref="TopP" /></param>
    /// <returns>The current instance of <see cref="OpenAIChatCopilotOptions" />.</returns>
    public OpenAIChatCopilotOptions WithTopP(double? topP)
    {
        TopP = topP;
        return this;
    }

    /// <summary>
    /// Returns <see cref="OpenAIChatCopilotOptions" /> with configured <see cref="MaxPromptTokens" /> property.
    /// </summary>
    /// <param name="maxPromptTokens">Value for <see cref="MaxPromptTokens" /></param>
    /// <returns>The current instance of <see cref="OpenAIChatCopilotOptions" />.</returns>
    public OpenAIChatCopilotOptions WithMaxPromptTokens(int? maxPromptTokens)
    {
        MaxPromptTokens = maxPromptTokens;
        return this;
    }

    /// <summary>
    /// Returns <see cref="OpenAIChatCopilotOptions" /> with configured <see cref="MaxCompletionTokens" /> property.
    /// </summary>
    /// <param name="maxCompletionTokens">Value for <see cref="MaxCompletionTokens" /></param>
    /// <returns>The current instance of <see cref="OpenAIChatCopilotOptions" />.</returns>
    public OpenAIChatCopilotOptions WithMaxCompletionTokens(int? maxCompletionTokens)
    {
        MaxCompletionTokens = maxCompletionTokens;
        return this;
    }

    /// <summary>
    /// Returns <see cref="OpenAIChatCopilotOptions" /> with configured <see cref="SystemInstructions" /> property.
    /// </summary>
    /// <param name="instructions">Value for <see cref="SystemInstructions" /></param>
    /// <returns>The current instance of <see cref="OpenAIChatCopilotOptions" />.</returns>
    public OpenAIChatCopilotOptions WithInstructions(string instructions)
    {
        SystemInstructions = instructions;
        return this;
    }

    /// <summary>
    /// Sets the Documents from which OpenAI may retrieve the information.
    /// </summary>
    /// <param name="documentCollection">Value for <see cref="DocumentCollection" /></param>
    /// <returns>The current instance of <see cref="OpenAIChatCopilotOptions" />.</returns>
    public OpenAIChatCopilotOptions WithDocuments(DocumentCollection documentCollection)
    {
        // Replaces the whole collection. Any documents added earlier through WithDocument or the
        // list overloads are dropped, so call this before those methods, not after.
        DocumentCollection = documentCollection;
        return this;
    }

    /// <summary>
    /// Sets the Documents from which OpenAI Model may retrieve the information.
    /// </summary>
    /// <param name="textDocument">Value for <see cref="TextDocument" /></param>
    /// <returns>The current instance of <see cref="OpenAIChatCopilotOptions" />.</returns>
    public OpenAIChatCopilotOptions WithDocument(TextDocument textDocument)
    {
        // Appends to the current collection instead of replacing it. Repeated calls accumulate,
        // and the same document added twice is kept twice.
        DocumentCollection.TextDocuments.Add(textDocument);
        return this;
    }

    /// <summary>
    /// Sets the Documents from which OpenAI Model may retrieve the information.
    /// </summary>
    /// <param name="textDocuments">Value for <see cref="TextDocument" /></param>
    /// <returns>The current instance of <see cref="OpenAIChatCopilotOptions" />.</returns>
    public OpenAIChatCopilotOptions WithDocuments(List<TextDocument> textDocuments)
    {
        // Appends every item in list order after the documents already present; nothing is cleared
        // first and duplicates are kept.
        DocumentCollection.TextDocuments.AddRange(textDocuments);
        return this;
    }

    /// <summary>
    /// Sets the Documents from which OpenAI Model may retrieve the information.
    /// </summary>
    /// <param name="pdfDocument">Value for <see cref="PdfDocument" /></param>
    /// <returns>The current instance of <see cref="OpenAIChatCopilotOptions" />.</returns>
    public OpenAIChatCopilotOptions WithDocument(PdfDocument pdfDocument)
    {
        DocumentCollection.PdfDocuments.Add(pdfDocument);
        return this;
    }

    /// <summary>
    /// Sets the Documents from which OpenAI Model may retrieve the information.
    /// </summary>
    /// <param name="pdfDocuments">Value for <see cref="PdfDocument" /></param>
    /// <returns>The current instance of <see cref="OpenAIChatCopilotOptions" />.</returns>
    public OpenAIChatCopilotOptions WithDocuments(List<PdfDocument> pdfDocuments)
    {
        // Adds to PdfDocuments only; text documents and file paths already in the collection are
        // left untouched.
        DocumentCollection.PdfDocuments.AddRange(pdfDocuments);
        return this;
    }

    /// <summary>
    /// Sets the Documents from which OpenAI Model may retrieve the information.
    /// </summary>
    /// <param name="filePath">Path of a document file.</param>
    /// <returns>The current instance of <see cref="OpenAIChatCopilotOptions" />.</returns>
    public OpenAIChatCopilotOptions WithDocument(string filePath)
    {
        // Stores the path string as given; nothing here checks that the file exists or removes a
        // repeated path.
        DocumentCollection.DocumentPaths.Add(filePath);
        return this;
    }

    /// <summary>
    /// Sets the Documents from which OpenAI Model may retrieve the information.
    /// </summary>
    /// <param name="filePaths">Paths of document files.</param>
    /// <returns>The current instance of <see cref="OpenAIChatCopilotOptions" />.</returns>
    public OpenAIChatCopilotOptions WithDocuments(List<string> filePaths)
    {
        DocumentCollection.DocumentPaths.AddRange(filePaths);
        return this;
    }

    /// <summary>
    /// Sets the name that will be used to create the assistant.
    /// </summary>
    /// <param name="assistantName">Value for <see cref="AssistantName" /></param>
    /// <returns>The current instance of <see cref="OpenAIChatCopilotOptions" />.</returns>
    public OpenAIChatCopilotOptions WithAssistantName(string assistantName)
    {
        // Goes through the property, so a null or empty name makes AssistantName read back as the
        // default.
        AssistantName = assistantName;
        return this;
    }

    /// <summary>
    /// Sets a strategy that defines how the Model's context is handled if number of input tokens exceeds <see cref="OpenAIAssistantCopilotOptionsBase.MaxPromptTokens" /> in <see cref="OpenAIAssistantCopilotOptionsBase" />
    /// </summary>
    /// <param name="truncationStrategy">Value for <see cref="TruncationStrategy"/></param>
    /// <returns>The current instance of <see cref="OpenAIChatCopilotOptions" />.</returns>
    public OpenAIChatCopilotOptions WithTruncationStrategy(TruncationStrategy truncationStrategy)
    {
        TruncationStrategy = truncationStrategy;
        return this;
    }

    /// <summary>
    /// Sets the expiration period in days. After this time the assistant is considered expired and may be removed.
    /// </summary>
    /// <returns>The current instance of <see cref="OpenAIChatCopilotOptions" />.</returns>
    public OpenAIChatCopilotOptions WithVectorStoreExpireDays(int days)
    {
        // Goes through the property, so passing 0 makes VectorStoreExpireDays read back as 1.
        VectorStoreExpireDays = days;
        return this;
    }

    /// <summary>
    /// Controls whether the chat context the (thread history for OpenAI, or Chat messages for Gemini) should be restored from backup files.
    /// When true, saved threads are reloaded so the assistant can access all previously uploaded documents
    /// </summary>
    public OpenAIChatCopilotOptions WithRestoreContextFromBackup(bool restoreContext)
    {
        // Only sets the flag. Whether a restore happens depends on how the flag is read elsewhere;
        // ContextBackupJsonPath still has to be set for a backup file to be named.
        RestoreContextFromBackup = restoreContext;
        return this;
    }

    /// <summary>
    /// Sets the full path to the JSON file where all thread data such as history, document IDs, and vector stores will be saved or loaded from.
    /// </summary>
    /// <code lang="csharp">
    /// var options = OpenAIChatCopilotOptions.Create().WithContextBackupJsonPath("D:/ChatGPT/backups/thread_backup.json");
    /// </code>
    public OpenAIChatCopilotOptions WithContextBackupJsonPath(string filePath)
    {
        // Stores the path without validation; the value is kept exactly as passed, including null.
        ContextBackupJsonPath = filePath;
        return this;
    }
}
