/*
 * Wraps one structure-tree element dictionary and reads and writes its entries by key, giving
 * defaults when an entry is missing. Children are created lazily on first access, and Remove
 * detaches the element through its parent's collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DraneZo.Structure
{
	public abstract class Element
	{
		internal readonly IPropertyDictionary dictionary;

		internal IShapeNode structObject;

		private Element parent;

		private ElementCollection children;

		private OrderedMap<string, string> attributes;

		internal Element(IPropertyDictionary dictionary, Element parent)
		{
			this.parent = parent;
			this.dictionary = dictionary;
		}

		internal Element(IShapeNode structObject, Element parent)
			: this(structObject.GetDocument(), parent)
		{
			this.structObject = structObject;
		}

		public ElementCollection Children
		{
			get
			{
				if (children == null)
				{
					children = new ElementCollection(this);
				}
				return children;
			}
		}

		internal string GetId()
		{
			// A missing S entry reports "P".
			if (!dictionary.Contains("S"))
			{
				return "P";
			}
			return dictionary["S"].ToString();
		}

		internal void SetId(string id)
		{
			dictionary.Set("S", (IDomNode)new PdfName(id));
		}

		internal string GetTitle()
		{
			// A missing P entry reports "Document".
			if (!dictionary.Contains("P"))
			{
				return "Document";
			}
			return dictionary["P"].ToString();
		}

		internal Element GetParent()
		{
			return parent;
		}

		internal OrderedMap<string, string> GetAttributes()
		{
			// Once built, the map is cached; with no A entry, null is returned and nothing is
			// cached, so later calls check again.
			if (attributes != null)
			{
				return attributes;
			}
			if (dictionary.Contains("A"))
			{
				attributes = new OrderedMap<string, string>();
				IDomNode value = dictionary["A"];
				// An A entry that is not a dictionary yields an empty map.
				if (value.GetDocument() != null)
				{
					foreach (KeyValuePair<string, IDomNode> item in value.GetDocument())
					{
						attributes.Add(item.Key, FormatValue(item.Value));
					}
				}
			}
			return attributes;
		}

		private string FormatValue(IDomNode value)
		{
			// Non-empty values use ToString; otherwise the items from GetParentNode are joined
			// with commas and no trailing comma, so items 1, 2 and 3 give "1,2,3".
			if (!value.IsEmpty())
			{
				return value.ToString();
			}
			StringBuilder stringBuilder = new StringBuilder();
			INodeList items = value.GetParentNode();
			int index = 0;
			foreach (IDomNode item in items)
			{
				stringBuilder.Append(item.ToString());
				if (index < items.GetCount() - 1)
				{
					stringBuilder.Append(',');
				}
				index++;
			}
			return stringBuilder.ToString();
		}

		public virtual string Lang
		{
			get
			{
				if (!dictionary.Contains("Lang"))
				{
					// Missing text entries read as an empty string; Lang uses ToString while the
					// others read the text through GetPrefix.
					return string.Empty;
				}
				return dictionary["Lang"].ToString();
			}
			set
			{
				dictionary.Set("Lang", (IDomNode)new PdfStringObject((IPropertyNode)dictionary, value));
			}
		}

		public virtual string ActualText
		{
			get
			{
				if (!dictionary.Contains("ActualText"))
				{
					return string.Empty;
				}
				return dictionary["ActualText"].GetPrefix().GetText();
			}
			set
			{
				dictionary.Set("ActualText", (IDomNode)new PdfStringObject((IPropertyNode)dictionary, value));
			}
		}

		public virtual string Alt
		{
			get
			{
				if (!dictionary.Contains("Alt"))
				{
					return string.Empty;
				}
				return dictionary["Alt"].GetPrefix().GetText();
			}
			set
			{
				dictionary.Set("Alt", (IDomNode)new PdfStringObject((IPropertyNode)dictionary, value));
			}
		}

		public virtual string E
		{
			get
			{
				if (!dictionary.Contains("E"))
				{
					return string.Empty;
				}
				return dictionary["E"].GetPrefix().GetText();
			}
			set
			{
				dictionary.Set("E", (IDomNode)new PdfStringObject((IPropertyNode)dictionary, value));
			}
		}

		public void Remove()
		{
			// An element with no parent is left as it is.
			if (GetParent() != null)
			{
				GetParent().Children.Remove(this);
			}
		}
	}
}
