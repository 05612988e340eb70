/// <summary>
/// Rule named from the string table whose GetValue returns the inherited value, ignoring the
/// context.
/// </summary>
internal sealed class NamedDescriptor2 : RuleBase3
{
    public override string GetName() => StringTable5.Lookup(-844736253);

    public override int GetValue(RtfContext context)
    {
        return value;
    }
}
