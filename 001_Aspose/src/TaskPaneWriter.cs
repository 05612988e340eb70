/*
 * Writes the workbook's web extension task panes as an XML part. The part has a declaration, a
 * root element with two attributes (the second taken from the export options' namespace), and one
 * child element per pane. It ends with the closing tag, a newline when indenting, and a flush.
 */
using System.Diagnostics;
using System.Text;
using Aspose.Cells.WebExtensions;

internal sealed class TaskPaneWriter : PartWriterBase
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	private ExportContext7 context;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	private WebExtensionTaskPaneCollection taskPanes;

	internal TaskPaneWriter(ExportContext7 context)
	{
		this.context = context;
		// Only the collection reference is taken here; its panes are enumerated when WriteTo runs.
		taskPanes = context.Workbook.Worksheets.TaskPanes;
	}

	internal override void WriteTo(XmlStreamWriter writer)
	{
		writer.WriteDeclaration();
		writer.WriteSimpleElement(StringTable.GetString(-301169303));
		writer.WriteEscapedAttribute(StringTable.GetString(-301169316), StringTable.GetString(-301169341));
		writer.WriteEscapedAttribute(StringTable.GetString(-301104747), context.Options.GetNamespace());
		foreach (WebExtensionTaskPane item in taskPanes)
		{
			WriteTaskPane(item, writer);
		}
		writer.WriteFullEndElement();
		writer.WriteNewLineIfIndented();
		writer.Flush();
	}

	private void WriteTaskPane(WebExtensionTaskPane pane, XmlStreamWriter writer)
	{
		writer.WriteSimpleElement(StringTable.GetString(-301163783));
		writer.WriteEscapedAttribute(StringTable.GetString(-301163795), pane.DockState);
		// Visibility is written as one of two string-table values. The locked attribute appears
		// only for locked panes and reuses the value written for a visible pane.
		writer.WriteEscapedAttribute(StringTable.GetString(-301333567), pane.IsVisible ? StringTable.GetString(-301362082) : StringTable.GetString(-301355666));
		writer.WriteEscapedAttribute(StringTable.GetString(-301208695), EnumStringConverter.FormatDouble(pane.Width));
		writer.WriteEscapedAttribute(StringTable.GetString(-301261382), EnumStringConverter.FormatInt32(pane.Row));
		if (pane.IsLocked)
		{
			writer.WriteEscapedAttribute(StringTable.GetString(-301163811), StringTable.GetString(-301362082));
		}
		// The nested reference element is written only when ReferenceId is not null, and it must
		// come before the pane's own end tag.
		if (pane.ReferenceId != null)
		{
			writer.WriteSimpleElement(StringTable.GetString(-301163832));
			writer.WriteEscapedAttribute(StringTable.GetString(-301105037), pane.ReferenceId);
			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
	}
}
