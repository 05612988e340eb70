/// <summary>
/// Holds a type string, decoded at construction, and an initially empty message.
/// </summary>
internal sealed class TextPair {
    public string type = StringDecoder2.GetString(1580726572);
    public string messsage = string.Empty;
}
