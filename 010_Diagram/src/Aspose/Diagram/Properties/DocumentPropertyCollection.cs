using System;

namespace Aspose.Diagram.Properties
{
	/// <summary> A named collection of document properties.
	/// </summary>
	public abstract class DocumentPropertyCollection : System.Collections.IEnumerable
	{
		/// <summary>
		/// Gets the number of entries in the collection.
		/// </summary>
		public int Count
		{
			get
			{
				return items.Count;
			}
		}
		/// <summary>
		/// Gets the value of the named entry.
		/// </summary>
		public virtual DocumentProperty this[string name]
		{
			get
			{
				for (int k = 0; k < items.Count; k++)
				{
					DocumentProperty p = (DocumentProperty) items[k];
					// Names match ignoring case, with the current culture's lowering; the first
					// match wins, and a null name throws.
					if (p.Name.ToLower() == name.ToLower())
						return p;
				}
				
				return null;
			}
		}
		public DocumentProperty this[int index]
		{
			get
			{
				return (DocumentProperty) items[index];
			}
		}
		[System.Diagnostics.DebuggerBrowsable((System.Diagnostics.DebuggerBrowsableState.Never))]
		private System.Collections.ArrayList items = new System.Collections.ArrayList();
		
		protected DocumentPropertyCollection()
		{
		}
		
		/// <summary> Returns an enumerator that can iterate through the entries.
		/// </summary>
		public System.Collections.IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
		
		internal DocumentProperty CreateProperty(PropertyOwner propertyOwner, int index, string name, object value, bool name_generated)
		{
			DocumentProperty p = new DocumentProperty(this, propertyOwner, index, name, value, name_generated);
			// The new entry is always appended, so positions follow the order entries were
			// created.
			items.Add(p);
			return p;
		}
		
		internal DocumentProperty AddProperty(DocumentProperty p)
		{
			items.Add(p);
			return p;
		}
		
		/// <summary> Determines whether the collection contains the named entry.
		/// </summary>
		public bool Contains(string name)
		{
			int index = IndexOf(name);
			return index != - 1;
		}
		
		/// <summary> Finds the index of the named entry.
		/// </summary>
		public int IndexOf(string name)
		{
			for (int k = 0; k < items.Count; k++)
			{
				DocumentProperty p = (DocumentProperty) items[k];
				// Uses the same case-insensitive match as the name indexer, so Contains and
				// IndexOf agree with it.
				if (p.Name.ToLower() == name.ToLower())
					return k;
			}
			
			return - 1;
		}
		
		/// <summary> Removes the entry at the given index.
		/// </summary>
		public void RemoveAt(int index)
		{
			// Read before removal, so its id is still there to match linked entries.
			DocumentProperty p = this[index];
			items.RemoveAt(index);
			// Also remove the first entry linked to this one.
			for (int k = 0; k < Count; k++)
			{
				DocumentProperty v = this[k];
				if (v.IsLinked() && v.GetBaseId() == p.GetId())
				{
					items.RemoveAt(k);
					break;
				}
			}
		}
		
		/// <summary> Removes every entry.
		/// </summary>
		public void Clear()
		{
			items.Clear();
		}
	}
}
