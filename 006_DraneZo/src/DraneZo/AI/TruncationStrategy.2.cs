/*
 * Carries a truncation strategy as a type string and an optional message count, bound to the JSON
 * keys "type" and "last_messages".
 */
using System.Text.Json.Serialization;

namespace DraneZo.AI;

public class TruncationStrategy
{
    #region Fields

    #nullable enable
    private string? _strategyType;
    private int? _lastMessages;
    #nullable disable

    #endregion

    #region Properties

    #nullable enable
    [JsonPropertyName("type")]
    public string? StrategyType
    {
        get => _strategyType;
        set => _strategyType = value;
    }
    
    /// <summary>
    /// Nullable, so a strategy type can be given without a count, and a count of 0 stays distinct
    /// from no count.
    /// </summary>
    [JsonPropertyName("last_messages")]
    public int? LastMessages
    {
        get => _lastMessages;
        set => _lastMessages = value;
    }
    #nullable disable

    #endregion
}
