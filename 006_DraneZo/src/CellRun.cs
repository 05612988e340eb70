/*
 * Models one table cell as a merge descriptor plus child style items, and turns it into output in
 * two ways. GetRules lists the cell's serialisable parts as named child nodes: the merge first,
 * then each numbering or row range child in order, sometimes followed by a default numbering.
 * Apply writes the cell through a ContentWriter, drawing on the row height, the range header's
 * style and shading, any exporters and the numbering children.
 */
using System.Collections.Generic;
using Aspose.Doc.ML;

internal sealed class CellRun : IStyleCatalog
{
	/// <summary>
	/// Merge and text-direction state; Apply dereferences it, so it must be set before Apply runs.
	/// </summary>
	private CellSpan mergeType;

	private List<IStyleCatalog> children = new List<IStyleCatalog>();

	public List<IStyleCatalog> GetChildren()
	{
		return this.children;
	}

	/// <summary>
	/// The list is kept as passed, not copied, so later changes by the caller show up here.
	/// </summary>
	public void SetChildren(List<IStyleCatalog> children)
	{
		this.children = children;
	}

	public CellSpan GetMergeType()
	{
		return this.mergeType;
	}

	public void SetMergeType(CellSpan mergeType)
	{
		this.mergeType = mergeType;
	}

	public NameValuePair2[] GetSheets()
	{
		return new NameValuePair2[0];
	}

	public ChildNode2[] GetRules()
	{
		List<ChildNode2> list = new List<ChildNode2>();
		list.Add(new ChildNode2(StringTable5.Lookup(-844717982), this.mergeType));
		// flag is reset on every pass and set only for a numbering child, so after the loop it
		// reflects the last child alone: [numbering, range] still gets the default appended,
		// [range, numbering] does not, and an empty list gets none.
		bool flag = false;
		// Children that are neither ParagraphNumbering nor RowRange add no node.
		foreach (object obj in this.children)
		{
			flag = false;
			ParagraphNumbering numbering = obj as ParagraphNumbering;
			bool flag2 = numbering != null;
			if (flag2)
			{
				list.Add(new ChildNode2(StringTable5.Lookup(-844730138), numbering));
				flag = true;
			}
			else
			{
				RowRange range = obj as RowRange;
				bool flag3 = range != null;
				if (flag3)
				{
					list.Add(new ChildNode2(StringTable5.Lookup(-844730130), range));
				}
			}
		}
		bool flag4 = !flag && this.children.Count > 0;
		if (flag4)
		{
			// The default gets fresh NumberingProperties with a looked-up format and is added
			// under the same name as real numbering children.
			ParagraphNumbering defaultNumbering = new ParagraphNumbering();
			defaultNumbering.SetNumbering(new NumberingProperties());
			defaultNumbering.GetNumbering().SetFormat(new TextValue(StringTable5.Lookup(-844731510)));
			list.Add(new ChildNode2(StringTable5.Lookup(-844730138), defaultNumbering));
		}
		return list.ToArray();
	}

	internal void Apply(ContentWriter writer, DocumentContext3 context, RowRange range, TableRow2 row, ExportItem item)
	{
		// Output is written only when both the horizontal and the vertical merge are other than
		// Continue. A cell continuing either merge writes nothing here.
		bool flag = this.mergeType.HorizontalMerge() != CellSpan.WMergeType.Continue && this.mergeType.VerticalMerge() != CellSpan.WMergeType.Continue;
		if (flag)
		{
			ContentWriter cellWriter = new ContentWriter(StringTable5.Lookup(-844717399));
			writer.AddChild(cellWriter);
			bool flag2 = row.GetProperties() != null;
			if (flag2)
			{
				// Only an Exact height rule puts the height, converted to points, on the cell
				// element.
				bool flag3 = row.GetProperties().GetHeight() != null && row.GetProperties().GetHeight().GetRule() == WheightRuleType.Exact;
				if (flag3)
				{
					cellWriter.AddAttribute(new XmlAttribute2(StringTable5.Lookup(-844736841), NumberFormatting.FormatWithSpace(row.GetProperties().GetHeight().GetValue().ToPoints())));
				}
			}
			bool flag4 = context.GetExporter() != null;
			if (flag4)
			{
				context.GetExporter().Export(cellWriter, context, range, row, this);
			}
			bool flag5 = item != null;
			if (flag5)
			{
				item.Export(cellWriter, context, range, row, this);
			}
			// The context exporter runs before the item exporter, and both before the header's
			// style and shading; range.GetHeader() is used unchecked, so every range reaching here
			// needs a header.
			bool flag6 = range.GetHeader().GetCellStyle() != null;
			if (flag6)
			{
				range.GetHeader().GetCellStyle().Apply(cellWriter, context, range, row, this);
			}
			bool flag7 = range.GetHeader().GetShading() != null;
			if (flag7)
			{
				range.GetHeader().GetShading().Write(cellWriter);
			}
			this.mergeType.WriteProperties(cellWriter, context, range, row, this);
			ContentWriter contentWriter = new ContentWriter(StringTable5.Lookup(-844724904));
			cellWriter.AddChild(contentWriter);
			bool flag8 = this.mergeType.TextDirection() != null;
			if (flag8)
			{
				bool flag9 = this.mergeType.TextDirection().GetDirection() == TextDirectionStyle.WtextDirectionValue.BottomToTopLeftToRight || this.mergeType.TextDirection().GetDirection() == TextDirectionStyle.WtextDirectionValue.TopToBottomRightToLeft;
				if (flag9)
				{
					// For the two vertical directions the height goes on the content element
					// whatever its rule, unlike the Exact-only check above.
					bool flagHeight = row.GetProperties() != null && row.GetProperties().GetHeight() != null;
					if (flagHeight)
					{
						contentWriter.AddAttribute(new XmlAttribute2(StringTable5.Lookup(-844738425), NumberFormatting.FormatWithSpace(row.GetProperties().GetHeight().GetValue().ToPoints())));
					}
					bool flag10 = this.mergeType.TextDirection().GetDirection() == TextDirectionStyle.WtextDirectionValue.BottomToTopLeftToRight;
					XmlAttribute2 attribute;
					if (flag10)
					{
						attribute = new XmlAttribute2(StringTable5.Lookup(-844717384));
						attribute.SetValue(StringTable5.Lookup(-844717220));
						contentWriter.AddAttribute(attribute);
					}
					else
					{
						bool flag11 = this.mergeType.TextDirection().GetDirection() == TextDirectionStyle.WtextDirectionValue.TopToBottomRightToLeft;
						if (flag11)
						{
							attribute = new XmlAttribute2(StringTable5.Lookup(-844717384));
							attribute.SetValue(StringTable5.Lookup(-844717213));
							contentWriter.AddAttribute(attribute);
						}
					}
				}
			}
			// Only numbering children are written into the content; RowRange children appear in
			// GetRules but write nothing here.
			foreach (IStyleCatalog child in this.children)
			{
				ParagraphNumbering numbering = child as ParagraphNumbering;
				bool flag12 = numbering == null;
				if (!flag12)
				{
					numbering.WriteNumbering(contentWriter, context);
				}
			}
		}
	}
}
