/// <summary>
/// Returns a new array of three decoded strings on every call.
/// </summary>
internal sealed class ChannelNames
{
    public static string[] GetChannelNames()
    {
        string[] names = { StringDecoder2.GetString(1580665695), StringDecoder2.GetString(1580665675), StringDecoder2.GetString(1580665631) };
        return names;
    }
}
