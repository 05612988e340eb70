/// <summary>
/// Looks up an ILookupResult from a single string argument.
/// </summary>
internal interface IElementLookup
{
    ILookupResult GetMotionFeaturesProcedural(string tableStore);
}
