/// <summary>
/// Supplies a string looked up from StringDecoder2 as its default name.
/// </summary>
internal sealed class NameProvider5 : AutoNumberedName
{
    protected override string GetDefaultName()
    {
        return StringDecoder2.GetString(1580680914);
    }
}
