/// <summary>
/// Turns PathData into PathData and can clone itself as another IRecursiveNode.
/// </summary>
internal interface IRecursiveNode
{
    PathData ApplyTo(PathData path);
    IRecursiveNode Clone();
}
