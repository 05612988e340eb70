/*
 * Builds a tree of named values and writes it as nested XML elements with name and value
 * attributes; id is kept but never written.
 */
using System;
using System.Collections.Generic;

internal sealed class TreeNode15
{
	public TreeNode15(int id, string name, string value)
	{
		this.id = id;
		this.name = name;
		this.value = value;
		children = new System.Collections.Generic.List<TreeNode15>();
	}
	public void AddChild(TreeNode15 child)
	{
		child.SetParent(this);
		// Children keep their insertion order, which is the order they are written in.
		children.Add(child);
	}
	/// <summary>
	/// Writes only the children, depth first, and not the node it is called on, so a root node
	/// serves as an unwritten container.
	/// </summary>
	public void WriteChildren(SafeXmlWriter writer)
	{
		for (int i = 0; ((i < children.Count)); ++i)
		{
			children[i].WriteTo(writer);
		}
	}
	private void WriteTo(SafeXmlWriter writer)
	{
		writer.StartElement(StringDecoder2.GetString(1580674504));
		writer.WriteAttributeString(StringDecoder2.GetString(1580717654), name);
		writer.WriteAttributeString(StringDecoder2.GetString(1580438103), value);
		WriteChildren(writer);
		writer.EndElement();
	}
	public int GetId()
	{
		return id;
	}
	public string GetName()
	{
		return name;
	}
	public string GetValue()
	{
		return value;
	}
	public TreeNode15 GetParent()
	{
		return parent;
	}
	public void SetParent(TreeNode15 node)
	{
		parent = node;
	}
	private System.Collections.Generic.List<TreeNode15> children;
	private int id;
	private string name;
	private string value;
	private TreeNode15 parent;
}
