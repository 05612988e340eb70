/*
 * Holds an ordered list of group items. Clone copies each child through the child's own Clone and
 * attaches render settings cloned from NodeFactory5. SetChildren refills the existing list instead
 * of replacing it.
 */
using System.Collections.Generic;

internal sealed class NodeGroup : IGroupItem
{
	private List<IGroupItem> children;

	public NodeGroup()
	{
		children = new List<IGroupItem>();
	}

	public override object Clone()
	{
		NodeGroup obj = new NodeGroup();
		foreach (IGroupItem child in this.children)
		{
			obj.GetChildren().Add((IGroupItem)child.Clone());
		}
		obj.SetRenderSettings((RenderSettings6)NodeFactory5.Clone());
		return obj;
	}

	public IList<IGroupItem> GetChildren()
	{
		return children;
	}

	public void SetChildren(IList<IGroupItem> a)
	{
		children.Clear();
		foreach (IGroupItem item in a)
		{
			children.Add(item);
		}
	}
}
