/// <summary>
/// Resolves a PathSegment to a yow result.
/// </summary>
internal interface IResourceResolver
{
    yow Resolve(PathSegment segment);
}
