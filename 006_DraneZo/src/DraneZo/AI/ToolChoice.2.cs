/*
 * Represents a tool choice that is either a plain string or an object carrying a tool type and a
 * CompletionFunction, exposed through IStringOrObject. The two values sit in separate fields and
 * each Is flag tests only its own field for null, so both can be true, or both false, if callers
 * set them that way.
 */
using System.Text.Json.Serialization;

namespace DraneZo.AI;

public class ToolChoice : IStringOrObject<ToolChoice.ObjectType>
{
    #region Fields

    #nullable enable
    private string? _stringValue;
    private ObjectType? _objectValue;
    #nullable disable

    #endregion

    #region Properties

    #nullable enable
    public string? StringValue
    {
        get => _stringValue;
        set => _stringValue = value;
    }
    
    public ObjectType? ObjectValue
    {
        get => _objectValue;
        set => _objectValue = value;
    }
    #nullable disable

    /// <summary>
    /// True whenever StringValue is non-null, whatever ObjectValue holds; an empty string still
    /// counts as a string value.
    /// </summary>
    public bool IsStringValue => StringValue != null;
    public bool IsObjectValue => ObjectValue != null;

    #endregion

    /// <summary>
    /// Object form of the choice, serialized under the JSON keys "type" and "function".
    /// </summary>
    public class ObjectType
    {
        #region Fields

        #nullable enable
        private string? _toolType;
        private CompletionFunction? _function;
        #nullable disable

        #endregion

        #region Properties

        #nullable enable
        [JsonPropertyName("type")]
        public string? ToolType
        {
            get => _toolType;
            set => _toolType = value;
        }
        
        [JsonPropertyName("function")]
        public CompletionFunction? Function
        {
            get => _function;
            set => _function = value;
        }
        #nullable disable

        #endregion
    }
}
