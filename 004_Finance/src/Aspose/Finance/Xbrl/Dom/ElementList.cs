using System;
using System.Collections.Generic;
using System.Linq;

namespace Aspose.Finance.Xbrl.Dom
{
	/// <summary>
	/// Represents a collection of <see cref="Aspose.Finance.Xbrl.Dom.Element"/> objects.
	/// </summary>
	public class ElementList : IEnumerable<Element>
	{
		internal ElementList()
		{
			this.m_items = new List<Element>();
		}

		/// <summary>
		/// One shared instance. Anything added to it is seen by every user of EmptyList.
		/// </summary>
		internal static ElementList EmptyList = new ElementList();

		private List<Element> m_items;

		/// <summary>
		/// Gets the element at the specified index.
		/// </summary>
		/// <param name="index">the zero based index of the item to retrieve</param>
		/// <returns>the element found at the given index</returns>
		public Element this[int index]
		{
			get
			{
				return this.m_items[index];
			}
			internal set
			{ 
				this.m_items[index] = value; 
			}
		}

		/// <summary>
		/// Gets the number of element items held by the list collection.
		/// </summary>
		public int Length
		{
			get
			{
				return this.m_items.Count;
			}
		}

		/// <summary>
		/// Adds the specified <see cref="Aspose.Finance.Xbrl.Dom.Element"/> to the collection.
		/// </summary>
		/// <param name="node">the node to add</param>
		public void Add(Element node)
		{
			this.m_items.Add(node);
		}

		internal void AddRange(ElementList list)
		{
			this.m_items.AddRange(list.m_items);
		}

		internal void InsertAt(int index, Element node)
		{
			this.m_items.Insert(index, node);
		}

		internal void Remove(Element node)
		{
			this.m_items.Remove(node);
		}

		internal void RemoveAtIndex(int index)
		{
			this.m_items.RemoveAt(index);
		}

		internal bool Contains(Element node)
		{
			return this.m_items.Contains(node);
		}
		
		/// <summary>
		/// For internal use only.
		/// </summary>
		/// <returns>internal used only</returns>
		public IEnumerator<Element> GetEnumerator()
		{
			return this.m_items.GetEnumerator();
		}

		/// <summary>
		/// For internal use only.
		/// </summary>
		/// <returns>internal used only</returns>
		global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator()
		{
			return this.m_items.GetEnumerator();
		}
	}
}
