/*
 * Holds one inline tuple fact: its tuple id, order, target id and tuple reference id, plus the
 * list of facts found inside it. The parsing constructors read attributes from a library DOM
 * Element or a System.Xml XmlNode and then call ParseChildFacts. That method walks the subtree and
 * builds InlineTuple, InlineNonnumeric, InlineNonfraction and InlineFraction objects for the fact
 * elements it meets. A nested tuple parses its own children in its constructor, so each fact lands
 * in the list of its nearest enclosing tuple.
 */
namespace Aspose.Finance.Xbrl.Inline
{
	using Aspose.Finance.Xbrl.Dom;
	using System.Xml;
	using System.Collections.Generic;

	public class InlineTuple : InlineFact
	{
		private List<InlineFact> facts;

		private string tupleId;

		private decimal order;

		private string targetId;

		private string tupleRefId;

		internal InlineTuple()
		{
		}

		internal InlineTuple(Element element) : base(element)
		{
			foreach (Attr attribute in element.Attributes)
			{
				if (attribute.LocalName.Equals(StringTable2.GetString(1901502217)))
				{
					this.tupleId = attribute.Value;
				}
				else if (attribute.LocalName.Equals(StringTable2.GetString(1901571190)))
				{
					this.order = XbrlNames2.ParseDecimal(attribute.Value);
				}
				else if (attribute.LocalName.Equals(StringTable2.GetString(1901502285)))
				{
					this.targetId = attribute.Value;
				}
				else if (attribute.LocalName.Equals(StringTable2.GetString(1901502328)))
				{
					this.tupleRefId = attribute.Value;
				}
			}

			this.ParseChildFacts(element);
		}

		internal InlineTuple(XmlNode node) : base(node)
		{
			foreach (XmlAttribute attribute in node.Attributes)
			{
				if (attribute.LocalName.Equals(StringTable2.GetString(1901502217)))
				{
					this.tupleId = attribute.Value;
				}
				else if (attribute.LocalName.Equals(StringTable2.GetString(1901571190)))
				{
					this.order = XbrlNames2.ParseDecimal(attribute.Value);
				}
				else if (attribute.LocalName.Equals(StringTable2.GetString(1901502285)))
				{
					this.targetId = attribute.Value;
				}
				else if (attribute.LocalName.Equals(StringTable2.GetString(1901502328)))
				{
					this.tupleRefId = attribute.Value;
				}
			}

			this.ParseChildFacts(node);
		}

		/// <summary>
		/// Copies only name and id from a DOM Tuple; Facts starts empty and the tuple's children
		/// are not converted here.
		/// </summary>
		internal InlineTuple(Tuple tuple)
		{
			this.Name = tuple.Name;
			this.Id = tuple.Id;
		}

		/// <summary>
		/// Depth-first walk. A child that matches one of the four fact names becomes a fact and is
		/// not descended further, since its own constructor handles its content. Any other child is
		/// descended, so facts inside wrapper elements still count. For example, tuple, then
		/// wrapper, then fraction adds the fraction to this tuple's Facts, while tuple, then tuple,
		/// then fraction adds it only to the inner tuple.
		/// </summary>
		private void ParseChildFacts(Element element)
		{
			foreach (Element child in element.ChildElements)
			{
				if (child.LocalName.Equals(StringTable2.GetString(1901570836)))
				{
					this.Facts.Add(new InlineTuple(child));
				}
				else if (child.LocalName.Equals(StringTable2.GetString(1901502230)))
				{
					this.Facts.Add(new InlineNonnumeric(child));
				}
				else if (child.LocalName.Equals(StringTable2.GetString(1901502434)))
				{
					this.Facts.Add(new InlineNonfraction(child));
				}
				else if (child.LocalName.Equals(StringTable2.GetString(1901502313)))
				{
					this.Facts.Add(new InlineFraction(child));
				}
				else
				{
					this.ParseChildFacts(child);
				}
			}
		}

		/// <summary>
		/// ChildNodes in System.Xml also include text and comment nodes. Their local names match
		/// none of the fact names and they have no children, so recursing into them adds nothing.
		/// </summary>
		private void ParseChildFacts(XmlNode node)
		{
			foreach (XmlNode child in node.ChildNodes)
			{
				if (child.LocalName.Equals(StringTable2.GetString(1901570836)))
				{
					this.Facts.Add(new InlineTuple(child));
				}
				else if (child.LocalName.Equals(StringTable2.GetString(1901502230)))
				{
					this.Facts.Add(new InlineNonnumeric(child));
				}
				else if (child.LocalName.Equals(StringTable2.GetString(1901502434)))
				{
					this.Facts.Add(new InlineNonfraction(child));
				}
				else if (child.LocalName.Equals(StringTable2.GetString(1901502313)))
				{
					this.Facts.Add(new InlineFraction(child));
				}
				else
				{
					this.ParseChildFacts(child);
				}
			}
		}

		/// <summary>
		/// Created empty on first read, so a tuple with no facts returns an empty list, never null.
		/// </summary>
		public List<InlineFact> Facts
		{
			get
			{
				if (this.facts == null)
				{
					this.facts = new List<InlineFact>();
				}

				return this.facts;
			}
		}

		public string TupleId
		{
			get
			{
				return this.tupleId;
			}

			set
			{
				this.tupleId = value;
			}
		}

		public decimal Order
		{
			get
			{
				return this.order;
			}

			set
			{
				this.order = value;
			}
		}

		public string TargetId
		{
			get
			{
				return this.targetId;
			}

			set
			{
				this.targetId = value;
			}
		}

		public string TupleRefId
		{
			get
			{
				return this.tupleRefId;
			}

			set
			{
				this.tupleRefId = value;
			}
		}
	}
}
