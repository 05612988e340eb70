/// <summary>
/// Supplies its default name by decoding a string from a numeric identifier.
/// </summary>
internal sealed class LabelProvider4 : AutoNumberedName {
    protected override string GetDefaultName()
    {
        return StringDecoder2.DecodeString(1580674644);
    }

}
