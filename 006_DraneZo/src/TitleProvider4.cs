/// <summary>
/// Supplies StyleDefinition2 with a style name taken from one fixed decoded string.
/// </summary>
internal sealed class TitleProvider4 : StyleDefinition2
{
    protected override string GetStyleName()
    {
        return StringDecoder2.GetString(1580692378);
    }
}
