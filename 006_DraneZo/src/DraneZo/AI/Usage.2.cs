/*
 * Records the token counts for one request as prompt, completion and total values. TotalTokens is
 * stored as received, not computed from the other two, and all three stay zero when the JSON omits
 * them.
 */
using System.Text.Json.Serialization;
namespace DraneZo.AI;
public class Usage
{
    private int _promptTokens;
    private int _completionTokens;
    private int _totalTokens;
    [JsonPropertyName("prompt_tokens")]
    public int PromptTokens
    {
        get => _promptTokens;
        set => _promptTokens = value;
    }
    [JsonPropertyName("completion_tokens")]
    public int CompletionTokens
    {
        get => _completionTokens;
        set => _completionTokens = value;
    }
    [JsonPropertyName("total_tokens")]
    public int TotalTokens
    {
        get => _totalTokens;
        set => _totalTokens = value;
    }
}
