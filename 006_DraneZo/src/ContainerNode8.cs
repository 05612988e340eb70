/*
 * Wraps an ElementNode6 in a tree node that also carries a selection flag, a float weight, a fixed
 * visibility flag, a list of child nodes and an optional StyledElement3 owner. Until MergeChildren
 * runs, the wrapped element is the one passed to the constructor. Once an owner is set,
 * MergeChildren swaps it for a new container that puts the top-most owner first.
 */
using System.Collections.Generic;

internal sealed class ContainerNode8
{
	/// <summary>
	/// The cell argument fixes visibility for the node's whole lifetime, since no setter exists for
	/// it.
	/// </summary>
	internal ContainerNode8(ElementNode6 anchor, bool cell)
	{
		this.element = anchor;
		this.visible = cell;
	}

	internal bool IsSelected()
	{
		ContainerNode8 node = this;
		return node.selected;
	}

	internal void SetSelected(bool value)
	{
		this.selected = value;
	}

	public ElementNode6 GetElement()
	{
		ContainerNode8 node = this;
		return node.element;
	}

	/// <summary>
	/// Returns the live list, so callers that add to it change this node's children directly.
	/// </summary>
	public List<ContainerNode8> GetChildren()
	{
		ContainerNode8 node = this;
		return node.children;
	}

	internal void AddChild(ContainerNode8 tag)
	{
		ContainerNode8 node = this;
		node.children.Add(tag);
	}

	internal void AddItem(Node5 newOp)
	{
		ContainerNode8 node = this;
		node.element.AddChild(newOp);
	}

	internal string GetName()
	{
		ContainerNode8 node = this;
		string result;
		if (node.element == null)
		{
			result = null;
		}
		else
		{
			ContainerNode8 current = this;
			result = current.element.GetName();
		}
		return result;
	}

	public StyledElement3 GetOwner()
	{
		ContainerNode8 node = this;
		return node.owner;
	}

	public void SetOwner(StyledElement3 value)
	{
		this.owner = value;
	}

	internal bool IsVisible()
	{
		ContainerNode8 node = this;
		return node.visible;
	}

	internal float GetWeight()
	{
		ContainerNode8 node = this;
		return node.weight;
	}

	internal void SetWeight(float value)
	{
		this.weight = value;
	}

	/// <summary>
	/// Climbs through GetParent while the parent is a StyledElement3 and returns the last one
	/// reached. The start element itself is returned when its parent is anything else, including
	/// null.
	/// </summary>
	private StyledElement3 FindTopOwner(StyledElement3 start)
	{
		if (start.GetParent() is StyledElement3)
		{
			return this.FindTopOwner((StyledElement3)start.GetParent());
		}

		return start;
	}

	/// <summary>
	/// Runs at most once, and only when both owner and element are set. The new container keeps the
	/// element's name and takes the top owner first. It then keeps TextBlock2 children in their
	/// original order, while every other child is added to owner instead.
	/// </summary>
	internal void MergeChildren()
	{
		if (this.owner != null && this.element != null && !this.childrenMerged)
		{
			this.childrenMerged = true;
			ElementNode6 container = new ElementNode6(new Node5[0]);
			container.SetName(this.element.GetName());
			container.AddChild(this.FindTopOwner(this.owner));
			for (int i = 0; i < this.element.GetChildCount(); i++)
			{
				if (this.element[i] is TextBlock2)
				{
					container.AddChild(this.element[i]);
				}
				else
				{
					this.owner.AddChild(this.element[i]);
				}
			}

			this.element = container;
		}
	}

	private ElementNode6 element;

	private float weight;

	private bool visible = true;

	private bool selected;

	private List<ContainerNode8> children = new List<ContainerNode8>();

	private StyledElement3 owner;

	private bool childrenMerged;
}
