/// <summary>
/// Exposes arrays of cdm shadings and plj patterns for painting.
/// </summary>
internal interface IPaintSource
{
    cdm[] GetShadings();
    plj[] GetPatterns();
}
