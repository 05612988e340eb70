/// <summary>
/// Descriptor whose label is a fixed string decoded from a constant key.
/// </summary>
[System.Serializable]
internal sealed class LabelledNode : DescriptorBase3
{
    public override string GetLabel()
    {
        return StringDecoder2.GetString(1580221289);
    }
}
