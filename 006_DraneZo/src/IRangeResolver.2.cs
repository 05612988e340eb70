/// <summary>
/// Resolves an nsy into an aazw.
/// </summary>
internal interface IRangeResolver
{
    aazw Resolve(nsy p0);
}
