using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;

internal abstract class BaseNode2 : IPropertyList
{
	// Doc: Protected field used to store child objects.
	protected IList<object> children;

	public override abstract string ToString();

	public abstract IPropertyList Parent();

	[SpecialName]
	public abstract int Version();

	[SpecialName]
	public abstract int IndexOf();

	[SpecialName]
	public abstract void RemoveAt(int value);

	[SpecialName]
	public abstract int Rank();

	[SpecialName]
	public abstract void Resize(int value);

	[SpecialName]
	public abstract string Name();

	// Doc: Gets the number of child nodes.
	[SpecialName]
	public virtual int Capacity()
	{
		if (children == null)
		{
			return 0;
		}
		return children.Count;
	}

	// Doc: Gets a value indicating whether this node is a document set node.
	[SpecialName]
	public virtual bool IsEmpty()
	{
		return false;
	}

	[SpecialName]
	public virtual int Offset()
	{
		return 0;
	}

	[SpecialName]
	public virtual int Hash()
	{
		return 0;
	}

	// Doc: Gets the child node with the specified index.
	public virtual IPropertyList Slice(int index)
	{
		if (children == null || index >= children.Count)
		{
			return null;
		}
		return (BaseNode2)children[index];
	}

	// Doc: Gets the list of child nodes.
	public IList<object> GetChildList()
	{
		return children;
	}

	// Doc: Appends a child, or all children of a document set node.
	public virtual void Append(IPropertyList child)
	{
		if (child == null)
		{
			return;
		}
		BaseNode2 node = (BaseNode2)(object)child;
		if (node.IsEmpty())
		{
			if (this.children != null && (object)this.children == (object)node.children)
			{
				throw new InvalidOperationException(StringDecoder2.DecodeString(1580708753));
			}
			if (node.children != null)
			{
				if (this.children != null)
				{
					int count = node.children.Count;
					for (int i = 0; i < count; i++)
					{
						IPropertyList item = (IPropertyList)node.GetChildList()[i];
						this.children.Add(item);
						item.CopyFrom(this);
						item.SetSize(this.children.Count - 1);
					}
					return;
				}
				this.children = node.children;
				Clear();
				return;
			}
		}
		else
		{
			if (this.children == null)
			{
				this.children = CreateChildList();
			}
			this.children.Add(child);
			node.CopyFrom(this);
			node.SetSize(this.children.Count - 1);
		}
	}

	// Doc: Appends all children from another nodes list.
	public void AddChildren(IList<object> nodes)
	{
		for (int i = 0; i < nodes.Count; i++)
		{
			IPropertyList item = (IPropertyList)nodes[i];
			Append(item);
		}
	}

	// Doc: Sets a child at the specified index of the sibling node list.
	// Param: index: The zero-based index of the child to insert.
	// Param: child: Child object for insert.
	public virtual void Insert(int index, IPropertyList child)
	{
		if (child == null)
		{
			return;
		}
		if (child.IsEmpty())
		{
			string text = StringDecoder2.DecodeString(1580708427);
			throw new ArgumentException(text);
		}
		if (this.children == null)
		{
			this.children = CreateChildList();
		}
		if (index == this.children.Count)
		{
			this.children.Add(child);
		}
		else
		{
			this.children[index] = child;
		}
		child.CopyFrom(this);
		child.SetSize(index);
	}

	// Doc: Removes a child at the specified index of the sibling node list.
	// Param: index: The zero-based index of the child to remove.
	// Returns: Removed item.
	public virtual object GetItem(int index)
	{
		if (children == null)
		{
			return null;
		}
		BaseNode2 removed = (BaseNode2)children[index];
		children.RemoveAt(index);
		UpdateChildIndices(index);
		return removed;
	}

	// Doc: Replaces sibling child nodes.
	// Param: start: The first index the content child items are inserted as the old items between start and end is replaced.
	// Param: end: The last index.
	// Param: newNodes: The new node or node list which items should be inserted between start and end.
	public virtual void ReplaceChildren(int start, int end, object newNodes)
	{
		if (this.children == null)
		{
			throw new ArgumentException(StringDecoder2.DecodeString(1580708448));
		}
		int num = end - start + 1;
		BaseNode2 node = (BaseNode2)newNodes;
		IList<object> list;
		if (node.IsEmpty())
		{
			list = node.GetChildList();
		}
		else
		{
			list = new List<object>(1);
			list.Add(node);
		}
		int count = list.Count;
		int difference = num - count;
		if (difference == 0)
		{
			int j = 0;
			for (int i = start; i <= end; i++)
			{
				BaseNode2 child = (BaseNode2)list[j];
				children[i] = child;
				child.CopyFrom(this);
				child.SetSize(i);
				j++;
			}
			return;
		}
		if (difference > 0)
		{
			for (int i = 0; i < count; i++)
			{
				children[start + i] = list[i];
			}
			int removeIndex = start + count;
			for (int k = removeIndex; k <= end; k++)
			{
				children.RemoveAt(removeIndex);
			}
			UpdateChildIndices(start);
			return;
		}
		int d = 0;
		for (; d < num; d++)
		{
			children[start + d] = list[d];
		}
		for (; d < count; d++)
		{
			children.Insert(start + d, list[d]);
		}
		UpdateChildIndices(start);
	}

	// Doc: Creates a node list for the node. This method is called when nodes are added or replaced. Accessible from derived classes.
	protected internal virtual IList<object> CreateChildList()
	{
		return new List<object>();
	}

	// Doc: Updates the indices of all child nodes.
	public virtual void Clear()
	{
		UpdateChildIndices(0);
	}

	// Doc: Updates the indices of the child nodes starting at the given index. Accessible from derived classes.
	public virtual void UpdateChildIndices(int start)
	{
		int count = Capacity();
		for (int i = start; i < count; i++)
		{
			IPropertyList child = Slice(i);
			child.SetSize(i);
			child.CopyFrom(this);
		}
	}

	public virtual void Detach()
	{
		Reparent(null, -1);
	}

	public virtual void Reparent(IPropertyList newParent, int offset)
	{
		if ((object)newParent != (object)Clone())
		{
			string text = (newParent == null) ? null : newParent.ToString();
			throw new ArgumentException(StringDecoder2.DecodeString(1580708373) + text + StringDecoder2.DecodeString(1580708400) + ((object)Clone())?.ToString());
		}
		if (offset != Size())
		{
			string message = StringDecoder2.DecodeString(1580708550) + offset.ToString() + StringDecoder2.DecodeString(1580708400) + Size().ToString();
			throw new NotSupportedException(message);
		}
		int count = Capacity();
		for (int i = 0; i < count; i++)
		{
			((WrapperNode2)(object)Slice(i)).Reparent(this, i);
		}
	}

	[SpecialName]
	public virtual int Size()
	{
		return 0;
	}

	// Doc: Updates index variable of the child node.
	[SpecialName]
	public virtual void SetSize(int index)
	{
	}

	// Doc: Gets the instance of the parent node.
	[SpecialName]
	public virtual IPropertyList Clone()
	{
		return null;
	}

	// Doc: Updates instance of the parent node.
	[SpecialName]
	public virtual void CopyFrom(IPropertyList parent)
	{
	}

	// Doc: Returns node and children list in text form.
	// Returns: Node and children tree in text form.
	public virtual string Label()
	{
		if (children == null || children.Count == 0)
		{
			return ToString();
		}
		StringBuilder stringBuilder = new StringBuilder();
		if (!IsEmpty())
		{
			stringBuilder.Append('(');
			stringBuilder.Append(ToString());
			stringBuilder.Append(' ');
		}
		for (int i = 0; children != null && i < children.Count; i++)
		{
			BaseNode2 child = (BaseNode2)children[i];
			if (i > 0)
			{
				stringBuilder.Append(' ');
			}
			stringBuilder.Append(child.Label());
		}
		if (!IsEmpty())
		{
			stringBuilder.Append(')');
		}
		return stringBuilder.ToString();
	}
}
