/// <summary>
/// A descriptor whose identifier is a fixed string decoded from a constant key.
/// </summary>
[System.Serializable]
internal sealed class DefaultStringProvider : DescriptorBase3
{
    public override string GetIdentifier()
    {
        return StringDecoder2.GetString(1580225860);
    }
}
