/*
 * Builds a tree of folder, item and reference nodes from a node tree read out of a zip package
 * entry, and writes it back through a visitor. LoadFromPackage must run first, because AttachNode
 * and AttachUniqueNode look up targets under Children[0], the folder it adds. Paths are split on
 * '/' with empty parts dropped and reversed, so FindNode can consume them from the end of the
 * list, one level per recursion.
 */
using System;
using System.Collections;
using System.IO;

internal sealed class NodeTreeLoader : VisitableNode
{
	internal NodeTreeLoader(string name)
	{
		Name = name;
	}

	internal override void WriteName(ref string name)
	{
	}

	internal override void WriteTo(Visitor visitor)
	{
		((SourceWrapper)visitor).Source.GetEntry(Name).SetTimestamp(DateTime.Now);
		// Output is cleared so the children's writes collect only this node's content, which is
		// written once at the end.
		visitor.Output = string.Empty;
		foreach (VisitableNode child in Children)
		{
			child.WriteTo(visitor);
		}
		visitor.Write(visitor.Output);
	}

	internal void LoadFromPackage(ZipArchive package, string entryName)
	{
		ChartSheetTree tree = new ChartSheetTree();
		ArchiveEntry entry = package.GetEntry(entryName);
		// A missing entry leaves the tree unchanged, and the stream is closed even if loading
		// fails.
		if (entry != null)
		{
			FolderNode folder = new FolderNode();
			Stream inputStream = package.OpenEntryStream(entry);
			try
			{
				tree.Load(inputStream);
				folder.Title = StringTable.Get(-301382935);
				AddChild(folder);
				LoadChildren(tree, folder);
			}
			finally
			{
				inputStream.Close();
			}
		}
	}

	/// <summary>
	/// The path list is consumed as the search descends: each matched segment is removed, so the
	/// caller's list is changed. With a non-empty parent, the list needs at least one segment.
	/// </summary>
	internal VisitableNode FindNode(VisitableNode parent, ArrayList path)
	{
		foreach (VisitableNode child in parent.Children)
		{
			if (child.Name == (string)path[path.Count - 1])
			{
				if (path.Count >= 2)
				{
					path.RemoveAt(path.Count - 1);
					return FindNode(child, path);
				}
				return child;
			}
		}
		return null;
	}

	internal void AttachNode(string path, VisitableNode node)
	{
		// Example: "a//b/" becomes segments [b, a], so "a" is matched first, then "b" under it.
		string[] parts = path.Split('/');
		ArrayList segments = new ArrayList();
		Array.Reverse(parts);
		foreach (string part in parts)
		{
			if (part.Length != 0)
			{
				segments.Add(part);
			}
		}
		VisitableNode target = FindNode((FolderNode)Children[0], segments);
		if (target != null)
		{
			// If no node matches the path, the new node is dropped silently.
			target.AddChild(node);
		}
	}

	internal void ReserveNode(string path, string name, string value)
	{
	}

	internal void LoadChildren(Node source, VisitableNode parent)
	{
		foreach (Node child in source.GetChildren())
		{
			switch (child.Kind)
			{
			// Document-level nodes make no new node: they retitle the current folder and their
			// children load into it.
			case NodeKind2.Document:
			case NodeKind2.DocumentFragment:
			{
				FolderNode folder = (FolderNode)parent;
				folder.Title = child.GetLabel();
				LoadChildren(child, folder);
				break;
			}
			case NodeKind2.Element:
			{
				VisitableNode created;
				// The label suffix decides the node type: a match creates a reference node, and
				// anything else creates an item node. Both copy every attribute by local name.
				if (child.GetLabel().EndsWith(StringTable.Get(-301383125)))
				{
					ReferenceNode reference = new ReferenceNode(child.GetLocalName());
					foreach (TextAttribute attribute in child.GetAttributes())
					{
						reference.Attributes.Add(new NodeAttribute(attribute.GetLocalName(), attribute.Value));
					}
					created = reference;
				}
				else
				{
					ItemNode item = new ItemNode(child.GetLocalName(), child.GetDisplayName());
					foreach (TextAttribute attribute in child.GetAttributes())
					{
						item.Attributes.Add(new NodeAttribute(attribute.GetLocalName(), attribute.Value));
					}
					created = item;
				}
				// The node is attached before its own children load, so the tree is built
				// top-down. Kinds other than those listed are skipped.
				parent.AddChild(created);
				LoadChildren(child, created);
				break;
			}
			}
		}
	}

	internal void AttachUniqueNode(string path, VisitableNode node)
	{
		string[] parts = path.Split('/');
		ArrayList segments = new ArrayList();
		Array.Reverse(parts);
		foreach (string part in parts)
		{
			if (part.Length != 0)
			{
				segments.Add(part);
			}
		}
		VisitableNode target = FindNode((FolderNode)Children[0], segments);
		if (target == null)
		{
			return;
		}
		int number;
		if (node is ReferenceNode)
		{
			ReferenceNode reference = node as ReferenceNode;
			foreach (NodeAttribute attribute in reference.Attributes)
			{
				// A matching attribute gets the target's future child position appended; with two
				// children already present, "Item" becomes "Item3".
				if (attribute.Name == StringTable.Get(-301379807))
				{
					NodeAttribute renamed = attribute;
					string value = attribute.Value;
					number = target.Children.Count + 1;
					renamed.Value = value + number.ToString();
				}
			}
		}
		else if (node is ItemNode)
		{
			ItemNode item = node as ItemNode;
			foreach (NodeAttribute attribute in item.Attributes)
			{
				if (attribute.Name == StringTable.Get(-301379807))
				{
					NodeAttribute renamed = attribute;
					string value = attribute.Value;
					number = target.Children.Count + 1;
					renamed.Value = value + number.ToString();
				}
			}
		}
		target.AddChild(node);
	}
}
