namespace DraneZo.AI;

public abstract class OpenAIAssistantCopilotOptionsBase : OpenAICopilotOptionsBase
{
    private DocumentCollection? _documentCollection;
    private string? _systemInstructions;
    private double? _temperature; 
    private double? _topP;
    private int? _maxPromptTokens;
    private int? _maxCompletionTokens;
    
    /// <summary>
    /// Gets or sets the collection of documents used in the communication with OpenAI. 
    /// </summary>
    public DocumentCollection DocumentCollection
    {
        get
        {
            // Created on first read, so the getter never returns null; assigning null gives a
            // fresh empty collection on the next read.
            _documentCollection ??= new DocumentCollection();
            return _documentCollection;
        }
        set => _documentCollection = value;
    }

    /// <summary>
    /// Gets or sets the instructions provided to OpenAI.
    /// </summary>
    public string SystemInstructions
    {
        // Null or empty instructions read back as the CopilotStrings default, so this getter never
        // yields an empty string.
        get => !string.IsNullOrEmpty(_systemInstructions) ? _systemInstructions : CopilotStrings.SystemInstructionsNotProvided;
        set => _systemInstructions = value;
    }

    public double? Temperature { get => _temperature; set => _temperature = value; }
    public double? TopP { get => _topP; set => _topP = value; }
    public int? MaxPromptTokens { get => _maxPromptTokens; set => _maxPromptTokens = value; }
    public int? MaxCompletionTokens { get => _maxCompletionTokens; set => _maxCompletionTokens = value; }
}
