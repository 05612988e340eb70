/// <summary>
/// Style definition whose name is a fixed string from StringDecoder2.
/// </summary>
internal sealed class LabelProvider8 : StyleDefinition2
{
    protected override string GetStyleName()
    {
        return StringDecoder2.GetString(1580692286);
    }
}
