using System;
using System.Collections.Generic;
namespace Aspose.Rendering
{
	/// <summary>
	/// Items hierarchy model
	/// </summary>
	[Serializable]
	internal abstract class GarmenixCompositeNode : GarmenixNode
	{
		private readonly List<GarmenixNode> mChildren = new List<GarmenixNode>();
		/// <summary>
		/// Initializes a new instance of the GarmenixCompositeNode class
		/// </summary>
		protected GarmenixCompositeNode()
		{
		}

		/// <summary>
		/// Visits self
		/// </summary>
		/// <param name="renderer">the renderer</param>
		public override void Accept(GarmenixRendererBase renderer)
		{
			// visit children
			for (int i = 0; i < this.mChildren.Count; i++)
			{
				// Children are visited in insertion order, so later children are rendered after
				// earlier ones.
				GarmenixNode node = this.mChildren[i];
				node.Accept(renderer);
			}
		}

		/// <summary>
		/// Inserts item
		/// </summary>
		/// <param name="index">insert index</param>
		/// <param name="subItem">the item</param>
		public void Insert(int index, GarmenixNode subItem)
		{
			// The parent is set before insertion; the node is not removed from any previous
			// parent, so a node added twice ends up in both lists.
			subItem.Parent = this;
			this.mChildren.Insert(index, subItem);
		}

		/// <summary>
		/// Adds item
		/// </summary>
		/// <param name="subItem">the item to add</param>
		/// <returns>index of added item</returns>
		public int Add(GarmenixNode subItem)
		{
			subItem.Parent = this;
			this.mChildren.Add(subItem);
			// The returned index stays valid only until an earlier child is inserted or removed.
			return (this.mChildren.Count - 1);
		}

		/// <summary>
		/// Removes item
		/// </summary>
		/// <param name="subItem">the item to remove</param>
		public void Remove(GarmenixNode subItem)
		{
			// Removing a node that is not a child does nothing and leaves its Parent untouched.
			int i = this.mChildren.IndexOf(subItem);
			if (-1 != i)
			{				
				subItem.Parent = null;
				this.mChildren.RemoveAt(i);
			}
		}

		/// <summary>
		/// Adds the specified subItems
		/// </summary>
		/// <param name="subItems">array of sub-items</param>
		public void AddRange(GarmenixNode[] subItems)
		{
			for (int i = 0; i < subItems.Length; i++)
			{
				Add(subItems[i]);
			}
		}

		/// <summary>
		/// Clears
		/// </summary>
		public void Clear()
		{
			// Clear drops the children without resetting their Parent, unlike Remove.
			this.mChildren.Clear();
		}

		/// <summary>
		/// Gets item with specified index
		/// </summary>
		/// <param name="index">index of item to get</param>
		/// <returns>the item with specified index</returns>
		public GarmenixNode this[int index] => mChildren[index];

		/// <summary>
		/// Gets the count of sub-items
		/// </summary>
		/// <returns>items count</returns>
		public int Count => mChildren.Count;

		internal int IndexOf(GarmenixNode subItem)
		{
			return this.mChildren.IndexOf(subItem);
		}
	}
}
