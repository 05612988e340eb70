/// <summary>
/// Provider that returns an IDomImplementation for a given ProviderFactory2.
/// </summary>
internal interface IRecordSource : IProviderBase
{
    IDomImplementation GetRecord(ProviderFactory2 p0);
}
