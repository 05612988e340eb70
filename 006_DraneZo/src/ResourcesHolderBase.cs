/*
 * Abstract document object base whose subclasses must supply their Resources collection.
 */
#pragma warning disable 1591
internal abstract class ResourcesHolderBase : DocumentObjectBase, IResourceOwner, IResourceCollection2, IPdfPageSource
{
	public abstract DraneZo.Resources GetResources();
}
