/// <summary>
/// Converts one path segment into a kwb result.
/// </summary>
internal interface IContentConverter
{
    kwb Convert(PathSegment segment);
}
