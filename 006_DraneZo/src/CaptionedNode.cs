/// <summary>
/// Descriptor whose caption is a fixed string decoded from a constant key.
/// </summary>
[System.Serializable]
internal sealed class CaptionedNode : DescriptorBase3
{
    public override string GetCaption()
    {
        return StringDecoder2.GetString(1580236695);
    }
}
