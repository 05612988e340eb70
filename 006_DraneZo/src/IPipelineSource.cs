/// <summary>
/// Generic contract that hands out an IGenericSource of the same element type.
/// </summary>
internal interface IPipelineSource<T>
{
    IGenericSource<T> GetSource();
}
