/*
 * Holds one tool call as JSON-bound id, type and function values. Each is nullable, so any of them
 * can be absent from a deserialized payload.
 */
using System.Text.Json.Serialization;

namespace DraneZo.AI;

public class ToolCall
{
    #region Fields

    #nullable enable
    private string? _id;
    private string? _toolType;
    private Function? _function;
    #nullable disable

    #endregion

    #region Properties

    #nullable enable
    [JsonPropertyName("id")]
    public string? Id
    {
        get => _id;
        set => _id = value;
    }
    
    [JsonPropertyName("type")]
    public string? ToolType
    {
        get => _toolType;
        set => _toolType = value;
    }
    
    /// <summary>
    /// The property shares its name with its type Function, which C# allows.
    /// </summary>
    [JsonPropertyName("function")]
    public Function? Function
    {
        get => _function;
        set => _function = value;
    }
    #nullable disable

    #endregion
}
