/// <summary>
/// Resolves an ISearchable from a convert source at an integer index.
/// </summary>
internal interface IResolver2
{
    ISearchable Resolve(ConvertSource source, int index);
}
