/// <summary>
/// Returns the label text that StringDecoder2 yields for one fixed key.
/// </summary>
internal sealed class LabelProvider15 : ResourceUrlBase
{
    internal string GetLabel()
    {
        return StringDecoder2.GetString(1581212530);
    }
}
