/// <summary>
/// Strategy whose text is always one fixed string from StringDecoder2.
/// </summary>
internal sealed class DefaultLabel : Strategy
{
    public override string GetText()
    {
        return StringDecoder2.GetString(1579421557);
    }
}
