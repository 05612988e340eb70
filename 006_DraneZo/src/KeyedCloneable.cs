/// <summary>
/// Config node whose value key is a fixed decoded string. Its ParentNode returns a new instance of
/// the same type.
/// </summary>
internal sealed class KeyedCloneable : ConfigNode
{
    internal override ConfigNode ParentNode()
    {
        return new KeyedCloneable();
    }

    internal static string KeyText()
    {
        return StringDecoder2.GetString(1580919282);
    }

    internal override string GetValueKey()
    {
        return KeyText();
    }
}
