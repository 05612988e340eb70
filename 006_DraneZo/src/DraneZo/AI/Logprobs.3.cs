using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DraneZo.AI;

/// <summary>
/// Log probability information for the choice.
/// </summary>
public class Logprobs
{
    /// <summary>
    /// A list of message content tokens.
    /// </summary>
    [JsonPropertyName("tokens")]
    public List<string> Tokens { get; set;  }

    /// <summary>
    /// The log probabilities of the tokens.
    /// </summary>
    [JsonPropertyName("token_logprobs")]
    public List<double?> TokenLogprobs { get; set;  }

    /// <summary>
    /// The most likely tokens with their log probabilities at each position.
    /// </summary>
    [JsonPropertyName("top_logprobs")]
    public List<Dictionary<string, double?>> TopLogprobs { get; set; }

    /// <summary>
    /// The character offsets of the tokens in the text.
    /// </summary>
    [JsonPropertyName("text_offset")]
    public List<int> TextOffset { get; set; }
}
