/*
 * Writes the worksheet data bound to a named XML map out to a stream as tab-indented XML. The
 * constructor finds the map, and Export does nothing if it is missing. PrepareNode first walks the
 * node tree and sets RepeatCount on mapped nodes and their ancestors from their cell ranges.
 * WriteNode then writes each resolved node RepeatCount times, taking row i from each cell reader.
 */
using System.IO;
using Aspose.Cells;

internal sealed class XmlMapExporter
{
	[FieldFlag]
	private Workbook workbook;

	[FieldFlag]
	private XmlMap xmlMap;

	[FieldFlag]
	private Stream stream;

	internal XmlMapExporter(Workbook workbook, string mapName, Stream stream)
	{
		this.workbook = workbook;
		xmlMap = workbook.Worksheets.XmlMaps.FindByName(mapName);
		this.stream = stream;
	}

	internal void Export()
	{
		if (xmlMap != null)
		{
			XmlNodeDef root = (XmlNodeDef)xmlMap.GetNodeMap()["/" + xmlMap.GetRootElementName()];
			PrepareNode(root);
			XmlStreamWriter writer = StreamHelper.CreateWriter(stream, true);
			writer.SetFormatting(IndentMode.Indented);
			writer.SetIndentChar('\t');
			writer.WriteStandalone(true);
			WriteNode(writer, root);
			writer.WriteNewLineIfIndented();
			writer.Flush();
		}
	}

	private void PrepareNode(XmlNodeDef node)
	{
		if (node.IsMapped())
		{
			CellAreaReader reader = node.CellReader;
			// An optional mapped node with no data is left alone. Otherwise its row count is
			// pushed up to the ancestors.
			if (!node.IsOptional || reader.HasData())
			{
				node.RepeatCount = 1;
				SetRepeatCount(node.Parent, reader.GetRowCount());
			}
		}
		foreach (TextOutputState item in node.Attributes)
		{
			if (item.HasMarker())
			{
				CellAreaReader markerReader = item.Marker;
				if (markerReader.HasData())
				{
					item.IsClosed = true;
					SetRepeatCount(item.Parent, markerReader.GetRowCount());
				}
			}
		}
		foreach (XmlNodeDef child in node.Children)
		{
			PrepareNode(child);
		}
	}

	/// <summary>
	/// Climbs toward the root until it reaches null or an ancestor whose IsResolved is already
	/// true, so the first mapped descendant to reach an ancestor sets its count. The nearest
	/// repeating ancestor takes the count, every ancestor above it gets 1, and every non-repeating
	/// ancestor below it gets 1. For example, 5 rows under a non-repeating parent with a repeating
	/// grandparent gives parent 1, grandparent 5.
	/// </summary>
	private static void SetRepeatCount(XmlNodeDef node, int count)
	{
		if (node != null && !node.IsResolved())
		{
			if (node.IsRepeating)
			{
				node.RepeatCount = count;
				SetRepeatCount(node.Parent, 1);
			}
			else
			{
				node.RepeatCount = 1;
				SetRepeatCount(node.Parent, count);
			}
		}
	}

	private void WriteNode(XmlStreamWriter writer, XmlNodeDef node)
	{
		if (!node.IsResolved())
		{
			return;
		}
		for (int i = 0; i < node.RepeatCount; i++)
		{
			writer.WriteSimpleElement(node.Name);
			if (node.Parent == null)
			{
				string text = xmlMap.GetNamespacePrefix();
				if (!string.IsNullOrEmpty(text))
				{
					// The declared prefix is "ns" plus the map's namespace prefix with its last
					// character dropped.
					writer.WriteEscapedAttribute("xmlns:ns" + text.Substring(0, text.Length - 1), xmlMap.GetNamespaceUri());
				}
				writer.WriteEscapedAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
			}
			WriteAttributes(writer, node, i);
			foreach (XmlNodeDef item in node.Children)
			{
				// The first pass writes leaf children inline. A leaf with no attributes becomes an
				// element with the row's cell text, which is omitted when optional and empty. A
				// leaf with attributes is written here only if it is inline.
				if (!item.IsResolved() || item.Children.Count != 0)
				{
					continue;
				}
				if (item.Attributes.Count == 0)
				{
					string text2 = null;
					if (item.CellReader.HasData())
					{
						text2 = item.CellReader.GetStringValue(i);
					}
					if (!item.IsOptional || text2 != null)
					{
						writer.WriteSimpleElement(item.Name);
						if (text2 != null)
						{
							writer.WriteText(text2);
						}
						writer.WriteFullEndElement();
					}
				}
				else
				{
					if (!item.IsInline)
					{
						continue;
					}
					bool hasContent = !item.IsOptional;
					if (!hasContent)
					{
						foreach (TextOutputState item2 in item.Attributes)
						{
							if (item2.IsClosed && item2.Marker.HasData() && item2.Marker.GetStringValue(i) != null)
							{
								hasContent = true;
								break;
							}
						}
					}
					if (hasContent)
					{
						writer.WriteSimpleElement(item.Name);
						WriteAttributes(writer, item, i);
						writer.WriteFullEndElement();
					}
				}
			}
			// Non-inline children with their own children or attributes are written recursively
			// after the leaves, each with its own RepeatCount.
			foreach (XmlNodeDef item3 in node.Children)
			{
				if (!item3.IsInline && (item3.Children.Count > 0 || item3.Attributes.Count > 0))
				{
					WriteNode(writer, item3);
				}
			}
			writer.WriteFullEndElement();
		}
	}

	private void WriteAttributes(XmlStreamWriter writer, XmlNodeDef node, int row)
	{
		// Collects the value of any attribute marked IsRoot as the element's text instead of
		// writing it as an attribute. If several are marked, the last non-null one wins. That text
		// is written after all attributes.
		string text = null;
		foreach (TextOutputState item in node.Attributes)
		{
			if (!item.IsClosed || !item.Marker.HasData())
			{
				continue;
			}
			string text2 = item.Marker.GetStringValue(row);
			if (text2 != null)
			{
				if (item.IsRoot)
				{
					text = text2;
				}
				else
				{
					writer.WriteEscapedAttribute(item.Content, text2);
				}
			}
		}
		if (text != null)
		{
			writer.WriteText(text);
		}
	}
}
