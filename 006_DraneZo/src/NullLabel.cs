/// <summary>
/// A SettingsBase variant whose key is a fixed decoded string, with antialiasing turned off, and
/// whose ToString serializes that same key through the inherited Serialize.
/// </summary>
internal sealed class NullLabel : SettingsBase
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey()
    {
        string result = StringDecoder2.GetString(1581196693);
        return result;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsAntialias()
    {
        return false;
    }

    public override string ToString()
    {
        string result = Serialize(StringDecoder2.GetString(1581196693));
        return result;
    }
}
