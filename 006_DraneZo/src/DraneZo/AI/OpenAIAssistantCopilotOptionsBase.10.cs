namespace DraneZo.AI;

public abstract class OpenAIAssistantCopilotOptionsBase : OpenAICopilotOptionsBase
{
    private DocumentCollection _documentCollection;
    private string _systemInstructions;
    /// <summary>
    /// Null means unset for these sampling and token values; no range or sign is checked when they
    /// are assigned.
    /// </summary>
    private double? _temperature;
    private double? _topP;
    private int? _maxPromptTokens;
    private int? _maxCompletionTokens;

    /// <summary>
    /// Initializes the assistant copilot options.
    /// </summary>
    /// <param name="apiType">The AI API type.</param>
    /// <param name="modelName">The model name. e.g. gpt-4o</param>
    protected OpenAIAssistantCopilotOptionsBase(AIApiType apiType, string modelName) : base(apiType, modelName)
    {
    }

    /// <summary>
    /// The system level instructions that the assistant will follow. e.g. "You are a helpful assistant.".
    /// A default prompt is returned when none is set.
    /// </summary>
    public string SystemInstructions
    {
        // Null and empty are treated alike, so assigning either makes the getter return the
        // default prompt again.
        get => !string.IsNullOrEmpty(_systemInstructions) ? _systemInstructions : AssistantConstants.AssistantPromptDefault;
        set => _systemInstructions = value;
    }

    /// <summary>
    /// The temperature to use for the assistant. Optional.
    /// </summary>
    public double? Temperature
    {
        get => _temperature;
        set => _temperature = value;
    }

    /// <summary>
    /// Gets or sets the TopP value for controlling the diversity of the generated text. Optional
    /// </summary>
    public double? TopP
    {
        get => _topP;
        set => _topP = value;
    }

    /// <summary>
    /// Gets or sets the maximum number of prompt tokens. Optional.
    /// </summary>
    public int? MaxPromptTokens
    {
        get => _maxPromptTokens;
        set => _maxPromptTokens = value;
    }

    /// <summary>
    /// Gets or sets the maximum number of tokens to generate in the completion.
    /// This value controls the length of the generated text and can be used to limit the response length.
    /// </summary>
    public int? MaxCompletionTokens
    {
        get => _maxCompletionTokens;
        set => _maxCompletionTokens = value;
    }

    /// <summary>
    /// Collection of documents.
    /// </summary>
    public DocumentCollection DocumentCollection
    {
        // Created on first read, so this getter never returns null; assigning null makes the next
        // read create a new empty collection.
        get => _documentCollection ??= new DocumentCollection();
        set => _documentCollection = value;
    }
}
