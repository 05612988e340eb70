/*
 * Holds one table cell's merge properties and its child content, and turns them into descriptor
 * entries or RTF containers. BuildLinkEntries lists the merge properties followed by paragraph and
 * BreakElement children, adding a placeholder paragraph when needed. WriteMergeTags writes a cell
 * container into a parent container, applying table-level, style-level, row-level and then
 * cell-level formatting before the paragraphs. WriteMergeTags reads mergeInfo without a null
 * check, so SetMergeInfo must come first.
 */
using System.Collections.Generic;
using Aspose.Doc.ML;

internal sealed class MergeNodeBuilder : IResources
{
	private TableCellProperties mergeInfo;

	private List<IResources> children = new List<IResources>();

	public MergeNodeBuilder()
	{
	}

	public List<IResources> GetChildren()
	{
		return children;
	}

	public void SetChildren(List<IResources> value)
	{
		children = value;
	}

	public TableCellProperties GetMergeInfo()
	{
		return mergeInfo;
	}

	public void SetMergeInfo(TableCellProperties value)
	{
		mergeInfo = value;
	}

	public ItemDescriptor2[] BuildEntries()
	{
		// This builder contributes no plain entries; all of its content comes through
		// BuildLinkEntries.
		return new ItemDescriptor2[0];
	}

	public ItemDescriptor4[] BuildLinkEntries()
	{
		List<ItemDescriptor4> list = new List<ItemDescriptor4>();
		list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580663155), mergeInfo));
		// flag is reset for every child, so after the loop it is true only when the last child was
		// a ParagraphWriter.
		bool flag = false;
		foreach (object item in children)
		{
			flag = false;
			if (item is ParagraphWriter paragraph)
			{
				list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580716535), paragraph));
				flag = true;
				continue;
			}
			if (item is BreakElement table)
			{
				list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580716431), table));
				continue;
			}
		}
		// If the last child is not a paragraph, a new paragraph with default font info is
		// appended. For example, children [paragraph, BreakElement] yield mergeInfo, paragraph,
		// BreakElement, new paragraph. With no children, only the mergeInfo entry is returned, and
		// children of any other type are skipped.
		if (!flag && children.Count > 0)
		{
			ParagraphWriter paragraphWriter = new ParagraphWriter();
			paragraphWriter.SetSection(new ParagraphProperties2());
			paragraphWriter.GetSection().SetFontInfo(new NamedStringValue2(StringDecoder2.GetString(1580714667)));
			list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580716535), paragraphWriter));
		}
		return list.ToArray();
	}

	internal void WriteMergeTags(RtfContainer container, StyleCatalog2 catalog, BreakElement row, ParagraphCollection paragraphs, StyleDefinition style)
	{
		ParagraphWriter paragraphWriter = null;
		// Nothing is written unless neither direction is Continue. A cell with only a restart or
		// no merge still gets written.
		if (mergeInfo.GetHorizontalMerge() != TableCellProperties.WMergeType.Continue && mergeInfo.GetVerticalMerge() != TableCellProperties.WMergeType.Continue)
		{
			RtfContainer cell = new RtfContainer(StringDecoder2.GetString(1580663370));
			container.AddHost(cell);
			// Row height is written on the cell only when the height rule is Exact.
			if (paragraphs.bywe() != null && paragraphs.bywe().einw() != null && paragraphs.bywe().einw().hatf() == WheightRuleType.Exact)
			{
				cell.AddItem(new TextDefaults(StringDecoder2.GetString(1580725828), NumberText.FormatFloatTagged(paragraphs.bywe().einw().hatd().esmf())));
			}
			// Formatting goes on in a fixed order: the catalog's default table style, the passed
			// style, the row binding's two parts, then the cell's own properties. Each later
			// writer adds its items after the earlier ones.
			if (catalog.GetDefaultTableStyle() != null)
			{
				catalog.GetDefaultTableStyle().ApplyCharacterFormat(cell, catalog, row, paragraphs, this);
			}
			if (style != null)
			{
				style.ApplyCharacterFormat(cell, catalog, row, paragraphs, this);
			}
			if (row.GetBinding().gvrx() != null)
			{
				row.GetBinding().gvrx().bfim(cell, catalog, row, paragraphs, this);
			}
			if (row.GetBinding().gvsd() != null)
			{
				row.GetBinding().gvsd().dunf(cell);
			}
			mergeInfo.WriteTableProperties(cell, catalog, row, paragraphs, this);
			// Text direction and paragraphs go into a nested container inside the cell, not into
			// the cell itself.
			RtfContainer content = new RtfContainer(StringDecoder2.GetString(1580672117));
			cell.AddHost(content);
			// For vertical text directions the row height is written only when the row-height
			// chain exists.
			if (mergeInfo.GetTextDirection() != null && (mergeInfo.GetTextDirection().GetTextDirection() == TextDirectionHolder.WtextDirectionValue.BottomToTopLeftToRight || mergeInfo.GetTextDirection().GetTextDirection() == TextDirectionHolder.WtextDirectionValue.TopToBottomRightToLeft))
			{
				if (paragraphs.bywe() != null && paragraphs.bywe().einw() != null)
				{
					content.AddItem(new TextDefaults(StringDecoder2.GetString(1580724628), NumberText.FormatFloatTagged(paragraphs.bywe().einw().hatd().esmf())));
				}
				TextDefaults direction = new TextDefaults(StringDecoder2.GetString(1580663381));
				if (mergeInfo.GetTextDirection().GetTextDirection() == TextDirectionHolder.WtextDirectionValue.BottomToTopLeftToRight)
				{
					direction.Description(StringDecoder2.GetString(1580663417));
				}
				else if (mergeInfo.GetTextDirection().GetTextDirection() == TextDirectionHolder.WtextDirectionValue.TopToBottomRightToLeft)
				{
					direction.Description(StringDecoder2.GetString(1580663408));
				}
				content.AddItem(direction);
			}
			// Only ParagraphWriter children are written; BreakElement and other children produce
			// nothing here.
			foreach (IResources item in children)
			{
				paragraphWriter = item as ParagraphWriter;
				paragraphWriter?.WriteParagraph(content, catalog);
			}
		}
	}
}
