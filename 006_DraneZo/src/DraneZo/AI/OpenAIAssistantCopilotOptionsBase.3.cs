namespace DraneZo.AI;

/// <summary>
/// Base class for OpenAI Copilot options that use the Assistants API.
/// </summary>
public abstract class OpenAIAssistantCopilotOptionsBase : OpenAICopilotOptionsBase
{
    private DocumentCollection _documentCollection;
    private string _systemInstructions;
    /// <summary>
    /// Null means unset for these three values; no range is checked here.
    /// </summary>
    private double? _temperature;
    private double? _topP;
    private int? _maxCompletionTokens;
    
    /// <summary>
    /// Gets or sets the sampling temperature to control the level of creativity in model’s answers.
    /// </summary>
    public double? Temperature
    {
        get => _temperature;
        set => _temperature = value;
    }

    /// <summary>
    /// Gets or sets the Top P parameter for nucleus sampling, controlling the diversity of model's output.
    /// </summary>
    public double? TopP
    {
        get => _topP;
        set => _topP = value;
    }

    /// <summary>
    /// Gets or sets the Max Tokens property.
    /// </summary>
    public int? MaxCompletionTokens
    {
        get => _maxCompletionTokens;
        set => _maxCompletionTokens = value;
    }

    /// <summary>
    /// Gets or sets the system instructions for the Copilot model.
    /// This sets the assistants behavior
    /// </summary>
    public string SystemInstructions
    {
        // A null or empty value falls back to the default, so assigning either restores the
        // default instructions.
        get => string.IsNullOrEmpty(_systemInstructions) ? 
                   DefaultValues.DefaultAssistantInstructions : 
                   _systemInstructions;
        set => _systemInstructions = value;
    }
    
    /// <summary>
    /// Gets or sets the collection of documents associated with the Assistant.
    /// </summary>
    public DocumentCollection DocumentCollection
    {
        get
        {
            // Created on first read so documents can be added without assigning a collection.
            // Assigning null makes the next read create a fresh empty one.
            if (_documentCollection == null)
            {
                _documentCollection = new DocumentCollection();
            }
            return _documentCollection;
        }
        set => _documentCollection = value;
    }
}
