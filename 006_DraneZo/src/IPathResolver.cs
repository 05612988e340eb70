/// <summary>
/// Resolves a path segment into a ResolvedPath.
/// </summary>
interface IPathResolver {
  ResolvedPath Resolve(PathSegment segment);
}
