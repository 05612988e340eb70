/// <summary>
/// Combines two vectors into a new one, or writes the result into a third vector.
/// </summary>
internal interface ITransformer
{
    IVector Transform(IVector first, IVector second);
    void TransformInPlace(IVector first, IVector second, IVector result);
}
