/*
 * Tree node that joins its parent's child list when it is built. It stores an escaped, interned
 * FullName and a Path built from the parent's Path and the raw name. A root has no Path, so its
 * children's Path is just their name. MarkDirty flags a node and every ancestor up to the root.
 */
using System;
using System.Collections.Generic;
internal sealed class PathNode
{
	internal string FullName;

	internal string Path;

	internal int Position;

	internal PathNode Parent;

	internal List<PathNode> Children;

	internal bool IsDirty;

	internal int Index;

	internal ValueKind2 Extent = ValueKind2.IsNull;

	internal PathNode(PathNode parent, string name, int position, int index, StringPool pool)
	{
		Parent = parent;
		FullName = pool.Intern(JsonWriter.EscapeString(name));
		Position = position;
		Index = index;
		if (parent != null)
		{
			if (parent.Children == null)
			{
				parent.Children = new List<PathNode>();
			}
			parent.Children.Add(this);
		}
		if (parent != null)
		{
			Path = ((parent.Path != null) ? (parent.Path + StringTable.GetString(-301356944) + name) : name);
		}
	}

	internal void MarkDirty()
	{
		IsDirty = true;
		// Walks up the Parent links so every enclosing node is also marked dirty.
		for (PathNode node = Parent; node != null; node = node.Parent)
		{
			node.IsDirty = true;
		}
	}
}
