/*
 * Writes a parsed document's body as paragraphs, table row ranges and section-break paragraphs.
 * Each element is either streamed to a PackageWriter or, when the writer is null, collected in the
 * target NodeGroup2. WriteBody must run before the page-layout and style methods, because those
 * read the terminal section properties it stores on target. WriteTitle emits three page layouts
 * and a master element for number 1. WriteSummary emits a style container that names that same
 * master, built from the same string-table prefix and suffix, with a body filled from the
 * template's pages group. The static id counter is shared by all instances.
 */
using Aspose.Doc.lang;
using Aspose.Doc.Layout;

internal sealed class DocumentBodyWriter : IStyleCatalog
{
	/// <summary>
	/// Body group built by WriteBody and replaced on each call. It is read back by GetRules and
	/// WritePageLayouts, and by WriteStyles through the template's pages object.
	/// </summary>
	private NodeGroup2 target;

	/// <summary>
	/// When true, GetRules forwards to target instead of wrapping it.
	/// </summary>
	private bool isDelegated;

	/// <summary>
	/// Next id handed out by NextId; because it is static, the sequence runs across all instances
	/// and starts at 1.
	/// </summary>
	private static int nextId = 1;

	public NodeGroup2 GetTarget()
	{
		return target;
	}

	public void SetTarget(NodeGroup2 value)
	{
		target = value;
	}

	public bool GetIsDelegated()
	{
		return isDelegated;
	}

	public void SetIsDelegated(bool value)
	{
		isDelegated = value;
	}

	/// <summary>
	/// No sheets; each call returns a new empty array.
	/// </summary>
	public NameValuePair2[] GetSheets()
	{
		return new NameValuePair2[0];
	}

	/// <summary>
	/// Either forwards target's own rules or returns one child node wrapping target, with a prefix
	/// and namespace taken from the string table. When not delegated and WriteBody has not yet run,
	/// the wrapped target is null.
	/// </summary>
	public ChildNode2[] GetRules()
	{
		if (isDelegated)
		{
			return target.GetRules();
		}
		ChildNode2 node = new ChildNode2(StringTable5.Lookup(-844730367), target);
		node.SetPrefix(StringTable5.Lookup(-844730346));
		node.SetNamespace(StringTable5.Lookup(-844730339));
		ChildNode2[] array = new ChildNode2[1];
		array[0] = node;
		return array;
	}

	/// <summary>
	/// Walks paragraphs by index and emits a section-break paragraph whenever the index reaches the
	/// next break, a whole row range for table rows, and an ordinary paragraph otherwise. It then
	/// parses the terminal section properties, flushes the writer if there is one, and reports
	/// progress. With a writer, each element goes out at once and target receives only the terminal
	/// properties; with a null writer, everything stays in target.
	/// </summary>
	public void WriteBody(Document8 document, PackageWriter writer)
	{
		// Styles and the table builder share the document, and Styles also gets the writer, which
		// may be null.
		Styles styles = new Styles();
		styles.SetWriter(writer);
		styles.SetDocument(document);
		TableLayoutBuilder tableBuilder = new TableLayoutBuilder();
		tableBuilder.SetDocument(document);
		tableBuilder.SetStyles(styles);
		if (writer != null)
		{
			writer.WriteNode(new ChildNode2(StringTable5.Lookup(-844730159), this));
		}
		// Reset on each call, so content from an earlier WriteBody is dropped.
		target = new NodeGroup2();
		int paragraphIndex = 0;
		// Entry 0 of the break list is skipped, so the first break checked is entry 1. The list
		// must hold an entry after every break reached, because the index is advanced and read at
		// once when a break is handled.
		int breakIndex = 1;
		long nextBreak = document.GetSectionTable().GetBreaks()[breakIndex];
		while (paragraphIndex < document.GetBody().GetParagraphCollection().Count)
		{
			// Only one break is handled per pass. With breaks 0, 3, 7: when paragraphIndex reaches
			// 3, page record 2 is parsed, a break paragraph is emitted and nextBreak becomes 7.
			if (paragraphIndex >= nextBreak)
			{
				SectionProperties section = new SectionProperties();
				// Uses the page record of the paragraph before the break, or record 0 when the
				// break is at 0.
				PageRecord page = document.GetSectionTable().GetPageRecord((nextBreak != 0) ? (nextBreak - 1) : 0);
				section.ParseSectionProperties(document, page);
				// The break paragraph has empty character properties and carries only the parsed
				// section properties.
				ParagraphNumbering breakParagraph = new ParagraphNumbering();
				breakParagraph.SetNumbering(new NumberingProperties());
				breakParagraph.GetNumbering().SetCharacterProperties(new CharacterProperties());
				breakParagraph.GetNumbering().SetSectionProperties(section);
				if (writer != null)
				{
					writer.WriteElement(new ChildNode2(StringTable5.Lookup(-844730138), breakParagraph));
				}
				else
				{
					target.AddChild(breakParagraph);
				}
				nextBreak = document.GetSectionTable().GetBreaks()[++breakIndex];
			}
			Paragraphs2 paragraphs = document.GetParagraphTable().GetParagraphs(paragraphIndex);
			TableLayoutBuilder.RowState rowState = new TableLayoutBuilder.RowState(paragraphs);
			if (rowState.IsTableRow)
			{
				RowRange rowRange = new RowRange();
				// WriteTableRange consumes the whole row range and returns the index after it,
				// which moves the loop forward. The continue skips the ordinary paragraph
				// handling.
				paragraphIndex = tableBuilder.WriteTableRange(rowRange, paragraphIndex, 1u);
				if (writer != null)
				{
					writer.WriteElement(new ChildNode2(StringTable5.Lookup(-844730130), rowRange));
				}
				else
				{
					target.AddChildGroup(rowRange);
				}
				continue;
			}
			ParagraphNumbering paragraph = new ParagraphNumbering();
			if (writer != null)
			{
				// WriteParagraphs fills the paragraph and returns the next unread index; it has to
				// advance the index for the loop to end.
				paragraphIndex = styles.WriteParagraphs(paragraph, paragraphIndex, false, int.MaxValue);
				writer.WriteElement(new ChildNode2(StringTable5.Lookup(-844730138), paragraph));
				continue;
			}
			// In collecting mode the paragraph is added before it is filled, so its position is
			// known for the removal below.
			int childIndex = target.AddChild(paragraph);
			paragraphIndex = styles.WriteParagraphs(paragraph, paragraphIndex, false, int.MaxValue);
			// In Flow recognition mode, or when there are no options, a paragraph whose only block
			// starts with a run of type 0 is removed from target again.
			if ((document.GetOptions() == null || document.GetOptions().GetRecognitionOptions().GetRecognitionMode() == Aspose.Doc.wordcore.DocRecognitionMode.Flow) && paragraph.GetBlocks().Count == 1 && paragraph.GetBlocks()[0].GetFirstRun() != null && (int)paragraph.GetBlocks()[0].GetFirstRun().GetRunType() == 0)
			{
				target.RemoveChildAt(childIndex);
			}
		}
		// The terminal section properties come from the page record at the second-to-last break
		// entry. With breaks 0, 3, 7, 12 that is record 7, so the list needs at least two entries.
		target.SetTerminal(new SectionProperties());
		PageRecord lastPage = document.GetSectionTable().GetPageRecord(document.GetSectionTable().GetBreaks()[document.GetSectionTable().GetBreaks().Count - 2]);
		target.GetTerminal().ParseSectionProperties(document, lastPage);
		if (writer != null)
		{
			writer.WriteElement(new ChildNode2(StringTable5.Lookup(-844730124), target.GetTerminal()));
			writer.Flush3();
		}
		// One progress event, with values 1 and 0 and kind NotStarted, is sent after the body is
		// written, only when options and a handler exist.
		if (document.GetOptions() != null && document.GetOptions().GetProgressHandler() != null)
		{
			document.GetOptions().GetProgressHandler().Notify(new PageEvent(1, 0, PageEvent.BreakKind.NotStarted));
		}
	}

	/// <summary>
	/// Builds three layout elements and one master element under parent. Each is named by joining a
	/// string-table prefix, the given number and a suffix specific to that element. Each layout
	/// gets the terminal's page borders and columns, a properties child holding columns, page
	/// numbering, doc grid and vertical justification, and header and footer children. Any part
	/// that is null on the terminal is skipped. Target and its terminal must already be set by
	/// WriteBody.
	/// </summary>
	private void WritePageLayouts(ContentWriter parent, DocumentContext3 context, int number)
	{
		string firstLayoutName = StringTable5.Lookup(-844730233) + number + StringTable5.Lookup(-844730231);
		string secondLayoutName = StringTable5.Lookup(-844730233) + number + StringTable5.Lookup(-844730201);
		string thirdLayoutName = StringTable5.Lookup(-844730233) + number + StringTable5.Lookup(-844730185);
		string masterName = StringTable5.Lookup(-844730233) + number + StringTable5.Lookup(-844730042);
		ContentWriter firstLayout = new ContentWriter(StringTable5.Lookup(-844730022));
		parent.AppendChild(firstLayout);
		firstLayout.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729999), firstLayoutName));
		if (target.GetTerminal().GetPageBorders() != null)
		{
			target.GetTerminal().GetPageBorders().Write(firstLayout, context);
		}
		if (target.GetTerminal().GetColumns() != null)
		{
			target.GetTerminal().GetColumns().Write(firstLayout, context, StringTable5.Lookup(-844730097), target.GetTerminal());
		}
		ContentWriter firstProperties = new ContentWriter(StringTable5.Lookup(-844730083));
		firstLayout.AppendChild(firstProperties);
		if (target.GetTerminal().GetColumns() != null)
		{
			target.GetTerminal().GetColumns().Write(firstProperties, context, StringTable5.Lookup(-844730083), target.GetTerminal());
		}
		// Only the first layout passes a non-empty third argument to page numbering; the second
		// and third pass string.Empty.
		if (target.GetTerminal().GetPageNumbering() != null)
		{
			target.GetTerminal().GetPageNumbering().Write(firstProperties, context, StringTable5.Lookup(-844736165));
		}
		if (target.GetTerminal().GetDocGrid() != null)
		{
			target.GetTerminal().GetDocGrid().Write(firstProperties, context);
		}
		if (target.GetTerminal().GetVerticalJustification() != null)
		{
			target.GetTerminal().GetVerticalJustification().Write(firstProperties, context);
		}
		ContentWriter firstHeader = new ContentWriter(StringTable5.Lookup(-844730069));
		firstLayout.AppendChild(firstHeader);
		// Header and footer type values differ per layout, while the value of the second attribute
		// is the same for all six.
		firstHeader.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729913), StringTable5.Lookup(-844729899)));
		firstHeader.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729875), StringTable5.Lookup(-844729872)));
		if (target.GetTerminal().GetColumns() != null)
		{
			target.GetTerminal().GetColumns().Write(firstHeader, context, StringTable5.Lookup(-844729979), target.GetTerminal());
		}
		ContentWriter firstFooter = new ContentWriter(StringTable5.Lookup(-844729968));
		firstLayout.AppendChild(firstFooter);
		firstFooter.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729913), StringTable5.Lookup(-844729939)));
		firstFooter.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729875), StringTable5.Lookup(-844729872)));
		// Footers carry a third attribute that headers lack.
		firstFooter.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729787), StringTable5.Lookup(-844729775)));
		if (target.GetTerminal().GetColumns() != null)
		{
			target.GetTerminal().GetColumns().Write(firstFooter, context, StringTable5.Lookup(-844729979), target.GetTerminal());
		}
		ContentWriter secondLayout = new ContentWriter(StringTable5.Lookup(-844730022));
		parent.AppendChild(secondLayout);
		secondLayout.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729999), secondLayoutName));
		if (target.GetTerminal().GetPageBorders() != null)
		{
			target.GetTerminal().GetPageBorders().Write(secondLayout, context);
		}
		if (target.GetTerminal().GetColumns() != null)
		{
			target.GetTerminal().GetColumns().Write(secondLayout, context, StringTable5.Lookup(-844730097), target.GetTerminal());
		}
		ContentWriter secondProperties = new ContentWriter(StringTable5.Lookup(-844730083));
		secondLayout.AppendChild(secondProperties);
		if (target.GetTerminal().GetColumns() != null)
		{
			target.GetTerminal().GetColumns().Write(secondProperties, context, StringTable5.Lookup(-844730083), target.GetTerminal());
		}
		if (target.GetTerminal().GetPageNumbering() != null)
		{
			target.GetTerminal().GetPageNumbering().Write(secondProperties, context, string.Empty);
		}
		if (target.GetTerminal().GetDocGrid() != null)
		{
			target.GetTerminal().GetDocGrid().Write(secondProperties, context);
		}
		if (target.GetTerminal().GetVerticalJustification() != null)
		{
			target.GetTerminal().GetVerticalJustification().Write(secondProperties, context);
		}
		ContentWriter secondHeader = new ContentWriter(StringTable5.Lookup(-844730069));
		secondLayout.AppendChild(secondHeader);
		secondHeader.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729913), StringTable5.Lookup(-844729755)));
		secondHeader.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729875), StringTable5.Lookup(-844729872)));
		if (target.GetTerminal().GetColumns() != null)
		{
			target.GetTerminal().GetColumns().Write(secondHeader, context, StringTable5.Lookup(-844729979), target.GetTerminal());
		}
		ContentWriter secondFooter = new ContentWriter(StringTable5.Lookup(-844729968));
		secondLayout.AppendChild(secondFooter);
		secondFooter.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729913), StringTable5.Lookup(-844729729)));
		secondFooter.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729875), StringTable5.Lookup(-844729872)));
		secondFooter.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729787), StringTable5.Lookup(-844729775)));
		if (target.GetTerminal().GetColumns() != null)
		{
			target.GetTerminal().GetColumns().Write(secondFooter, context, StringTable5.Lookup(-844729979), target.GetTerminal());
		}
		ContentWriter thirdLayout = new ContentWriter(StringTable5.Lookup(-844730022));
		parent.AppendChild(thirdLayout);
		thirdLayout.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729999), thirdLayoutName));
		if (target.GetTerminal().GetPageBorders() != null)
		{
			target.GetTerminal().GetPageBorders().Write(thirdLayout, context);
		}
		if (target.GetTerminal().GetColumns() != null)
		{
			target.GetTerminal().GetColumns().Write(thirdLayout, context, StringTable5.Lookup(-844730097), target.GetTerminal());
		}
		ContentWriter thirdProperties = new ContentWriter(StringTable5.Lookup(-844730083));
		thirdLayout.AppendChild(thirdProperties);
		if (target.GetTerminal().GetColumns() != null)
		{
			target.GetTerminal().GetColumns().Write(thirdProperties, context, StringTable5.Lookup(-844730083), target.GetTerminal());
		}
		if (target.GetTerminal().GetPageNumbering() != null)
		{
			target.GetTerminal().GetPageNumbering().Write(thirdProperties, context, string.Empty);
		}
		if (target.GetTerminal().GetDocGrid() != null)
		{
			target.GetTerminal().GetDocGrid().Write(thirdProperties, context);
		}
		if (target.GetTerminal().GetVerticalJustification() != null)
		{
			target.GetTerminal().GetVerticalJustification().Write(thirdProperties, context);
		}
		ContentWriter thirdHeader = new ContentWriter(StringTable5.Lookup(-844730069));
		thirdLayout.AppendChild(thirdHeader);
		thirdHeader.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729913), StringTable5.Lookup(-844729847)));
		thirdHeader.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729875), StringTable5.Lookup(-844729872)));
		if (target.GetTerminal().GetColumns() != null)
		{
			target.GetTerminal().GetColumns().Write(thirdHeader, context, StringTable5.Lookup(-844729979), target.GetTerminal());
		}
		ContentWriter thirdFooter = new ContentWriter(StringTable5.Lookup(-844729968));
		thirdLayout.AppendChild(thirdFooter);
		thirdFooter.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729913), StringTable5.Lookup(-844729822)));
		thirdFooter.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729875), StringTable5.Lookup(-844729872)));
		thirdFooter.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729787), StringTable5.Lookup(-844729775)));
		if (target.GetTerminal().GetColumns() != null)
		{
			target.GetTerminal().GetColumns().Write(thirdFooter, context, StringTable5.Lookup(-844729979), target.GetTerminal());
		}
		ContentWriter masterPage = new ContentWriter(StringTable5.Lookup(-844729797));
		parent.AppendChild(masterPage);
		masterPage.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729999), masterName));
		// The master references the first layout through an extra child only when the gutter flag
		// exists and is true.
		if (target.GetTerminal().GetRtlGutter() != null && target.GetTerminal().GetRtlGutter().GetValue())
		{
			ContentWriter gutterElement = new ContentWriter(StringTable5.Lookup(-844729648));
			gutterElement.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729603), firstLayoutName));
			masterPage.AppendChild(gutterElement);
		}
		// The list always links the second and third layouts, each under its own key value.
		ContentWriter layoutList = new ContentWriter(StringTable5.Lookup(-844729706));
		masterPage.AppendChild(layoutList);
		ContentWriter layoutItem = new ContentWriter(StringTable5.Lookup(-844729668));
		layoutItem.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729500), StringTable5.Lookup(-844729486)));
		layoutItem.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729603), secondLayoutName));
		layoutList.AppendChild(layoutItem);
		layoutItem = new ContentWriter(StringTable5.Lookup(-844729668));
		layoutItem.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729500), StringTable5.Lookup(-844729480)));
		layoutItem.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729603), thirdLayoutName));
		layoutList.AppendChild(layoutItem);
	}

	private void WriteDefaultPageLayouts(ContentWriter parent, DocumentContext3 context)
	{
		WritePageLayouts(parent, context, 1);
	}

	/// <summary>
	/// Uses number 1, like WriteTitle, so the master named in this container matches the one
	/// WriteTitle writes.
	/// </summary>
	internal void WriteSummary(ContentWriter parent, DocumentContext3 context, ReportTemplate template)
	{
		WriteStyles(parent, context, 1, template);
	}

	/// <summary>
	/// Interlocked.Increment returns the new value, so subtracting 1 gives the value before the
	/// increment: the first call returns 1, the next returns 2. The increment is atomic, so
	/// concurrent callers get distinct ids.
	/// </summary>
	internal static int NextId()
	{
		int result = System.Threading.Interlocked.Increment(ref nextId) - 1;
		return result;
	}

	/// <summary>
	/// Emits a container that references the master for number, with a fresh id from NextId. It
	/// holds six style children, each with a three-attribute properties child, and a seventh style
	/// with nested paragraph properties carrying five attributes. A body element filled from the
	/// template's pages group comes last. Each call consumes one id.
	/// </summary>
	private void WriteStyles(ContentWriter parent, DocumentContext3 context, int number, ReportTemplate template)
	{
		string masterName = StringTable5.Lookup(-844730233) + number + StringTable5.Lookup(-844730042);
		ContentWriter container = new ContentWriter(StringTable5.Lookup(-844729587));
		parent.AppendChild(container);
		container.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729603), masterName));
		string idName = StringTable5.Lookup(-844728622);
		int id = NextId();
		container.SetAttribute(new XmlAttribute2(idName, id.ToString()));
		container.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729575), StringTable5.Lookup(-844736497)));
		ContentWriter style = new ContentWriter(StringTable5.Lookup(-844729979));
		style.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729556), StringTable5.Lookup(-844729899)));
		container.AppendChild(style);
		ContentWriter properties = new ContentWriter(StringTable5.Lookup(-844729540));
		properties.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729386), StringTable5.Lookup(-844729899)));
		properties.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729364), StringTable5.Lookup(-844729468)));
		properties.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729436), StringTable5.Lookup(-844729412)));
		style.AppendChild(properties);
		style = new ContentWriter(StringTable5.Lookup(-844729979));
		style.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729556), StringTable5.Lookup(-844729939)));
		container.AppendChild(style);
		properties = new ContentWriter(StringTable5.Lookup(-844729540));
		properties.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729386), StringTable5.Lookup(-844729939)));
		properties.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729364), StringTable5.Lookup(-844729468)));
		properties.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729436), StringTable5.Lookup(-844729412)));
		style.AppendChild(properties);
		style = new ContentWriter(StringTable5.Lookup(-844729979));
		style.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729556), StringTable5.Lookup(-844729755)));
		container.AppendChild(style);
		properties = new ContentWriter(StringTable5.Lookup(-844729540));
		properties.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729386), StringTable5.Lookup(-844729755)));
		properties.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729364), StringTable5.Lookup(-844729468)));
		properties.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729436), StringTable5.Lookup(-844729412)));
		style.AppendChild(properties);
		style = new ContentWriter(StringTable5.Lookup(-844729979));
		style.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729556), StringTable5.Lookup(-844729729)));
		container.AppendChild(style);
		properties = new ContentWriter(StringTable5.Lookup(-844729540));
		properties.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729386), StringTable5.Lookup(-844729729)));
		properties.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729364), StringTable5.Lookup(-844729468)));
		properties.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729436), StringTable5.Lookup(-844729412)));
		style.AppendChild(properties);
		style = new ContentWriter(StringTable5.Lookup(-844729979));
		style.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729556), StringTable5.Lookup(-844729847)));
		container.AppendChild(style);
		properties = new ContentWriter(StringTable5.Lookup(-844729540));
		properties.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729386), StringTable5.Lookup(-844729755)));
		properties.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729364), StringTable5.Lookup(-844729468)));
		properties.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729436), StringTable5.Lookup(-844729412)));
		style.AppendChild(properties);
		style = new ContentWriter(StringTable5.Lookup(-844729979));
		style.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729556), StringTable5.Lookup(-844729822)));
		container.AppendChild(style);
		properties = new ContentWriter(StringTable5.Lookup(-844729540));
		properties.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729386), StringTable5.Lookup(-844729729)));
		properties.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729364), StringTable5.Lookup(-844729468)));
		properties.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729436), StringTable5.Lookup(-844729412)));
		style.AppendChild(properties);
		style = new ContentWriter(StringTable5.Lookup(-844729979));
		style.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729556), StringTable5.Lookup(-844727231)));
		container.AppendChild(style);
		ContentWriter paragraphProperties = new ContentWriter(StringTable5.Lookup(-844750416));
		style.AppendChild(paragraphProperties);
		properties = new ContentWriter(StringTable5.Lookup(-844727196));
		paragraphProperties.AppendChild(properties);
		properties.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844727177), StringTable5.Lookup(-844727294)));
		properties.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844727273), StringTable5.Lookup(-844727262)));
		properties.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844727242), StringTable5.Lookup(-844727102)));
		properties.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844727082), StringTable5.Lookup(-844740309)));
		properties.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844749415), StringTable5.Lookup(-844727067)));
		ContentWriter body = new ContentWriter(StringTable5.Lookup(-844727062));
		body.SetAttribute(new XmlAttribute2(StringTable5.Lookup(-844729556), StringTable5.Lookup(-844727041)));
		container.AppendChild(body);
		// Reads target from the template's pages object, so WriteBody must have run there. If that
		// run used a writer, target holds only the terminal properties.
		BuildTree(body, context, template.GetPages().target, 0, template);
	}

	/// <summary>
	/// Hands the whole subtree to the group, which writes its own nodes under parent.
	/// </summary>
	private static void BuildTree(ContentWriter parent, DocumentContext3 context, NodeGroup2 group, int level, ReportTemplate template)
	{
		group.BuildDocumentTree(parent, context, template);
	}

	/// <summary>
	/// Wraps the layouts for number 1 in one new element appended to parent.
	/// </summary>
	internal void WriteTitle(ContentWriter parent, DocumentContext3 context)
	{
		ContentWriter element = new ContentWriter(StringTable5.Lookup(-844727159));
		parent.AppendChild(element);
		WriteDefaultPageLayouts(element, context);
	}
}
