/// <summary>
/// Exposes bounds only, through a single getter.
/// </summary>
internal interface IContentSource
{
    //
    // Instance methods
    //
    IResolvedType GetBounds();
}
