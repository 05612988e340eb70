/// <summary>
/// Transformer contract that maps one qdk to another.
/// </summary>
internal interface ITransformer
{
    qdk Transform(qdk p0);
}
