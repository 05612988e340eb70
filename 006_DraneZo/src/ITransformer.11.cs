/// <summary>
/// Transforms a block source into a transform result.
/// </summary>
internal interface ITransformer
{
    ITransformResult Transform(IBlockSource source);
}
