/// <summary>
/// Render node that exposes an owning named-object collection and a List of child render nodes.
/// </summary>
internal interface IContentGroup : IRenderNode

{
	INamedObjectCollection GetOwner();

	System.Collections.Generic.List<IRenderNode> GetChildren2();

}
