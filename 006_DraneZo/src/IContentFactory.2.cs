/// <summary>
/// Creates an IResourceScope from an IGraphicsContext2 and hyu content, and is tagged with the
/// Extended API level.
/// </summary>
[ElementKind(ApiLevel.Extended)]
internal interface IContentFactory
{
	IResourceScope Create(IGraphicsContext2 context, hyu content);
}
