/// <summary>
/// Parser handler registered under a looked-up prefix key. For text that starts with that prefix,
/// it stores everything after the first ten characters as the current name and returns no command
/// result.
/// </summary>
internal sealed class PrefixedHandler : ParserBase2
{
    public override CommandResult ParseCore(string text)
    {
        SetCurrentName(text.Substring(10));
        return null;
    }
    public override bool CanParse(string text)
    {
        return text.StartsWith(StringTable5.Lookup(-843777049));
    }
    internal override void Load(System.Collections.Generic.Dictionary<string, ParserBase2> handlers)
    {
        handlers.Add(StringTable5.Lookup(-843777049), this);
    }
}
