/// <summary>
/// Font name provider whose name is one fixed string-table entry.
/// </summary>
internal sealed class DefaultTitle : FontNameBase
{
    public override string GetName()
    {
        return StringTable5.Lookup( -845079308 );
    }
}
