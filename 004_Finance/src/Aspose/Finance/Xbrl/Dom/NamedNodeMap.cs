using System;
using System.Collections.Generic;
using System.Linq;

namespace Aspose.Finance.Xbrl.Dom
{
	/// <summary>
	/// Represents a list of wrapped name/value data pairs. Currently this Dom API only utilizes the <see cref="Aspose.Finance.Xbrl.Dom.NamedNodeMap"/>
	/// to hold attribute name/value pairs for <see cref="Aspose.Finance.Xbrl.Dom.Element"/>.
	/// </summary>
	public class NamedNodeMap : IEnumerable<Attr>
	{
		/// <summary>
		/// Attributes keep their insertion order. Replacing an attribute keeps its position.
		/// </summary>
		private List<Attr> m_items;
		private Node m_ownerElement;

		internal NamedNodeMap(Node ownerElement) 
		{
			this.m_items = new List<Attr>();
			this.m_ownerElement = ownerElement;
		}

		/// <summary>
		/// Gets the corresponding attribute from the map for the specified attribute name. The retrieval of the attritribute is case sensitive.
		/// </summary>
		/// <param name="name">the attribute name to search for</param>
		/// <returns>an <see cref="Aspose.Finance.Xbrl.Dom.Attr"/> found for the specified name, otherwise null</returns>
		public Attr this[string name]
		{
			get 
			{ 
				return this.GetNamedItem(name); 
			}
		}

		/// <summary>
		/// Gets the corresponding item from the map at the specified index.
		/// </summary>
		/// <param name="index">the index of the attribute to retrieve.</param>
		/// <returns>the <see cref="Aspose.Finance.Xbrl.Dom.Attr"/> found at the specified index, otherwise null</returns>
		public Attr this[int index]
		{
			get
			{ 
				// An index out of range returns null and does not throw.
				if(index < 0 || index >= this.m_items.Count)
				{
					return null;
				}
				return this.m_items[index]; 
			}
		}

		/// <summary>
		/// Gets the number of items in the collection.
		/// </summary>
		/// <returns>an <see cref="System.Int32"/></returns>
		public int Length
		{
			get { return this.m_items.Count; }
		}
		
		internal void AddAttribute(Attr node)
		{
			this.m_items.Add(node);
		}

		/// <summary>
		/// Removes only the first match and detaches it from this map.
		/// </summary>
		internal Attr RemoveAttributeByName(string name)
		{
			for(int i = 0; i < m_items.Count; i++)
			{
				if(name.Equals(m_items[i].Name))
				{
					Attr attr = m_items[i];
					m_items.RemoveAt(i);
					attr.SetOwnerMap(null);
					return attr;
				}
			}
			return null;
		}

		internal Attr RemoveAttributeByNamespace(string namespaceURI, string localName)
		{
			for(int i = 0; i < m_items.Count; i++)
			{
				if(localName.Equals(m_items[i].LocalName) && 
					string.Equals(namespaceURI, m_items[i].NamespaceUri))
				{
					Attr attr = m_items[i];
					m_items.RemoveAt(i);
					attr.SetOwnerMap(null);
					return attr;
				}
			}
			return null;
		}

		/// <summary>
		/// Gets the corresponding attribute from the map for the specifed attribute name. The retrieval of the attribute is case sensitive.
		/// </summary>
		/// <param name="name">the attribute name to search for</param>
		/// <returns>an <see cref="Aspose.Finance.Xbrl.Dom.Attr"/> found for the specified name, otherwise null</returns>
		public Attr GetNamedItem(string name)
		{
			// Uses a linear scan with ordinal, case-sensitive matching on the full name, prefix
			// included.
			for (int i = 0; i < m_items.Count; i++)
			{
				if (name.Equals(m_items[i].Name))
				{
					return m_items[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Gets the corresponding attribute from the map for the specified namespace and local nanme.
		/// </summary>
		/// <param name="namespaceUri">the namespace to search with</param>
		/// <param name="localName">the local name to search with</param>
		/// <returns>an <see cref="Aspose.Finance.Xbrl.Dom.Attr"/></returns>
		public Attr GetNamedItemNS(string namespaceUri, string localName)
		{
			for (int i = 0; i < m_items.Count; i++)
			{
				if (localName.Equals(m_items[i].LocalName) && 
					string.Equals(namespaceUri, m_items[i].NamespaceUri))
				{
					return m_items[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Adds the specified attribute.
		/// </summary>
		/// <param name="item">the attribute to add</param>
		/// <returns>the previous value of the attribute with same name</returns>
		public Attr SetNamedItem(Attr item)
		{
			// A null item does nothing and returns null.
			Attr node = AdoptAttribute(item);
			if (node != null)
			{
				string name = item.Name;
				for (int i = 0; i < this.m_items.Count; i++)
				{
					// An existing attribute with the same name is replaced in place and returned.
					// When none matches, the new one is appended and null is returned.
					if (name.Equals(m_items[i].Name))
					{
						Attr attr = m_items[i];
						this.m_items[i] = node;
						return attr;
					}
				}
				this.m_items.Add(node);
			}
			return null;
		}

		/// <summary>
		/// Adds the specifed attribute with matching namespace and local name.
		/// </summary>
		/// <param name="item">the attribute to add</param>
		/// <returns>the previous value of the attribute with same namespace and local name</returns>
		public Attr SetNamedItemNS(Attr item)
		{
			Attr node = AdoptAttribute(item);
			if (node != null)
			{
				string localName = item.LocalName;
				string namespaceUri = item.NamespaceUri;
				for (int i = 0; i < this.m_items.Count; i++)
				{
					// Attributes match on local name plus namespace, where a null namespace
					// matches only a null namespace.
					if (localName.Equals(m_items[i].LocalName) && 
						string.Equals(namespaceUri, m_items[i].NamespaceUri))
					{
						Attr attr = m_items[i];
						this.m_items[i] = node;
						return attr;
					}
				}
				this.m_items.Add(node);
			}
			return null;
		}

		/// <summary>
		/// Removes the specified attribute by name.
		/// </summary>
		/// <param name="name">the attribute name to remove</param>
		/// <returns>the removed attribute</returns>
		public Attr RemoveNamedItem(string name)
		{
			Attr removed = this.RemoveAttributeByName(name);
			return removed;
		}

		/// <summary>
		/// Removes the specified attribute by namespace and local name.
		/// </summary>
		/// <param name="namespaceUri">the namespace</param>
		/// <param name="localName">the local name</param>
		/// <returns>the removed attribute</returns>
		public Attr RemoveNamedItemNS(string namespaceUri, string localName)
		{
			Attr removed = this.RemoveAttributeByNamespace(namespaceUri, localName);
			return removed;
		}

		/// <summary>
		/// For internal usage only.
		/// </summary>
		/// <returns>internal use only</returns>
		public IEnumerator<Attr> GetEnumerator()
		{
			return this.m_items.GetEnumerator();
		}

		/// <summary>
		/// For internal use only
		/// </summary>
		/// <returns>internal use only</returns>
		global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator()
		{
			return this.m_items.GetEnumerator();
		}

		/// <summary>
		/// Sets this map as the owner before the attribute is stored.
		/// </summary>
		private Attr AdoptAttribute(Attr item)
		{
			if(item != null)
			{
				item.SetOwnerMap(this);
			}
			return item;
		}
		
		/// <summary>
		/// The check ignores order. Counts must be equal, and each attribute in map1 needs its own
		/// equal attribute in map2.
		/// </summary>
		internal static bool HaveSameAttributes(NamedNodeMap map1, NamedNodeMap map2)
		{
			if(map1.Length == map2.Length)
			{
				bool[] used = new bool[map2.Length];
				foreach(Attr attr1 in map1)
				{
					bool found = false;
					for(int j = 0; j < map2.Length; j++)
					{
						Attr attr2 = map2[j];
						// Attr does not override Equals, so the fields are compared here.
						found = !used[j] && attr1.GetHashCode() == attr2.GetHashCode() && attr1.LocalName == attr2.LocalName
							&& attr1.Prefix == attr2.Prefix && attr1.Value == attr2.Value && attr1.NamespaceUri == attr2.NamespaceUri;
						if(found)
						{
							used[j] = true;
							break;
						}
					}
					if(!found)
					{
						return false;
					}
				}
				return true;
			}
			return false;
		}
	}
}
