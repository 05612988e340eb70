/// <summary>
/// Produces an ITransform from a page transformer, or its inverse when the flag is set.
/// </summary>
internal interface IPageFilter
{
    ITransform Apply(bool inverse, IPageTransformer transformer);
}
