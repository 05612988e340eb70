/// <summary>
/// Resolves a graphics matrix from a content scope and a graphics context.
/// </summary>
internal interface IMetadataResolver
{IGraphicsMatrix Resolve(IContentScope2 p0, IGraphicsContext5 p1);
}
