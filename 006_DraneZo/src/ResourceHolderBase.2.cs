internal abstract class ResourceHolderBase : ContentStreamBase, ChildPage, IContainerNode, ContentItem2
{
	/// <summary>
	/// global:: resolves from the root namespace, so a nearby DraneZo namespace cannot shadow
	/// this type.
	/// </summary>
	public abstract global::DraneZo.Resources GetResources2();
}
