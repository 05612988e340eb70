/// <summary>
/// Exposes its content as an IVectorMath2 through a single getter.
/// </summary>
internal interface IContentHolder
{
    IVectorMath2 GetContent();
}
