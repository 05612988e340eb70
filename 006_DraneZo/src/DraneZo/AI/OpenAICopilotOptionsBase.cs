namespace DraneZo.AI;

/// <summary>
/// Base class for OpenAI copilot options, containing shared properties and methods for all OpenAI copilots.
/// </summary>
public abstract class OpenAICopilotOptionsBase
{
    /// <summary>
    /// Gets or sets the model to use for the copilot's operations.
    /// </summary>
    public string Model
    {
        get => _model;
        set => _model = value;
    }

    /// <summary>
    /// Every derived options type starts with this model unless Model is set; assigning null is not
    /// blocked.
    /// </summary>
    private string _model = OpenAIModels.Gpt35Turbo;
}
