/// <summary>
/// Maps one bjx path to another bjx path.
/// </summary>
internal interface IPathTransformer
{
    bjx TransformPath(bjx path);
}
