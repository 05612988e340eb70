/*
 * Holds an ordered list of child style catalogs and one terminal section, and turns them into rule
 * entries or a written document tree. GetRules lists each ParagraphNumbering and RowRange child
 * under a label, then adds the terminal last. BuildDocumentTree writes a root node with fixed
 * attributes, then six header and footer slots filled by ApplyWeightingNodes from the children's
 * sections and the terminal, and then each child's own content in list order. The child list is
 * shared by reference through its getter and setter, so outside changes to it show up in both
 * outputs.
 */
using System.Collections.Generic;

internal sealed class NodeGroup2 : IStyleCatalog
{
	private SectionProperties terminal;

	private List<IStyleCatalog> children = new List<IStyleCatalog>();

	public List<IStyleCatalog> GetChildren()
	{
		return children;
	}

	public void SetChildren(List<IStyleCatalog> value)
	{
		children = value;
	}

	public SectionProperties GetTerminal()
	{
		return terminal;
	}

	public void SetTerminal(SectionProperties value)
	{
		terminal = value;
	}

	internal int AddChild(ParagraphNumbering child)
	{
		children.Add(child);
		// Returns the new child's index, which stays valid for RemoveChildAt only until an earlier
		// child is removed.
		return children.Count - 1;
	}

	internal void RemoveChildAt(int index)
	{
		children.RemoveAt(index);
	}

	internal void AddChildGroup(RowRange group)
	{
		children.Add(group);
	}

	public NameValuePair2[] GetSheets()
	{
		// Always empty; this catalog contributes rules but no sheets.
		return new NameValuePair2[0];
	}

	public ChildNode2[] GetRules()
	{
		List<ChildNode2> list = new List<ChildNode2>();
		// Children of any other type are skipped, so the result holds one entry per
		// ParagraphNumbering or RowRange child plus the terminal.
		foreach (IStyleCatalog child in this.children)
		{
			if (child is ParagraphNumbering numbering)
			{
				list.Add(new ChildNode2(StringTable5.Lookup(-844730138), numbering));
				continue;
			}
			RowRange rowRange = child as RowRange;
			if (rowRange != null)
			{
				list.Add(new ChildNode2(StringTable5.Lookup(-844730130), rowRange));
			}
		}
		// The terminal entry is always added last, even when no terminal has been set.
		list.Add(new ChildNode2(StringTable5.Lookup(-844730124), terminal));
		return list.ToArray();
	}

	internal void WriteHeaderAttributes(ContentWriter writer, DocumentContext3 context)
	{
		writer.AddAttribute(new XmlAttribute2(StringTable5.Lookup(-844724778), StringTable5.Lookup(-844753496)));
		writer.AddAttribute(new XmlAttribute2(StringTable5.Lookup(-844724796), StringTable5.Lookup(-844753496)));
		writer.AddAttribute(new XmlAttribute2(StringTable5.Lookup(-844736787), StringTable5.Lookup(-844714500)));
		writer.AddAttribute(new XmlAttribute2(StringTable5.Lookup(-844736689), StringTable5.Lookup(-844714623)));
		writer.AddAttribute(new XmlAttribute2(StringTable5.Lookup(-844714603), StringTable5.Lookup(-844729282)));
	}

	internal void ApplyWeightingNodes(ContentWriter writer, DocumentContext3 context, string kind, HeaderFooter.WTypeValue pageType)
	{
		// The header branch runs only when the terminal has a default header of the requested page
		// type.
		if (kind == StringTable5.Lookup(-844726190) && terminal.GetDefaultHeader() != null && terminal.GetDefaultHeader().GetPageType() == pageType)
		{
			bool flag = true;
			// Writes, in list order, every numbering child whose section has a default header of
			// this page type, and notes whether any was written.
			foreach (object child in this.children)
			{
				if (!(child is ParagraphNumbering numbering))
				{
					continue;
				}
				if (numbering.GetNumbering() != null && numbering.GetNumbering().GetSection() != null && numbering.GetNumbering().GetSection().GetDefaultHeader() != null && numbering.GetNumbering().GetSection().GetDefaultHeader()
					.GetPageType() == pageType)
				{
					numbering.GetNumbering().GetSection().GetDefaultHeader()
						.Write(writer, context);
					flag = false;
				}
			}
			// The terminal's header is written after the children's headers and only when at least
			// one child header was written; with none, nothing is written.
			if (!flag && terminal.GetDefaultHeader().GetPageType() == pageType)
			{
				terminal.GetDefaultHeader().Write(writer, context);
			}
		}
		// The footer branch mirrors the header branch, and returns early when the kind is not the
		// footer kind or the terminal lacks a matching default footer.
		if (!(kind == StringTable5.Lookup(-844726171)) || terminal.GetDefaultFooter() == null || terminal.GetDefaultFooter().GetPageType() != pageType)
		{
			return;
		}
		bool flag2 = true;
		foreach (object child2 in this.children)
		{
			if (child2 is ParagraphNumbering numbering2 && numbering2.GetNumbering() != null && numbering2.GetNumbering().GetSection() != null && numbering2.GetNumbering().GetSection().GetDefaultFooter() != null && numbering2.GetNumbering().GetSection()
				.GetDefaultFooter()
				.GetPageType() == pageType)
			{
				numbering2.GetNumbering().GetSection().GetDefaultFooter()
					.Write(writer, context);
				flag2 = false;
			}
		}
		if (!flag2 && terminal.GetDefaultFooter().GetPageType() == pageType)
		{
			terminal.GetDefaultFooter().Write(writer, context);
		}
	}

	/// <summary>
	/// Slot order is fixed: a First-page header and footer, then two header and footer pairs, both
	/// for Odd pages.
	/// </summary>
	internal void BuildDocumentTree(ContentWriter writer, DocumentContext3 context, ReportTemplate template)
	{
		ContentWriter root = new ContentWriter(StringTable5.Lookup(-844750416));
		writer.AddChild(root);
		WriteHeaderAttributes(root, context);
		ContentWriter node = new ContentWriter(StringTable5.Lookup(-844714582));
		node.AddAttribute(new XmlAttribute2(StringTable5.Lookup(-844714563), StringTable5.Lookup(-844729899)));
		root.AddChild(node);
		ApplyWeightingNodes(node, context, StringTable5.Lookup(-844726190), HeaderFooter.WTypeValue.First);
		node = new ContentWriter(StringTable5.Lookup(-844714582));
		node.AddAttribute(new XmlAttribute2(StringTable5.Lookup(-844714563), StringTable5.Lookup(-844729939)));
		root.AddChild(node);
		ApplyWeightingNodes(node, context, StringTable5.Lookup(-844726171), HeaderFooter.WTypeValue.First);
		node = new ContentWriter(StringTable5.Lookup(-844714582));
		node.AddAttribute(new XmlAttribute2(StringTable5.Lookup(-844714563), StringTable5.Lookup(-844729755)));
		root.AddChild(node);
		ApplyWeightingNodes(node, context, StringTable5.Lookup(-844726190), HeaderFooter.WTypeValue.Odd);
		node = new ContentWriter(StringTable5.Lookup(-844714582));
		node.AddAttribute(new XmlAttribute2(StringTable5.Lookup(-844714563), StringTable5.Lookup(-844729729)));
		root.AddChild(node);
		ApplyWeightingNodes(node, context, StringTable5.Lookup(-844726171), HeaderFooter.WTypeValue.Odd);
		node = new ContentWriter(StringTable5.Lookup(-844714582));
		node.AddAttribute(new XmlAttribute2(StringTable5.Lookup(-844714563), StringTable5.Lookup(-844729847)));
		root.AddChild(node);
		ApplyWeightingNodes(node, context, StringTable5.Lookup(-844726190), HeaderFooter.WTypeValue.Odd);
		node = new ContentWriter(StringTable5.Lookup(-844714582));
		node.AddAttribute(new XmlAttribute2(StringTable5.Lookup(-844714563), StringTable5.Lookup(-844729822)));
		root.AddChild(node);
		ApplyWeightingNodes(node, context, StringTable5.Lookup(-844726171), HeaderFooter.WTypeValue.Odd);
		// Child content is written after all six slots, directly under the root, in list order.
		foreach (object item in GetChildren())
		{
			if (item is ParagraphNumbering numbering)
			{
				numbering.WriteNumbering(root, context);
				continue;
			}
			RowRange rowRange = item as RowRange;
			if (rowRange != null)
			{
				rowRange.WriteTo(root, context, template);
			}
		}
	}
}
