using Newtonsoft.Json;
using System.Collections.Generic;

/// <summary>
/// JSON payload of a chat-completion request.
/// </summary>
internal sealed class ChatRequest
{
    private string model;
    private List<ChatMessage2> messages;
    /// <summary>
    /// Null means no token limit was chosen; a set value is serialized as "max_tokens".
    /// </summary>
    private int? maxTokens;
    /// <summary>
    /// Unlike maxTokens this is not nullable, so an unset count is serialized as 0 under "n".
    /// </summary>
    private int sampleCount;
    /// <summary>
    /// An unset temperature is serialized as 0.0, since double has no unset state.
    /// </summary>
    private double temperature;

    /// <summary>
    /// Gets or sets the model used for chat completion.
    /// </summary>
    [JsonProperty("model")]
    public string Model
    {
        get
        {
            return model;
        }
        set
        {
            // Stored as given; null is not rejected here.
            model = value;
        }
    }

    /// <summary>
    /// Gets or sets the messages that make up the conversation.
    /// </summary>
    [JsonProperty("messages")]
    public List<ChatMessage2> Messages
    {
        get
        {
            return messages;
        }
        set
        {
            // The list is stored by reference, so later additions by the caller appear in the
            // payload.
            messages = value;
        }
    }

    /// <summary>
    /// Gets or sets the maximum number of tokens to generate.
    /// </summary>
    [JsonProperty("max_tokens")]
    public int? MaxTokens
    {
        get
        {
            return maxTokens;
        }
        set
        {
            maxTokens = value;
        }
    }

    /// <summary>
    /// Gets or sets the number of chat completion choices to generate.
    /// </summary>
    [JsonProperty("n")]
    public int SampleCount
    {
        get
        {
            return sampleCount;
        }
        set
        {
            sampleCount = value;
        }
    }

    /// <summary>
    /// Gets or sets the sampling temperature.
    /// </summary>
    [JsonProperty("temperature")]
    public double Temperature
    {
        get
        {
            return temperature;
        }
        set
        {
            temperature = value;
        }
    }
}
