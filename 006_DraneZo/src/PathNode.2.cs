/*
 * Tree node with a name, a parent and children; FindChild matches names ignoring case and returns
 * the first match or null, and GetPath joins ancestor names root first with a StringTable5
 * separator.
 */
using System.Collections.Generic;
using System.Text;

internal class PathNode
{
	private string name;

	private PathNode parent;

	private List<PathNode> children = new List<PathNode>();

	internal string GetName()
	{
		return name;
	}

	internal void SetName(string value)
	{
		name = value;
	}

	internal List<PathNode> GetChildren()
	{
		return children;
	}

	internal PathNode GetParent()
	{
		return parent;
	}

	internal void SetParent(PathNode value)
	{
		parent = value;
	}

	public PathNode FindChild(string childName)
	{
		PathNode result = null;
		foreach (PathNode item in children)
		{
			if (item.GetName().Equals(childName, System.StringComparison.InvariantCultureIgnoreCase))
			{
				result = item;
				break;
			}
		}
		return result;
	}

	public string GetPath()
	{
		StringBuilder stringBuilder = new StringBuilder(GetName());
		for (PathNode node = parent; node != null; node = node.GetParent())
		{
			// Prepending each ancestor gives root-first order: c under b under a becomes a,
			// separator, b, separator, c.
			stringBuilder.Insert(0, StringTable5.Lookup(-844751364)).Insert(0, node.GetName());
		}
		return stringBuilder.ToString();
	}
}
