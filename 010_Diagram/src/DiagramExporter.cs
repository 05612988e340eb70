/*
 * Writes a diagram package. The constructor creates the main document part and opens its root
 * element. Each page is bracketed by StartPage and FinishPage, with WriteNode, WriteChildren and
 * RegisterPageSize in between writing labels, level rows and size parts for that page. Label
 * aliases gathered during a page are flushed when the page finishes, while level rows and the
 * first page's size are kept until WriteDocument. WriteDocument comes after the last page: it
 * closes the main document, adds the settings, properties and levels parts, and passes the package
 * to the tree exporter and finalizer.
 */
using System;
using System.Collections;
using System.Drawing;

internal sealed class DiagramExporter
{
	private readonly PackageReader2 package;
	private XmlDocumentWriter contentWriter;
	private ShapeWriter shapeWriter;
	private ImagePartBuilder partBuilder;
	/// <summary>
	/// Starts at 1 and only FinishPage advances it; used in the page attribute, the builder's part
	/// and the size-part names.
	/// </summary>
	private int pageNumber = 1;
	/// <summary>
	/// Aliases labelled on the current page; FinishPage writes them as child elements and clears
	/// the list.
	/// </summary>
	private readonly ArrayList pendingNames = new ArrayList();
	/// <summary>
	/// Names already labelled anywhere in the document; never cleared, so each name is labelled on
	/// its first page only.
	/// </summary>
	private readonly ArrayList registeredNames = new ArrayList();
	/// <summary>
	/// Maps a width/height key to the part already written for that size, so pages of equal size
	/// share one part.
	/// </summary>
	private readonly Hashtable sizeParts = new Hashtable();
	/// <summary>
	/// Stays SizeF.Empty unless RegisterPageSize runs while on page 1.
	/// </summary>
	private System.Drawing.SizeF firstPageSize = System.Drawing.SizeF.Empty;
	private int nameCounter;
	private System.Collections.ArrayList levels = new System.Collections.ArrayList();
	/// <summary>
	/// Starts at 0, so the first row's level is at most 1.
	/// </summary>
	private int lastLevel;

	public DiagramExporter(PackageReader2 package)
	{
		this.package = package;
		Initialize();
	}

	public void WriteDocument()
	{
		// The same part name that Initialize used for the main document.
		ImagePart documentPart = package.GetParts()[StringTable.GetString2(-231350235)];
		foreach (System.Collections.DictionaryEntry entry in partBuilder.GetCharMaps())
		{
			FontFace font = ((CharMapper) entry.Value).GetFontFace();
			// Only embedded fonts get a relationship from the document part, keyed by the char
			// map's entry key.
			if (font.IsEmbedded())
			{
				documentPart.GetRelationships().AddRelationship(StringTable.GetString2(-231350269), (string) entry.Key, false);
			}
		}
		contentWriter.CloseDocument();
		WriteSettingsPart();
		WriteDocumentPropertiesPart();
		WriteLevelsPart();
		// Reset comes after the char maps and options have been read above.
		partBuilder.Reset();
		TreeExporter.ExportTree((BaseCollection) package, false);
		PackageFinalizer.Complete(package, false);
	}

	public void StartPage(float width, float height)
	{
		// The element opened here is closed by the final EndElement in FinishPage.
		contentWriter.WriteString(StringTable.GetString2(-231349425));
		contentWriter.WriteNamedAttribute(StringTable.GetString2(-231350078), string.Format(StringTable.GetString2(-231350057), pageNumber));
		partBuilder.StartPart(pageNumber);
		// A new ShapeWriter per page, writing into the part the builder just started.
		shapeWriter = new ShapeWriter(partBuilder, new XmlOutputWriter(partBuilder.GetCurrentPart().GetStream(), true), true);
		shapeWriter.BeginPage(pageNumber, width, height);
	}

	public void FinishPage()
	{
		// A page with no new labels writes no wrapper element.
		if (pendingNames != null && pendingNames.Count > 0)
		{
			contentWriter.WriteString(StringTable.GetString2(-231350083));
			foreach (string name in pendingNames)
			{
				contentWriter.WriteString(StringTable.GetString2(-231350141));
				contentWriter.WriteNamedAttribute(StringTable.GetString2(-231419173), name);
				contentWriter.EndElement();
			}
			pendingNames.Clear();
			contentWriter.EndElement();
		}
		contentWriter.EndElement();
		shapeWriter.EndPage();
		pageNumber++;
	}

	public void WriteNode(DiagramNode node)
	{
		// Only the first node with a given name gets an alias; later ones pass an empty alias to
		// AddLevel.
		string alias = RegisterLabel(node.GetName(), node.GetPosition());
		if (GetPageSettings().GetSecondaryIndex() > 0 && !node.IsHidden())
		{
			AddLevel(GetPageSettings().GetSecondaryIndex(), node.GetName(), alias);
		}
	}

	public void WriteChildren(ControlPoint2 point)
	{
		// The row goes one level below the source; source index 2 requests level 3 before
		// clamping.
		if (point.GetSourceIndex() < GetPageSettings().GetPrimaryIndex())
		{
			var name = string.Format(StringTable.GetString2(-231366804), nameCounter++);
			string alias = RegisterLabel(name, point.GetLocation());
			AddLevel(point.GetSourceIndex() + 1, point.GetSourceName(), alias);
		}
	}

	internal void AddLevel(int level, string name, string alias)
	{
		// A row may go at most one level deeper than the previous one: with lastLevel 1, a
		// requested 4 becomes 2, while any shallower level is kept.
		if (level > lastLevel)
		{
			level = lastLevel + 1;
		}
		System.Collections.ArrayList list = levels;
		RowInfo row = new RowInfo(level, name, alias);
		list.Add(row);
		lastLevel = level;
	}

	private string RegisterLabel(string name, System.Drawing.PointF location)
	{
		// Deduplicates by name, not alias; a repeat writes no label and returns an empty string.
		if (!registeredNames.Contains(name))
		{
			string alias = partBuilder.GetAlias(name);
			shapeWriter.WriteLabel(alias, location);
			pendingNames.Add(alias);
			registeredNames.Add(name);
			return alias;
		}
		return string.Empty;
	}

	public void RegisterPageSize(System.Drawing.SizeF size)
	{
		if (pageNumber == 1)
		{
			firstPageSize = size;
		}
		string key = string.Format(StringTable.GetString2(-231418400), size.Width, size.Height);
		string partName = (string) sizeParts[key];
		// New size: the part is named from the current page number and written once.
		if (partName == null)
		{
			partName = string.Format(StringTable.GetString2(-231366786), pageNumber);
			sizeParts[key] = partName;
			ImagePart part = new ImagePart(partName, StringTable.GetString2(-231366831));
			package.GetParts().AddPart(part);
			ImageXmlWriter.WriteSizedElement(new XmlDocumentWriter(part.GetStream(), true), size, true);
		}
		// Every call, cached or not, relates the builder's current part to the size part.
		partBuilder.GetCurrentPart().GetRelationships().AddRelationship(StringTable.GetString2(-231366909), partName, false);
	}

	private void WriteDefaultPart(ImagePart owner)
	{
		ImagePart part = new ImagePart(StringTable.GetString2(-231366714), StringTable.GetString2(-231366831));
		package.GetParts().AddPart(part);
		ImageXmlWriter.WriteBasic(new XmlDocumentWriter(part.GetStream(), true));
		owner.GetRelationships().AddRelationship(StringTable.GetString2(-231366909), part.GetName(), false);
	}

	private void WritePageSizePart(ImagePart owner)
	{
		ImagePart part = new ImagePart(StringTable.GetString2(-231366752), StringTable.GetString2(-231366831));
		package.GetParts().AddPart(part);
		// Writes the empty size if no size was registered on page 1.
		ImageXmlWriter.WriteSizedElement(new XmlDocumentWriter(part.GetStream(), true), firstPageSize, false);
		owner.GetRelationships().AddRelationship(StringTable.GetString2(-231366909), part.GetName(), false);
	}

	private void Initialize()
	{
		partBuilder = new ImagePartBuilder(package);
		ImagePart part = new ImagePart(StringTable.GetString2(-231350235), StringTable.GetString2(-231366773));
		package.GetParts().AddPart(part);
		contentWriter = new XmlDocumentWriter(part.GetStream(), false);
		contentWriter.StartElement(StringTable.GetString2(-231349415));
		contentWriter.WriteNamedAttribute(StringTable.GetString2(-231420461), StringTable.GetString2(-231367054));
		WriteDefaultPart(part);
	}

	private void WriteSettingsPart()
	{
		ImagePart part = new ImagePart(StringTable.GetString2(-231367135), StringTable.GetString2(-231367140));
		package.GetParts().AddPart(part);
		XmlDocumentWriter writer = new XmlDocumentWriter(part.GetStream(), false);
		writer.StartElement(StringTable.GetString2(-231366973));
		writer.WriteNamedAttribute(StringTable.GetString2(-231420461), StringTable.GetString2(-231367054));
		writer.WriteString(StringTable.GetString2(-231367001));
		writer.WriteNamedAttribute(StringTable.GetString2(-231350078), StringTable.GetString2(-231367025));
		writer.EndElement();
		writer.CloseDocument();
		package.GetRelationships().AddRelationship(StringTable.GetString2(-231367324), StringTable.GetString2(-231367135), false);
		WritePageSizePart(part);
	}

	private void WriteDocumentPropertiesPart()
	{
		partBuilder.AddEntry(EntryKind.Properties, StringTable.GetString2(-231367385));
		ImagePart part = new ImagePart(StringTable.GetString2(-231436046), StringTable.GetString2(-231414680));
		package.GetParts().AddPart(part);
		XmlDocumentWriter writer = new XmlDocumentWriter(part.GetStream(), false);
		DocumentPropertiesWriter4.WriteDocumentProperties(writer, partBuilder.GetOptions().GetAuthor(), partBuilder.GetOptions().GetSubject(), partBuilder.GetOptions().GetCompany(), partBuilder.GetOptions().GetManager(), partBuilder.GetOptions().GetCategory(), partBuilder.GetOptions().GetDescription(), partBuilder.GetOptions().GetHyperlinkBase(), partBuilder.GetOptions().GetCreated(), partBuilder.GetOptions().GetModified(), partBuilder.GetOptions().GetPrinted(), partBuilder.GetOptions().GetTemplate());
		package.GetRelationships().AddRelationship(StringTable.GetString2(-231367206), StringTable.GetString2(-231436046), false);
	}

	private void WriteLevelsPart()
	{
		// No rows means no levels part and no relationship.
		if (levels.Count <= 0)
		{
			return;
		}
		ImagePart part = new ImagePart(StringTable.GetString2(-231367554), StringTable.GetString2(-231367633));
		package.GetParts().AddPart(part);
		XmlDocumentWriter writer = new XmlDocumentWriter(part.GetStream(), false);
		writer.StartElement(StringTable.GetString2(-231367662));
		writer.WriteNamedAttribute(StringTable.GetString2(-231420461), StringTable.GetString2(-231367430));
		writer.WriteString(StringTable.GetString2(-231367493));
		writer.WriteString(StringTable.GetString2(-231367525));
		writer.WriteNamedAttribute(StringTable.GetString2(-231367839), StringTable.GetString2(-231462357));
		foreach (RowInfo row in levels)
		{
			writer.WriteString(StringTable.GetString2(-231367824));
			writer.WriteNamedAttribute(StringTable.GetString2(-231367869), row.Index().ToString());
			writer.WriteNamedAttribute(StringTable.GetString2(-231412947), row.Label());
			writer.WriteNamedAttribute(StringTable.GetString2(-231367890), string.Format(StringTable.GetString2(-231367878), row.Value()));
			writer.EndElement();
		}
		// Closes the two elements opened before the loop; CloseDocument then ends the root.
		writer.EndElement();
		writer.EndElement();
		writer.CloseDocument();
		ImagePart documentPart = package.GetParts()[StringTable.GetString2(-231350235)];
		documentPart.GetRelationships().AddRelationship(StringTable.GetString2(-231367430), StringTable.GetString2(-231367554), false);
	}

	public ShapeWriter GetShapeWriter()
	{
		return shapeWriter;
	}

	public RecordInfo GetDocumentInfo()
	{
		return partBuilder.GetOptions();
	}

	public void SetDocumentInfo(RecordInfo info)
	{
		partBuilder.SetOptions(info);
	}

	public PositionState GetPageSettings()
	{
		return partBuilder.GetOptions3();
	}

	public void SetPageSettings(PositionState settings)
	{
		partBuilder.SetOptions(settings);
	}

	public ArrayList GetLayers()
	{
		return partBuilder.GetPendingEntries();
	}
}
