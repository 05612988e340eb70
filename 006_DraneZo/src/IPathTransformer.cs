/// <summary>
/// Produces a path segment from an operand, given a term index, a context and options.
/// </summary>
internal interface IPathTransformer
{
    PathSegment Transform(int termIndex, PathSegment operand, PathContext op, PathOptions model);
}
