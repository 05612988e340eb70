/*
 * Reads web extension task panes from a zip package into the workbook's WebExtensionTaskPanes
 * collection. ReadTaskPanes first loads the relationship map for the named part. It then streams
 * the part and hands each WebExtensionTaskPane element to ReadTaskPane, skipping other elements.
 * ReadTaskPane adds a pane and copies the recognised attributes. It resolves each child
 * WebExtension's v attribute through the relationship map to a file name, and that name's entry in
 * storeTypeMap becomes the pane's ciri value.
 */
using System.Collections;
using System.IO;
using Aspose.Cells;
using Aspose.Cells.WebExtensions;

internal sealed class WebExtensionTaskPaneReader
{
	[FieldFlag]
	private WorksheetCollection worksheets;

	[FieldFlag]
	private Hashtable storeTypeMap;

	private WorkbookLoadContext loadContext;

	private Hashtable relationshipMap;

	internal WebExtensionTaskPaneReader(WorkbookLoadContext context, WorksheetCollection worksheets, Hashtable taskPaneToWebExtensionMap)
	{
		loadContext = context;
		this.worksheets = worksheets;
		storeTypeMap = taskPaneToWebExtensionMap;
	}

	/// <summary>
	/// When the relationships entry cannot be opened, relationshipMap is left as it was.
	/// </summary>
	private void LoadRelationships(ZipArchive anything, string taskpaneDocumentName)
	{
		string key = EnumStringConverter.adbb(taskpaneDocumentName);
		XmlTokenReader stream = StreamHelper.OpenEntry(anything, key, true);
		if (stream != null)
		{
			relationshipMap = ChartBindingResolver.bajw(stream, loadContext, key);
			stream.Close();
		}
	}

	/// <summary>
	/// LoadRelationships must run first, because ReadTaskPane reads relationshipMap. If the part
	/// cannot be opened, no panes are added.
	/// </summary>
	internal void ReadTaskPanes(ZipArchive anything, string name)
	{
		LoadRelationships(anything, name);
		string text = EnumStringConverter.adbp(name);
		XmlTokenReader stream = StreamHelper.OpenEntry(anything, text, true);
		if (stream != null)
		{
			// MoveToContent followed by Read steps past the root start tag, so the loop visits its
			// children.
			stream.MoveToContent();
			stream.Read();
			while (DocumentHelpers.AdvanceToStart(stream))
			{
				if (stream.GetQualifiedName() == "WebExtensionTaskPane")
				{
					ReadTaskPane(stream);
				}
				else
				{
					stream.SkipElementContent();
				}
			}
			stream.Close();
		}
	}

	private void ReadTaskPane(XmlTokenReader reader)
	{
		// The pane is added before attributes are read, so an element with no recognised
		// attributes still yields a pane.
		int index = worksheets.WebExtensionTaskPanes.Add();
		WebExtensionTaskPane webExtensionTaskPane = worksheets.WebExtensionTaskPanes[index];
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string text = reader.GetQualifiedName();
				if (text == "DockState")
				{
					webExtensionTaskPane.DockState = reader.ReadValueString();
					continue;
				}
				if (text == "Visibility")
				{
					webExtensionTaskPane.IsVisible = reader.ReadValueBool(true);
				}
				else if (text == StringTable.xjd(-301208695))
				{
					webExtensionTaskPane.Width = reader.ReadValueDouble(0.0);
				}
				else if (text == "Row")
				{
					webExtensionTaskPane.Row = reader.ReadValueInt(1);
				}
				else if (text == "Lock")
				{
					webExtensionTaskPane.IsLocked = reader.ReadValueBool(false);
				}
			}
			reader.ResetToRoot();
		}
		// An empty element has no children to scan, so the pane keeps only its attribute values.
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == "WebExtension")
			{
				string text2 = reader.GetAttributeValue("v", null);
				if (relationshipMap != null)
				{
					// The file name of the relationship target is the key into storeTypeMap. When
					// that name has no entry, ciri keeps its current value.
					string entrykey = Path.GetFileName(((FilePathInfo)relationshipMap[text2]).resolvedPath);
					object obj = storeTypeMap[entrykey];
					if (obj != null)
					{
						webExtensionTaskPane.ciri = (int)obj;
					}
				}
				else
				{
					webExtensionTaskPane.ciri = 0;
				}
			}
			// SkipElementContent is called for every child after it is handled, so content nested
			// inside children is not read.
			reader.SkipElementContent();
		}
	}
}
