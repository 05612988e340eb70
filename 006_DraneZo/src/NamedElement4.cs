internal sealed class NamedElement4 : AutoNumberedName
{
    protected override string GetDefaultName()
    {
        return StringDecoder2.DecodeString(1580680905);
    }
}
