/// <summary>
/// A JSON message with a content string and a role; StringEnumConverter with camelCaseText true
/// writes the role as camel-case text.
/// </summary>
internal sealed class ChatMessage2
{
    private string content;
    private qpb role;
    [Newtonsoft.Json.JsonProperty("content")]
    public string Content { get { return content; } set { content = value; } }

    [Newtonsoft.Json.JsonProperty("role")]
    [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter), true)]
    public qpb Role
    {
        get { return role; }

        set { role = value; }
    }
}
