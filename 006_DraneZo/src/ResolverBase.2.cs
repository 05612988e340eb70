/// <summary>
/// Abstract COM-visible resolver whose subclasses report whether they can resolve a provider and
/// produce a ResolvedResource from it.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]

[ApiVersion(ApiVersionKind.Level1)]

internal abstract class ResolverBase

{
	public abstract bool CanResolve(IResourceProvider provider);

	public abstract ResolvedResource Resolve(IResourceProvider provider);

}
