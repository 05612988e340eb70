/// <summary>
/// Abstract settings, resource-host and path-container base whose subclasses supply Resources.
/// </summary>
internal abstract class ResourceOwner : ISettingsBase, IPdfResourceHost, IPathContainer, IDocumentContext6
{
	public abstract DraneZo.Resources GetResources();
}
