/// <summary>
/// Combines a first dfm with an array of other dfm values into one dfm.
/// </summary>
internal interface ICombiner
{
    dfm Combine(dfm first, dfm[] others);
}
