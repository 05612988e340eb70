/// <summary>
/// Resolves a resource from an array of candidate keys, with a separate fallback key.
/// </summary>
internal interface IResourceLoader3
{
	ResolvedResource Resolve(ResourceKey[] candidates, ResourceKey fallback);
}
