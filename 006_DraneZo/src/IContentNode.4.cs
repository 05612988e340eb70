/// <summary>
/// Content node whose GetNext returns another IContentNode and whose GetChildren returns a list of
/// them, so implementations can be walked both sideways and downward; the other getters return
/// IPage, INodeLink2 and IResourceMap values.
/// </summary>
internal interface IContentNode
{
	IPage GetName();

	IContentNode GetNext();

	INodeLink2 GetStyle();

	IResourceMap GetText();

	System.Collections.Generic.List<IContentNode> GetChildren();

	INodeLink2 GetSpan();
}
