namespace DraneZo.AI;

using System.Text.Json;

/// <summary>
/// Base class for settings for OpenAI Assistant API requests.
/// </summary>
public abstract class OpenAIAssistantCopilotOptionsBase : OpenAICopilotOptionsBase
{
    private DocumentCollection openDocumentCollection;

    private string systemInstructions;

    /// <summary>
    /// Null here means the option was not given. Assigned values are kept as they are, with no
    /// range check.
    /// </summary>
    private double? temperatureValue;

    private double? topP;

    private int? maxPromptTokens;

    private int? maxCompletionTokens;

    /// <summary>
    /// What sampling temperature to use, between 0 and 2. Higher values like 0.8 will make the output more random, while lower values like 0.2 will make it more focused and deterministic.
    /// </summary>
    public double? Temperature
    {
        get { return temperatureValue; }
        set { temperatureValue = value; }
    }

    /// <summary>
    /// An alternative to sampling with temperature, called nucleus sampling, where the model considers the results of the tokens with top_p probability mass. So 0.1 means only the tokens comprising the top 10% probability mass are considered.
    /// We generally recommend altering this or temperature but not both.
    /// </summary>
    public double? TopP
    {
        get { return topP; }
        set { topP = value; }
    }

    /// <summary>
    /// The maximum number of prompt tokens that may be used over the course of the run.
    /// The run will make a best effort to use only the number of prompt tokens specified, across multiple turns of the run.
    /// If the run exceeds the number of prompt tokens specified, the run will end with status complete.
    /// </summary>
    public int? MaxPromptTokens
    {
        get { return maxPromptTokens; }
        set { maxPromptTokens = value; }
    }

    /// <summary>
    /// The maximum number of completion tokens that may be used over the course of the run.
    /// The run will make a best effort to use only the number of completion tokens specified, across multiple turns of the run.
    /// If the run exceeds the number of completion tokens specified, the run will end with status complete.
    /// </summary>
    public int? MaxCompletionTokens
    {
        get { return maxCompletionTokens; }
        set { maxCompletionTokens = value; }
    }

    /// <summary>
    /// The system instructions that the assistant uses. The maximum length is 32768 characters.
    /// </summary>
    public string SystemInstructions
    {
        // A null or empty value falls back to DefaultSystemMessage. Assigning an empty string
        // therefore restores the default instead of clearing the instructions.
        get { return string.IsNullOrEmpty(this.systemInstructions) ? this.DefaultSystemMessage : this.systemInstructions; }
        set { this.systemInstructions = value; }
    }

    /// <summary>
    /// Collection of documents to be analyzed by the model.
    /// </summary>
    public DocumentCollection DocumentCollection
    {
        get 
        {
            // The collection is created lazily on first read, so this getter never returns null.
            // Assigning null discards the current collection, and the next read creates a fresh
            // empty one.
            if (this.openDocumentCollection == null)
            {
                this.openDocumentCollection = new DocumentCollection();
            }

            return this.openDocumentCollection; 
        }

        set { this.openDocumentCollection = value; }
    }
}
