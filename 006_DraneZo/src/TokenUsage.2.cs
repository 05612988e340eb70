/*
 * Holds token counts that Json.NET maps to and from the keys prompt_tokens, completion_tokens and
 * total_tokens. The properties only store what they are given, so the total is never computed
 * from, or checked against, the other two counts.
 */
using Newtonsoft.Json;

internal sealed class TokenUsage
{
    private int promptTokens;

    private int completionTokens;

    private int totalTokens;

    [JsonProperty("prompt_tokens")]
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

    [JsonProperty("completion_tokens")]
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

    [JsonProperty("total_tokens")]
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
}
