/*
 * Holds token counts that Newtonsoft.Json maps to the prompt_tokens, completion_tokens and
 * total_tokens keys; each property just reads and writes its backing field.
 */
using Newtonsoft.Json;

internal sealed class TokenUsage
{
    [JsonProperty(PropertyName = "prompt_tokens")]
    public int PromptTokens
    {
        get
        {
            return promptTokens;
        }

        set
        {
            promptTokens = value;
        }
    }

    private int promptTokens;

    [JsonProperty(PropertyName = "completion_tokens")]
    public int CompletionTokens
    {
        get
        {
            return completionTokens;
        }

        set
        {
            completionTokens = value;
        }
    }

    private int completionTokens;

    /// <summary>
    /// Stored as given; it is not computed from the other two counts.
    /// </summary>
    [JsonProperty(PropertyName = "total_tokens")]
    public int TotalTokens
    {
        get
        {
            return totalTokens;
        }

        set
        {
            totalTokens = value;
        }
    }

    private int totalTokens;
}
