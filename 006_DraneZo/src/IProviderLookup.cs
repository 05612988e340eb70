/// <summary>
/// Maps an fbk value to an INumericRecord.
/// </summary>
internal interface IProviderLookup
{
    INumericRecord ResolveProvider(fbk p0);
}
