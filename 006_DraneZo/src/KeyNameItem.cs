/// <summary>
/// A ConfigNode whose name is a fixed decoded string and whose ParentNode call returns a new
/// KeyNameItem.
/// </summary>
internal sealed class KeyNameItem : ConfigNode
{
    internal override ConfigNode ParentNode()
    {
        return (new KeyNameItem());
    }

    internal static string GetKeyName()
    {
        return StringDecoder2.GetString(1580919313);
    }

    internal override string __nb54bbfe4de0a2a37b40b0702()
    {
        return GetKeyName();
    }
}
