/// <summary>
/// Supplies an IEntryList source.
/// </summary>
internal interface IProvider
{
    IEntryList GetSource();
}
