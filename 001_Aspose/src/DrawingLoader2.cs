/*
 * Reads a drawing part and turns each anchored element into a shape in a worksheet's or a chart's
 * shape collection, along with its position, geometry, fill, text, locks and linked package parts.
 * ReadShapeTree walks the top-level XML with a streaming reader and builds a node tree for each
 * shape element. ReadShape runs ReadShapeInternal, which collects facts into a ShapeInfo via the
 * recursive ReadElement and then calls CreateShape; type-specific readers then fill the new shape
 * from the stored nodes. Charts, custom XML parts and (when unparsed parts are kept) OLE objects
 * go on a deferred list that ApplyDeferredShapes handles after the main reader is closed; the same
 * pass maps connector shape ids to collection indexes. Per-shape scratch fields (placeholder data,
 * table XML) are reset at the start of each ReadShape and shared by the methods that run for that
 * shape.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.Slicers;
using Aspose.Cells.Tables;
using Aspose.Cells.Timelines;

/// <summary>
/// One instance serves one drawing part. The scratch fields below are overwritten by every
/// ReadShape call, including the nested calls made for group children, so all reads for one shape
/// run before the next shape starts.
/// </summary>
internal sealed class DrawingLoader2
{
	/// <summary>
	/// Streaming reader over the drawing XML. ReadShapeTree closes it, CreateGroupShape reads from
	/// it directly, and LoadNestedChart replaces it with readers over nested parts.
	/// </summary>
	private XmlTokenReader reader;
	/// <summary>
	/// Maps a relationship id to its FilePathInfo. It can be null, which most lookups check; it
	/// resolves embed, link, chart and hyperlink ids.
	/// </summary>
	private Hashtable relations;
	/// <summary>
	/// True when a chart was passed to the constructor; CreateShape then makes new charts with
	/// CreateEmbeddedChart instead of adding them to the worksheet.
	/// </summary>
	private bool isChartDrawing;
	/// <summary>
	/// Distinct relation values whose ids occur in the raw XML of slicers, timelines and
	/// unrecognized shapes; GetReferencedRelations returns this list.
	/// </summary>
	private ArrayList referencedItems;
	/// <summary>
	/// Captured once at construction; every EMU-to-pixel conversion for anchors and extents uses
	/// this value.
	/// </summary>
	private int dpi;
	[FieldFlag]
	private SheetContext3 context;
	[FieldFlag]
	private Chart chart;
	[FieldFlag]
	private ZipArchive archive;
	[FieldFlag]
	private Workbook workbook;
	[FieldFlag]
	internal ShapeCollection Shapes;
	/// <summary>
	/// Folder against which relation targets are resolved into package paths.
	/// </summary>
	private string basePath;
	/// <summary>
	/// Maps the style id text found in a table's properties to the table style name stored on the
	/// converted list object.
	/// </summary>
	private Hashtable tableStyles;
	/// <summary>
	/// Sheet searched first, by placeholder type as the shape name, for a placeholder's size and
	/// font.
	/// </summary>
	internal Worksheet Sheet;
	/// <summary>
	/// Fallback sheet searched when Sheet gives no font or no size for a placeholder.
	/// </summary>
	internal Worksheet TemplateSheet;
	[FieldFlag]
	private ShapeTemplateLoader templateLoader;
	/// <summary>
	/// Whether the most recent ReadShapeProperties call met a fill element; each call overwrites
	/// it.
	/// </summary>
	private bool hasFill;
	/// <summary>
	/// Reset to false at the start of every ReadShape.
	/// </summary>
	private bool isProcessed;
	/// <summary>
	/// Inner XML of a table found in the graphic data. When non-null after reading, ReadShape turns
	/// the shape into a list object instead of keeping it.
	/// </summary>
	private string tableXml;
	/// <summary>
	/// Placeholder type read by ReadPlaceholder. It drives the template lookup in CreateShape, the
	/// page footer in ReadShape and, without a Sheet, the shape's name.
	/// </summary>
	private string placeholderType;
	/// <summary>
	/// Shape from Sheet whose name equals placeholderType; ReadShapeBody copies its format flags
	/// when the new shape lacks them.
	/// </summary>
	private Shape placeholderShape;
	/// <summary>
	/// First font of the template's font targets; passed to TextBodyReader as the default font and
	/// used to mark placeholder text.
	/// </summary>
	private Font placeholderFont;
	/// <summary>
	/// ShapeInfo entries whose package parts are read by ApplyDeferredShapes after the shape tree
	/// is done.
	/// </summary>
	private ArrayList deferredShapes = new ArrayList();
	/// <summary>
	/// Connection boxes made by ReadConnection. They hold shape ids until ApplyDeferredShapes
	/// replaces them with indexes into Shapes.
	/// </summary>
	internal ArrayList PendingAnchors = new ArrayList();

	/// <summary>
	/// Builds a loader over the reader v. With a chart e, shapes go to the chart and the workbook
	/// comes from the chart's worksheets; otherwise both come from the context's worksheet. The
	/// context is needed in both cases because the reader settings, processed-part table and load
	/// filter are reached through it.
	/// </summary>
	internal DrawingLoader2(SheetContext3 c, Chart e, Hashtable g, ZipArchive i, string o, XmlTokenReader v, Hashtable x)
	{
		context = c;
		relations = g;
		if (e != null)
		{
			isChartDrawing = true;
			chart = e;
			Shapes = chart.Shapes;
			workbook = e.GetWorksheets().GetWorkbook();
		}
		else
		{
			isChartDrawing = false;
			Shapes = context.Worksheet.GetShapes();
			workbook = c.Worksheet.GetWorkbook();
		}
		archive = i;
		// Read once so anchor conversions for this part all use the same DPI.
		dpi = UnitConverter3.GetDpi();
		referencedItems = new ArrayList();
		reader = v;
		basePath = o;
		tableStyles = x;
	}

	/// <summary>
	/// Entry point. Dispatches each top-level child to ReadDrawingContainer or
	/// ReadPlaceholderShapes by name and skips the rest; c is passed down unchanged and becomes
	/// each shape's group-child flag. A null reader makes this a no-op, with no deferred processing
	/// either.
	/// </summary>
	internal void ReadShapeTree(bool c)
	{
		if (reader == null)
		{
			return;
		}
		// MoveToContent stops on the root element and Read steps into its first child, so the loop
		// sees the root's children only.
		reader.MoveToContent();
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.Get(-301150066))
			{
				ReadDrawingContainer(c);
			}
			else if (reader.GetQualifiedName() == StringTable.Get(-301149957))
			{
				ReadPlaceholderShapes();
			}
			else
			{
				reader.SkipElementContent();
			}
		}
		// The reader is closed before the deferred pass because that pass can reach
		// LoadNestedChart, which assigns a new reader to the same field.
		reader.Close();
		ApplyDeferredShapes();
	}

	/// <summary>
	/// Adds a zero-size text box for each child with one of three names, naming it after the
	/// element and keeping the element's raw XML in the text body's font targets. CreateShape later
	/// finds template shapes by name on a sheet and reads their first font target, so shapes made
	/// here can serve that lookup.
	/// </summary>
	private void ReadPlaceholderShapes()
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			Shape shape = null;
			string name = reader.GetQualifiedName();
			if (name == StringTable.Get(-301149964) || name == StringTable.Get(-301149989) || name == StringTable.Get(-301150005))
			{
				shape = Shapes.AddTextBox(0, 0, 0, 0, 0, 0);
				shape.Name = reader.GetQualifiedName();
			}
			if (shape != null)
			{
				// For a matched element no SkipElementContent follows, so this call must leave the
				// reader past the element for the loop to advance.
				shape.TextBodyInternal.GetFontTargets().RawXml = reader.ToXmlString();
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	/// <summary>
	/// Reads every child with one name through ReadShapeElements and skips all others; an empty
	/// element is skipped whole.
	/// </summary>
	private void ReadDrawingContainer(bool c)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.Get(-301150150))
			{
				ReadShapeElements(c);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	/// <summary>
	/// Reads the shape elements in one container. Three names are materialized as node trees and
	/// passed to ReadShape with a running index, two names are skipped, and alternate content
	/// recurses through ReadAlternateContent. The index restarts at 0 in every call, including
	/// nested alternate-content calls, and becomes the shape's DrawingInfo.Index.
	/// </summary>
	private void ReadShapeElements(bool c)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		int index = 0;
		NodeFilter filter = new DefaultReaderOptions();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string name = reader.GetQualifiedName();
			if (name == StringTable.Get(-301150689) || name == StringTable.Get(-301150705))
			{
				reader.SkipElementContent();
				continue;
			}
			if (name == StringTable.Get(-301159545) || name == StringTable.Get(-301150837) || name == StringTable.Get(-301150728))
			{
				// BuildTree copies the whole subtree so ReadShape can walk and re-serialize it
				// freely; the tree is disposed right after use.
				Node node = reader.BuildTree(filter, false);
				if (node.NodeType == NodeKind2.Element)
				{
					ReadShape((NamedValueNode)node, index, c);
				}
				// The index advances for every built tree, even one that is not an element, so
				// indexes follow document order.
				index++;
				node.Dispose();
			}
			else if (name == StringTable.Get(-301139616))
			{
				ReadAlternateContent(c);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	/// <summary>
	/// Only children with one name are read as shape lists; every other branch is skipped, so
	/// shapes come from that branch alone.
	/// </summary>
	private void ReadAlternateContent(bool c)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.Get(-301139639))
			{
				ReadShapeElements(c);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	/// <summary>
	/// Completes an OLE object after the tree is read. c is the DataSourceEntry that ReadOleObject
	/// stored in ShapeInfo.FillFormat and e is the embed id of its preview picture. The object's
	/// bytes are read from the package, the part is marked processed, and link, embedded data,
	/// ProgID and load flags are copied from the entry.
	/// </summary>
	private void ApplyOleObject(DataSourceEntry c, string e)
	{
		OleObject oleObject = c.OleObject;
		if (e != null)
		{
			FilePathInfo info = (FilePathInfo)relations[e];
			// The image index is one more than the usage count; a count of 0 gives index 1.
			oleObject.SetImageIndex(info.usageCount + 1);
		}
		if (c.MimeType != null)
		{
			// MimeType holds the resolved relation target set by ReadOleObject; element 0 of the
			// resolved paths is the part path.
			string path = EnumStringConverter.ResolvePartPaths(basePath, c.MimeType, true)[0];
			// The key records that the part has been read; the stored value is empty and only the
			// key matters.
			context.Reader.ProcessedParts[path] = string.Empty;
			byte[] data = PackageEntryHelper.ReadEntryBytesByName(archive, path, false);
			oleObject.SetObjectData(data);
			if (!oleObject.IsLinkInternal())
			{
				// The source name is set unless the path has one specific extension and the format
				// is an office format; PDF objects get the bare file name plus a fixed suffix.
				if (!(Path.GetExtension(path) == StringTable.Get(-301419340)) || !FileFormatUtil.IsOfficeFormat(oleObject.GetFileFormat()))
				{
					if (oleObject.GetFileFormat() == FileFormatType.Pdf)
					{
						string name = Path.GetFileNameWithoutExtension(path) + StringTable.Get(-301402857);
						oleObject.SetSourceName(name);
					}
					else
					{
						oleObject.SetSourceName(Path.GetFileName(path));
					}
				}
			}
		}
		// A link path takes precedence; embedded source data is used only when there is no link
		// file name.
		if (c.FileName2 != null)
		{
			oleObject.SetLinkPath(c.FileName2);
			oleObject.AutoUpdate = c.AutoUpdate;
		}
		else if (c.SourceData != null)
		{
			oleObject.SetEmbeddedData(c.SourceData);
		}
		if (c.ProgId != null)
		{
			oleObject.ProgID = c.ProgId;
		}
		oleObject.SetSourceName(c.IsVisible3);
		oleObject.AutoLoad = c.IsLocked;
	}

	/// <summary>
	/// Loads the data part of a custom XML shape through the relation id in Formula. It returns
	/// early without an id or without relations.
	/// </summary>
	private void ApplyCustomXmlBinding(ShapeInfo c)
	{
		if (c.Formula == null || relations == null)
		{
			return;
		}
		FilePathInfo info = (FilePathInfo)relations[c.Formula];
		string[] paths = EnumStringConverter.ResolvePartPaths(basePath, info.resolvedPath, false);
		CustomXmlShape customXmlShape = (CustomXmlShape)c.Shape;
		context.Reader.ProcessedParts[paths[0]] = string.Empty;
		customXmlShape.Data = PackageEntryHelper.ReadEntryBytesByName(archive, paths[0], false);
		customXmlShape.ContentType = info.RelationType;
		// The registry key is a fixed prefix joined to the part path. Only the first entry with
		// that category is removed, and the method returns right after it.
		string target = StringTable.Get(-301357307) + paths[0];
		if (workbook.PartRegistry != null)
		{
			for (int i = 0; i < workbook.PartRegistry.Entries.Count; i++)
			{
				if (((LabelData)workbook.PartRegistry.Entries[i]).Category == target)
				{
					workbook.PartRegistry.Entries.RemoveAt(i);
					return;
				}
			}
		}
	}

	/// <summary>
	/// Second pass over shapes that need package parts, run after all shape elements are read:
	/// charts load their chart part, OLE objects their data, custom XML shapes their payload.
	/// Entries whose shape was not created are skipped. It then rewrites connection boxes from
	/// shape ids to collection indexes.
	/// </summary>
	private void ApplyDeferredShapes()
	{
		for (int i = 0; i < deferredShapes.Count; i++)
		{
			ShapeInfo info = (ShapeInfo)deferredShapes[i];
			if (info.Shape == null)
			{
				continue;
			}
			if (info.Shape.MsoDrawingType == MsoDrawingType.Chart)
			{
				// Formula holds the chart's relation id, and LoadChart receives the frame URI
				// together with the relation's target and type.
				FilePathInfo pathInfo = (FilePathInfo)relations[info.Formula];
				LoadChart(((ChartShape)info.Shape).GetChart(), info.FrameUri, pathInfo.resolvedPath, pathInfo.RelationType);
			}
			else if (info.Shape.MsoDrawingType == MsoDrawingType.OleObject)
			{
				ApplyOleObject((DataSourceEntry)info.FillFormat, info.Formula);
			}
			else if (info.Shape.MsoDrawingType == MsoDrawingType.CustomXml)
			{
				ApplyCustomXmlBinding(info);
			}
		}
		if (PendingAnchors.Count <= 0)
		{
			return;
		}
		// Map from shape id to index in Shapes. Keys are boxed ints, so lookups with the int
		// fields below match by value; a later shape with a repeated id overwrites the earlier
		// index.
		Hashtable hashtable = new Hashtable();
		for (int j = 0; j < Shapes.Count; j++)
		{
			hashtable[Shapes[j].GetId()] = j;
		}
		// -1 means no connection. An id with no matching shape also becomes -1. Example: shapes
		// with ids 5 and 9 at indexes 0 and 1, and a box with Left 9 and Right 7, end with Left 1
		// and Right -1. Top and Bottom keep their site indexes.
		foreach (BoundingBox item in PendingAnchors)
		{
			if (item.Left != -1)
			{
				object obj = hashtable[item.Left];
				if (obj == null)
				{
					item.Left = -1;
				}
				else
				{
					item.Left = (int)obj;
				}
			}
			if (item.Right != -1)
			{
				object obj2 = hashtable[item.Right];
				if (obj2 == null)
				{
					item.Right = -1;
				}
				else
				{
					item.Right = (int)obj2;
				}
			}
		}
	}

	/// <summary>
	/// Sets the child flag on every shape before the first AddChild call, then adds all shapes to
	/// the group in array order.
	/// </summary>
	internal void AddShapesToGroup(GroupShape c, Shape[] e)
	{
		for (int i = 0; i < e.Length; i++)
		{
			e[i].GetShapeRecord().GetFlags().SetIsChild(true);
		}
		for (int j = 0; j < e.Length; j++)
		{
			c.AddChild(e[j]);
		}
	}

	/// <summary>
	/// Creates a group from shapes read off the current reader and places it where the shape c is.
	/// It returns null when the load filter yields no group shape. The template loader e is kept in
	/// a field, so it also applies to every later ReadShape on this loader.
	/// </summary>
	internal Shape CreateGroupShape(Shape c, ShapeTemplateLoader e)
	{
		GroupShape groupShape = (GroupShape)Shapes.CreateShape(MsoDrawingType.Group, AutoShapeType.Unknown, context.Reader.LoadFilter);
		if (groupShape == null)
		{
			return null;
		}
		templateLoader = e;
		groupShape.StyleFormat = new ShapeFormat2(groupShape);
		// The group takes its anchor mode from c so its children follow the same anchoring.
		groupShape.GetShapeRecord().SetAnchorMode(c.GetShapeRecord().GetAnchorMode());
		if (c.IsInGroup)
		{
			groupShape.SetParentGroup(c.GetParentGroup());
			groupShape.GetGroupProperties().ChildOffsetX = 0.0;
			groupShape.GetGroupProperties().ChildOffsetY = 0.0;
			groupShape.GetGroupProperties().ChildWidth = (int)((double)c.Width / (double)UnitConverter3.GetDpi() * 72.0 * UnitConverter3.EmuPerPoint);
			groupShape.GetGroupProperties().ChildHeight = (int)((double)c.Height / (double)UnitConverter3.GetDpi() * 72.0 * UnitConverter3.EmuPerPoint);
		}
		else
		{
			groupShape.GetGroupProperties().ChildOffsetX = (int)((double)c.LeftToCorner / (double)UnitConverter3.GetDpi() * 72.0 * UnitConverter3.EmuPerPoint);
			groupShape.GetGroupProperties().ChildOffsetY = (int)((double)c.TopToCorner / (double)UnitConverter3.GetDpi() * 72.0 * UnitConverter3.EmuPerPoint);
			groupShape.GetGroupProperties().ChildWidth = (int)((double)c.Width / (double)UnitConverter3.GetDpi() * 72.0 * UnitConverter3.EmuPerPoint);
			groupShape.GetGroupProperties().ChildHeight = (int)((double)c.Height / (double)UnitConverter3.GetDpi() * 72.0 * UnitConverter3.EmuPerPoint);
		}
		ArrayList arrayList = new ArrayList();
		int num = 0;
		// MoveToContent and the two Read calls step past the root to its content; the loop then
		// runs to end of file, not to the root's end tag.
		reader.MoveToContent();
		NodeFilter filter = new DefaultReaderOptions();
		reader.Read();
		reader.Read();
		while (reader.GetNodeType() != NodeKind2.EndOfFile)
		{
			// Non-element nodes are skipped rather than built, so only elements reach ReadShape.
			if (reader.GetNodeType() != NodeKind2.Element)
			{
				reader.SkipElementContent();
				continue;
			}
			Node node = reader.BuildTree(filter, false);
			NamedValueNode element = (NamedValueNode)node;
			string name = element.Name;
			if (name == StringTable.Get(-301150689))
			{
				node.Dispose();
			}
			else if (name == StringTable.Get(-301150705))
			{
				node.Dispose();
			}
			else
			{
				// Children are read as group children with their own running index; shapes that
				// were not created are left out of the group.
				ShapeInfo info = ReadShape(element, num++, true);
				node.Dispose();
				if (info.Shape != null)
				{
					arrayList.Add(info.Shape);
				}
			}
		}
		int count = arrayList.Count;
		if (count > 0)
		{
			Shape[] array = new Shape[count];
			int num2 = 0;
			foreach (object item in arrayList)
			{
				array[num2++] = (Shape)item;
			}
			// GroupInternal receives all children at once, and only when at least one was created.
			Shapes.GroupInternal(groupShape, array);
		}
		// Position and size are copied from c after grouping, so these are the last values written
		// to the group for a top-level group.
		if (!c.IsInGroup)
		{
			groupShape.LeftToCorner = c.LeftToCorner;
			groupShape.TopToCorner = c.TopToCorner;
			groupShape.Width = c.Width;
			groupShape.Height = c.Height;
		}
		// Runs the deferred pass for charts and parts found among the group's children.
		ApplyDeferredShapes();
		return groupShape;
	}

	/// <summary>
	/// Applies a rotation attribute and inset rectangle to the text body. The rotation is parsed as
	/// a double and truncated to int. The transform is read into a scratch ShapeInfo so the shape's
	/// own offset and size stay untouched, and Bounds is set only when both width and height are
	/// non-zero.
	/// </summary>
	private void ApplyTextProperties(NamedValueNode c, ShapeInfo e)
	{
		string rotation = DocumentHelpers.GetAttributeValue(c, StringTable.Get(-301128985));
		if (!string.IsNullOrEmpty(rotation))
		{
			e.Shape.TextBody.TextAlignment.RotationAngle = (int)EnumStringConverter.ParseDouble(rotation);
		}
		ShapeInfo inset = new ShapeInfo();
		ReadTransform(c, inset, e.IsGroupChild);
		if (inset.Width != 0.0 && inset.Height != 0.0)
		{
			e.Shape.TextBody.Bounds = new double[4]
			{
				inset.OffsetX,
				inset.OffsetY,
				inset.Width,
				inset.Height
			};
		}
	}

	/// <summary>
	/// Reads the four style-reference children into the shape's StyleFormat, creating one first if
	/// missing. Each reference stores its index attribute and a color. The first kind reads its
	/// color even from an empty element; the other three read a color only when the element has
	/// content.
	/// </summary>
	private void ReadStyleReferences(NamedValueNode c, ShapeInfo e)
	{
		if (e.Shape.StyleFormat == null)
		{
			e.Shape.StyleFormat = new ShapeFormat2(e.Shape);
		}
		ShapeFormat2 styleFormat = e.Shape.StyleFormat;
		for (Node node = c.GetFirstChild(); node != null; node = node.GetNextSibling())
		{
			if (!(node is NamedValueNode))
			{
				continue;
			}
			NamedValueNode element = (NamedValueNode)node;
			string name = element.Name;
			if (name == StringTable.Get(-301151705))
			{
				// Each child is re-serialized into its own reader because BulletIdReader reads
				// colors from a token stream, not a node tree.
				XmlTokenReader lineReader = CreateReader(element);
				styleFormat.LineRef.Index = lineReader.GetAttributeValue(StringTable.Get(-301083618), (string)null);
				CellColor2 value = BulletIdReader.ReadColor(lineReader);
				styleFormat.LineRef.Color = value;
			}
			else if (name == StringTable.Get(-301151725))
			{
				XmlTokenReader fillReader = CreateReader(element);
				styleFormat.FillRef.Index = fillReader.GetAttributeValue(StringTable.Get(-301083618), (string)null);
				if (!fillReader.IsEmptyElement())
				{
					CellColor2 value = BulletIdReader.ReadColor(fillReader);
					styleFormat.FillRef.Color = value;
				}
			}
			else if (name == StringTable.Get(-301151731))
			{
				XmlTokenReader effectReader = CreateReader(element);
				string index = effectReader.GetAttributeValue(StringTable.Get(-301083618), (string)null);
				styleFormat.EffectRef.Index = index;
				if (!effectReader.IsEmptyElement())
				{
					CellColor2 value = BulletIdReader.ReadColor(effectReader);
					styleFormat.EffectRef.Color = value;
				}
			}
			else if (name == StringTable.Get(-301151617))
			{
				XmlTokenReader fontReader = CreateReader(element);
				styleFormat.FontRef.Index = fontReader.GetAttributeValue(StringTable.Get(-301083618), (string)null);
				if (!fontReader.IsEmptyElement())
				{
					styleFormat.FontRef.Color = BulletIdReader.ReadColor(fontReader);
				}
			}
		}
	}

	/// <summary>
	/// Loads a chart from its part. c is the chart, e the frame URI, g the relation target and i
	/// the relation type. The resolved paths are, in order, the part, its relationships part and
	/// its folder. If the relationships part exists, its relations are resolved and theme, style
	/// and color parts are applied before the chart XML itself is read. The chart XML returns an id
	/// that, when set, names a nested drawing for LoadNestedChart.
	/// </summary>
	internal void LoadChart(Chart c, string e, string g, string i)
	{
		string[] array = EnumStringConverter.ResolvePartPaths(basePath, g, true);
		XmlTokenReader o = null;
		string text = array[0];
		string text2 = array[2];
		c.ChartSettingsInternal = new ChartSettings();
		Hashtable hashtable = null;
		string text3 = array[1];
		// EntryExists returns -1 for a missing entry; without a relationships part the table stays
		// null and is passed on as null.
		if (archive.EntryExists(text3, true) != -1)
		{
			context.Reader.ProcessedParts[text3] = string.Empty;
			XmlTokenReader relsReader = StreamHelper.OpenEntry(archive, text3, true);
			if (relsReader != null)
			{
				hashtable = ChartBindingResolver.ResolveSheetIndexes(relsReader, context.Reader, workbook, archive, text2, text3);
				relsReader.Close();
				// Hashtable enumeration order is unspecified, so theme, style and color parts can
				// be applied in any order.
				foreach (string key in hashtable.Keys)
				{
					FilePathInfo info = (FilePathInfo)hashtable[key];
					string type = info.RelationType;
					// Two relation types are treated as a theme. A missing part is skipped before
					// it is marked processed; otherwise a ColorTheme copy is set and formats are
					// loaded from the bytes.
					if (type == StringTable.Get(-301086905) || type == StringTable.Get(-301150599))
					{
						string[] themePaths = EnumStringConverter.ResolvePartPaths(array[2], info.resolvedPath, false);
						byte[] themeData = PackageEntryHelper.ReadEntryBytesByName(archive, themePaths[0], false);
						if (themeData == null)
						{
							continue;
						}
						context.Reader.ProcessedParts[themePaths[0]] = string.Empty;
						c.SetTheme(new ColorTheme(context.Reader.Theme, false));
						DrawingFormatReader formatReader = new DrawingFormatReader(c.GetFormatCollection(), context.Reader.Theme);
						formatReader.Load(themeData, true, null);
					}
					else if (type == StringTable.Get(-301103991))
					{
						string[] stylePaths = EnumStringConverter.ResolvePartPaths(text2, info.resolvedPath, false);
						context.Reader.ProcessedParts[stylePaths[0]] = string.Empty;
						c.StylePartData = PackageEntryHelper.ReadEntryBytesByName(archive, stylePaths[0], false);
						if (c.StylePartData == null || c.StylePartData.Length == 0)
						{
							continue;
						}
						// An empty or missing style part is skipped; otherwise it is parsed and
						// its text styles applied using the resolved relations.
						MemoryStream memoryStream = new MemoryStream(c.StylePartData);
						try
						{
							ChartSheetTree tree = DocumentHelpers.ParseStream(memoryStream, null, false);
							ChartTextStyler styler = new ChartTextStyler(c, context, hashtable);
							styler.ApplyTextSource(tree, true);
						}
						finally
						{
							((IDisposable)memoryStream).Dispose();
						}
					}
					else if (type == StringTable.Get(-301104019))
					{
						string[] colorPaths = EnumStringConverter.ResolvePartPaths(text2, info.resolvedPath, false);
						context.Reader.ProcessedParts[colorPaths[0]] = string.Empty;
						c.ColorPartData = PackageEntryHelper.ReadEntryBytesByName(archive, colorPaths[0], false);
						if (c.ColorPartData != null && c.ColorPartData.Length != 0)
						{
							MemoryStream memoryStream2 = new MemoryStream(c.ColorPartData);
							try
							{
								ChartSheetTree tree2 = DocumentHelpers.ParseStream(memoryStream2, null, false);
								ChartTextLoader textLoader = new ChartTextLoader(c);
								textLoader.Load(tree2, true);
							}
							finally
							{
								((IDisposable)memoryStream2).Dispose();
							}
						}
					}
				}
			}
		}
		context.Reader.ProcessedParts[text] = string.Empty;
		string text5 = null;
		// One relation type, or one frame URI, selects ChartDeserializer; every other chart goes
		// through the two-pass ChartPartLoader.
		if (i == StringTable.Get(-301104323) || e == StringTable.Get(-301129724))
		{
			ChartDeserializer deserializer = new ChartDeserializer(context.Reader, context, c, hashtable);
			o = StreamHelper.OpenEntry(archive, text, true);
			if (o != null)
			{
				text5 = deserializer.ReadChart(o);
				o.Close();
			}
			else
			{
				// A chart part that cannot be opened removes the chart's shape from the
				// collection.
				Shapes.Remove(c.ChartObject);
			}
			// The default style is applied when either the style part or the color part is
			// missing, even if the other was loaded.
			if (c.StylePartData == null || c.ColorPartData == null)
			{
				c.SetDefaultStyle(NumberFormatter.FormatInt(395) + StringTable.Get(-301373174), StringTable.Get(-301373177));
			}
			c.SourceUri = e;
		}
		else
		{
			ChartPartLoader partLoader = new ChartPartLoader(context.Reader, context, c, hashtable);
			o = StreamHelper.OpenEntry(archive, text, true);
			if (o != null)
			{
				// Prepare consumes the first reader, so the entry is opened again and Load reads
				// the same part from the start.
				partLoader.Prepare(o);
				o.Close();
				o = StreamHelper.OpenEntry(archive, text, true);
				text5 = partLoader.Load(o);
				o.Close();
			}
			else
			{
				Shapes.Remove(c.ChartObject);
			}
		}
		if (!string.IsNullOrEmpty(text5))
		{
			LoadNestedChart(c, text2, hashtable, text5);
		}
	}

	/// <summary>
	/// Reads a drawing nested inside a chart. i is the id the chart reader returned and must be a
	/// key in g; otherwise nothing happens. The nested part is read by a DrawingLoader bound to the
	/// chart, with its own relations when a relationships part exists. The reader field is
	/// reassigned here, which is why ReadShapeTree closes its reader before the deferred pass.
	/// </summary>
	private void LoadNestedChart(Chart c, string e, Hashtable g, string i)
	{
		if (g == null || g.Count == 0)
		{
			return;
		}
		if (!g.ContainsKey(i))
		{
			return;
		}
		FilePathInfo info = (FilePathInfo)g[i];
		string[] array = EnumStringConverter.ResolvePartPaths(e, info.resolvedPath, true);
		string partPath = array[0];
		string relsPath = array[1];
		string folder = array[2];
		Hashtable nestedRelations = null;
		if (archive.EntryExists(relsPath, true) != -1)
		{
			context.Reader.ProcessedParts[relsPath] = string.Empty;
			reader = StreamHelper.OpenEntry(archive, relsPath, true);
			nestedRelations = ChartBindingResolver.ResolveSheetIndexes(reader, context.Reader, workbook, archive, folder, relsPath);
			reader.Close();
		}
		context.Reader.ProcessedParts[partPath] = string.Empty;
		reader = StreamHelper.OpenEntry(archive, partPath, true);
		DrawingLoader drawingLoader = new DrawingLoader(context, c, nestedRelations, archive, folder, reader);
		try
		{
			drawingLoader.ReadDrawingRecords(false);
		}
		finally
		{
			// The nested part's reader is closed even when reading throws.
			if (reader != null)
			{
				reader.Close();
			}
		}
	}

	/// <summary>
	/// Reads a picture's blip fill: crop, blip effects and stretch. Stretching is assumed unless a
	/// specific child appears. When it does, SetStretched is not called, so the shape keeps
	/// whatever setting it already had.
	/// </summary>
	private void ReadBlipFill(NamedValueNode c, ShapeInfo e)
	{
		bool stretched = true;
		for (Node node = c.GetFirstChild(); node != null; node = node.GetNextSibling())
		{
			if (node.NodeType != NodeKind2.Element)
			{
				continue;
			}
			NamedValueNode element = (NamedValueNode)node;
			string name = element.Name;
			if (name == StringTable.Get(-301150297))
			{
				ReadSourceRectangle(element, e);
			}
			else if (name == StringTable.Get(-301116848))
			{
				ReadBlipEffects(element, e);
			}
			else if (name == StringTable.Get(-301321023))
			{
				stretched = false;
			}
		}
		if (stretched)
		{
			e.Shape.SetStretched(stretched);
		}
	}

	/// <summary>
	/// Each of four attributes sets one crop edge through ParseFraction; absent attributes leave
	/// their edge as it was, and an element without attributes changes nothing.
	/// </summary>
	private void ReadSourceRectangle(NamedValueNode c, ShapeInfo e)
	{
		if (!c.HasAttributes())
		{
			return;
		}
		MsoFormatPicture formatPicture = e.Shape.FormatPicture;
		foreach (TextAttribute attribute in c.Attributes())
		{
			string text = attribute.Value;
			string name = attribute.Name;
			if (name == StringTable.Get(-301432565))
			{
				formatPicture.LeftCrop = EnumStringConverter.ParseFraction(text);
			}
			else if (name == StringTable.Get(-301371544))
			{
				formatPicture.BottomCrop = EnumStringConverter.ParseFraction(text);
			}
			else if (name == StringTable.Get(-301432573))
			{
				formatPicture.RightCrop = EnumStringConverter.ParseFraction(text);
			}
			else if (name == StringTable.Get(-301371552))
			{
				formatPicture.TopCrop = EnumStringConverter.ParseFraction(text);
			}
		}
	}

	/// <summary>
	/// Maps each blip effect to picture formatting. Brightness and contrast are fractions scaled by
	/// 100, so 0.2 becomes 20. A bi-level effect without its threshold attribute sets nothing. Any
	/// effect not handled here is serialized and appended to UnknownEffects, created on first use,
	/// in document order.
	/// </summary>
	private void ReadBlipEffects(NamedValueNode c, ShapeInfo e)
	{
		for (Node node = c.GetFirstChild(); node != null; node = node.GetNextSibling())
		{
			if (node.NodeType != NodeKind2.Element)
			{
				continue;
			}
			NamedValueNode element = (NamedValueNode)node;
			string name = element.Name;
			if (name == StringTable.Get(-301150217))
			{
				e.Shape.FormatPicture.IsGray = true;
			}
			else if (name == StringTable.Get(-301150239))
			{
				string threshold = element.GetAttributeValue(StringTable.Get(-301150259));
				if (!string.IsNullOrEmpty(threshold))
				{
					e.Shape.FormatPicture.IsGray = true;
					e.Shape.FormatPicture.IsBiLevel = true;
					e.Shape.FormatPicture.SetBiLevelThreshold(EnumStringConverter.ParseInt(threshold));
				}
			}
			else if (name == StringTable.Get(-301150253))
			{
				ReadDuotone(element, e);
			}
			else if (name == StringTable.Get(-301150319))
			{
				string amount = element.GetAttributeValue(StringTable.Get(-301112284));
				if (!string.IsNullOrEmpty(amount))
				{
					e.Shape.FormatPicture.AlphaAmount = EnumStringConverter.ParseInt(amount);
				}
			}
			else if (name == StringTable.Get(-301150329))
			{
				ReadColorChange(element, e);
			}
			else if (name == StringTable.Get(-301160213))
			{
				string value = element.GetAttributeValue(StringTable.Get(-301112306));
				if (!string.IsNullOrEmpty(value))
				{
					e.Shape.FormatPicture.SetBrightness(EnumStringConverter.ParseFraction(value) * 100.0);
				}
				value = element.GetAttributeValue(StringTable.Get(-301112199));
				if (!string.IsNullOrEmpty(value))
				{
					e.Shape.FormatPicture.Contrast = EnumStringConverter.ParseFraction(value) * 100.0;
				}
			}
			else if (name == StringTable.Get(-301125070))
			{
				ReadBlipExtensions(element, e);
			}
			else
			{
				if (e.Shape.FormatPicture.UnknownEffects == null)
				{
					e.Shape.FormatPicture.UnknownEffects = new ArrayList();
				}
				string xml = DocumentHelpers.SerializeWithFlag(element, true);
				e.Shape.FormatPicture.UnknownEffects.Add(xml);
			}
		}
	}

	/// <summary>
	/// Reads picture extension items from every extension child with one name. One item gives
	/// ExtensionUri. One gives an embedded image, or, without an embed id, a linked image path. One
	/// builds a ColorEffectInfo from an embed id and a list of settings.
	/// </summary>
	private void ReadBlipExtensions(NamedValueNode c, ShapeInfo e)
	{
		for (Node extension = c.GetFirstChild(); extension != null; extension = extension.GetNextSibling())
		{
			if (extension.NodeType != NodeKind2.Element || extension.Name != StringTable.Get(-301125075))
			{
				continue;
			}
			for (Node item = extension.GetFirstChild(); item != null; item = item.GetNextSibling())
			{
				string name = item.Name;
				if (name == StringTable.Get(-301150408))
				{
					TextAttribute uri = item.Attributes().Find(StringTable.Get(-301377566), null);
					if (uri != null)
					{
						e.Shape.FormatPicture.ExtensionUri = uri.Value;
					}
				}
				else if (name == StringTable.Get(-301150418))
				{
					string embedId = null;
					TextAttribute attribute = item.Attributes().Find(StringTable.Get(-301242147), null);
					if (attribute != null)
					{
						embedId = attribute.Value;
					}
					if (!string.IsNullOrEmpty(embedId))
					{
						// With an embed id present the link id is never examined; missing
						// relations end processing of this item.
						if (relations == null)
						{
							continue;
						}
						FilePathInfo embedInfo = (FilePathInfo)relations[embedId];
						if (embedInfo != null)
						{
							e.Shape.FormatPicture.EmbeddedImageIndex = embedInfo.Acquire(true);
						}
						continue;
					}
					attribute = item.Attributes().Find(StringTable.Get(-301241856), null);
					string linkId = null;
					if (attribute != null)
					{
						linkId = attribute.Value;
					}
					if (string.IsNullOrEmpty(linkId) || relations == null)
					{
						continue;
					}
					FilePathInfo linkInfo = (FilePathInfo)relations[linkId];
					if (linkInfo != null)
					{
						e.Shape.FormatPicture.LinkedImagePath = linkInfo.resolvedPath;
					}
				}
				else if (name == StringTable.Get(-301150440))
				{
					for (Node effect = item.GetFirstChild(); effect != null; effect = effect.GetNextSibling())
					{
						if (effect.Name != StringTable.Get(-301150455))
						{
							continue;
						}
						// Each matching effect creates a new ColorEffectInfo and replaces any
						// earlier one on the picture.
						ColorEffectInfo colorEffect = e.Shape.FormatPicture.ColorEffect = new ColorEffectInfo();
						TextAttribute attribute = effect.Attributes().Find(StringTable.Get(-301242147), null);
						if (attribute != null)
						{
							string relationId = attribute.Value;
							FilePathInfo info = (FilePathInfo)relations[relationId];
							if (info != null)
							{
								colorEffect.Priority = info.Acquire(true);
							}
						}
						for (Node group = effect.GetFirstChild(); group != null; group = group.GetNextSibling())
						{
							if (group.Name != StringTable.Get(-301150342))
							{
								continue;
							}
							for (Node setting = group.GetFirstChild(); setting != null; setting = setting.GetNextSibling())
							{
								string settingName = setting.Name;
								// Resolution and threshold are stored both on the effect and on
								// the picture; offset and amount only on the effect.
								if (settingName == StringTable.Get(-301150358))
								{
									attribute = setting.Attributes().Find(StringTable.Get(-301106644), null);
									if (attribute == null)
									{
										continue;
									}
									int resolution = EnumStringConverter.ParseInt(attribute.Value);
									colorEffect.Resolution = resolution;
									e.Shape.FormatPicture.SetResolution(resolution);
								}
								else if (settingName == StringTable.Get(-301150381))
								{
									attribute = setting.Attributes().Find(StringTable.Get(-301106450), null);
									if (attribute == null)
									{
										continue;
									}
									int threshold = EnumStringConverter.ParseInt(attribute.Value);
									colorEffect.Threshold = threshold;
									e.Shape.FormatPicture.SetThreshold(threshold);
								}
								else if (settingName == StringTable.Get(-301150398))
								{
									attribute = setting.Attributes().Find(StringTable.Get(-301112306), null);
									if (attribute != null)
									{
										colorEffect.Offset = EnumStringConverter.ParseInt(attribute.Value);
									}
									attribute = setting.Attributes().Find(StringTable.Get(-301112199), null);
									if (attribute == null)
									{
										continue;
									}
									colorEffect.Amount = EnumStringConverter.ParseInt(attribute.Value);
								}
								else
								{
									// Any other setting appends the label of its enclosing group
									// to ExtraEffects, which is created on first use.
									if (colorEffect.ExtraEffects == null)
									{
										colorEffect.ExtraEffects = new System.Collections.Generic.List<string>();
									}
									colorEffect.ExtraEffects.Add(group.GetLabel());
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Reads up to two element children as duotone colors. The array always has two slots, so one
	/// child gives [color, null]; children after the second are ignored.
	/// </summary>
	private void ReadDuotone(NamedValueNode c, ShapeInfo e)
	{
		CellColor2[] array = new CellColor2[2];
		int num = 0;
		for (Node node = c.GetFirstChild(); node != null; node = node.GetNextSibling())
		{
			if (node.NodeType == NodeKind2.Element)
			{
				CellColor2 color = new CellColor2(true);
				BulletIdReader.ReadColor(CreateReader((NamedValueNode)node), color);
				array[num++] = color;
				if (num >= 2)
				{
					break;
				}
			}
		}
		e.Shape.FormatPicture.DuotoneColors = array;
	}

	/// <summary>
	/// The color change is kept only when both the from and the to color were found; a single color
	/// leaves the picture unchanged.
	/// </summary>
	private void ReadColorChange(NamedValueNode c, ShapeInfo e)
	{
		PairedRangeData colorChange = new PairedRangeData();
		for (Node node = c.GetFirstChild(); node != null; node = node.GetNextSibling())
		{
			if (node.NodeType != NodeKind2.Element)
			{
				continue;
			}
			NamedValueNode element = (NamedValueNode)node;
			string name = element.Name;
			if (name == StringTable.Get(-301151063))
			{
				XmlTokenReader fromReader = CreateReader(element);
				colorChange.PrimaryFormat = BulletIdReader.ReadColor(fromReader);
			}
			else if (name == StringTable.Get(-301151077))
			{
				XmlTokenReader toReader = CreateReader(element);
				colorChange.SecondaryFormat = BulletIdReader.ReadColor(toReader);
			}
		}
		if (colorChange.PrimaryFormat != null && colorChange.SecondaryFormat != null)
		{
			e.Shape.FormatPicture.ColorChange = colorChange;
		}
	}

	/// <summary>
	/// The element is re-serialized so ShapeXmlReader can read it into the line format of the shape
	/// properties.
	/// </summary>
	private void ReadLine(NamedValueNode c, ShapeInfo e)
	{
		LineFormat lineFormat = e.Shape.GetShapeProperties().GetLine();
		ShapeXmlReader.ReadLineFormat(CreateReader(c), lineFormat);
	}

	/// <summary>
	/// Every fill branch in ReadShapeProperties goes through this one query, so they all write the
	/// same FillFormat and a later fill element overrides an earlier one.
	/// </summary>
	private FillFormat GetFill(ShapeInfo c)
	{
		return c.Shape.GetFill(ShapeFormatQuery.Fill, false);
	}

	/// <summary>
	/// Reads a shape-properties element: transform, geometry, fill, line, 3D, effect XML and
	/// extensions. Several parts are kept only as serialized XML. The black-and-white mode
	/// attribute is copied as is, so it is null when absent.
	/// </summary>
	private void ReadShapeProperties(NamedValueNode c, ShapeInfo e)
	{
		bool fillFound = false;
		e.Shape.BlackWhiteMode = c.GetAttributeValue(StringTable.Get(-301106346));
		for (Node node = c.GetFirstChild(); node != null; node = node.GetNextSibling())
		{
			if (node.NodeType != NodeKind2.Element)
			{
				continue;
			}
			NamedValueNode element = (NamedValueNode)node;
			string name = element.Name;
			if (name == StringTable.Get(-301151081))
			{
				ReadTransform(element, e, e.IsGroupChild);
			}
			else if (name == StringTable.Get(-301151092))
			{
				e.Shape.GetShapeProperties().GetThreeD().Shape3DXml = DocumentHelpers.SerializeWithFlag(element, true);
			}
			else if (name == StringTable.Get(-301150983))
			{
				ReadCustomGeometry(element, e);
			}
			else if (name == StringTable.Get(-301141127))
			{
				ReadPresetGeometry(element, e);
			}
			else if (name == StringTable.Get(-301141953))
			{
				GetFill(e).FillType = FillType.None;
				fillFound = true;
			}
			else if (name == StringTable.Get(-301129522))
			{
				// A solid-fill node for which HasNoParent is true is skipped and does not count as
				// a fill.
				if (element.HasNoParent())
				{
					continue;
				}
				FillFormat solidFill = GetFill(e);
				CellColor2 color = BulletIdReader.ReadColor(CreateReader(element));
				solidFill.FillType = FillType.Solid;
				solidFill.SolidFill.ColorValue = color;
				fillFound = true;
			}
			else if (name == StringTable.Get(-301151013))
			{
				FillFormat gradientFormat = GetFill(e);
				gradientFormat.FillType = FillType.Gradient;
				GradientFill gradientFill = gradientFormat.GradientFill;
				ChartFormatReader gradientReader = new ChartFormatReader(context, relations);
				gradientReader.ReadGradientFill(CreateReader(element), gradientFill);
				fillFound = true;
			}
			else if (name == StringTable.Get(-301150998))
			{
				FillFormat patternFormat = GetFill(e);
				ChartFormatReader patternReader = new ChartFormatReader(context, relations);
				patternReader.ReadPatternFill(CreateReader(element), patternFormat);
				fillFound = true;
			}
			else if (name == StringTable.Get(-301151020))
			{
				FillFormat pictureFormat = GetFill(e);
				ChartFormatReader pictureReader = new ChartFormatReader(context, relations);
				pictureReader.ReadFillFormat(CreateReader(element), pictureFormat);
				fillFound = true;
			}
			else if (name == StringTable.Get(-301151195))
			{
				GetFill(e).FillType = FillType.Group;
				fillFound = true;
			}
			else if (name == StringTable.Get(-301151209))
			{
				e.Shape.GetShapeProperties().GetThreeD().Scene3DXml = DocumentHelpers.SerializeWithFlag(element, true);
			}
			else if (name == StringTable.Get(-301151035))
			{
				e.Shape.GetShapeProperties().EffectDagXml = DocumentHelpers.SerializeWithFlag(element, true);
			}
			else if (name == StringTable.Get(-301151179))
			{
				e.Shape.GetShapeProperties().GetEffectList().EffectListXml = DocumentHelpers.SerializeWithFlag(element, true);
			}
			else if (name == StringTable.Get(-301418279))
			{
				ReadLine(element, e);
			}
			else if (name == StringTable.Get(-301125070))
			{
				e.Shape.GetShapeProperties().ExtensionListXml = DocumentHelpers.SerializeWithFlag(element, true);
				ShapeXmlReader.ReadShapeEffects(CreateReader(element), e.Shape);
			}
		}
		// The change notice is sent once, after all children, with the final fill state.
		if (fillFound)
		{
			FillFormat fillFormat = GetFill(e);
			fillFormat.ChangeHandler.Notify(FormatChange.Fill, fillFormat);
		}
		hasFill = fillFound;
	}

	/// <summary>
	/// Adds one guide per element child, built from two attribute values of that child.
	/// </summary>
	private void ReadGuideList(NamedValueNode c, CustomGeometry e)
	{
		for (Node node = c.GetFirstChild(); node != null; node = node.GetNextSibling())
		{
			if (node is NamedValueNode)
			{
				NamedValueNode element = (NamedValueNode)node;
				string text = element.GetAttributeValue(StringTable.Get(-301357850));
				string text2 = element.GetAttributeValue(StringTable.Get(-301127376));
				e.GetGuides().AddGuide(new ShapeGuide(text, text2));
			}
		}
	}

	/// <summary>
	/// Only children with the path name are read; each becomes one ShapePath in the geometry.
	/// </summary>
	private void ReadPathList(NamedValueNode c, CustomGeometry e, ShapeInfo g)
	{
		_ = e.Paths;
		for (Node node = c.GetFirstChild(); node != null; node = node.GetNextSibling())
		{
			if (node is NamedValueNode)
			{
				NamedValueNode element = (NamedValueNode)node;
				if (element.Name == StringTable.Get(-301288942))
				{
					ReadPath(element, e, g);
				}
			}
		}
	}

	/// <summary>
	/// Builds one ShapePath from a path element. Width and height default to the shape's size
	/// truncated to long and are overridden by attributes. Segments keep the current point: a line
	/// starts at it, and a cubic curve starts at it followed by its three control points. Example:
	/// move to (0,0) then line to (100,0) gives MoveTo[(0,0)], LineTo[(0,0),(100,0)], End.
	/// </summary>
	private void ReadPath(NamedValueNode c, CustomGeometry e, ShapeInfo g)
	{
		ShapeSegmentPath shapeSegmentPath;
		ShapePath shapePath = new ShapePath();
		shapePath.PathHeight = (long)g.Height;
		shapePath.PathWidth = (long)g.Width;
		foreach (TextAttribute attribute in c.Attributes())
		{
			string name = attribute.Name;
			if (name == StringTable.Get(-301106376))
			{
				// Stroke is true only when the attribute equals one specific value; ExtrusionOk
				// below is true unless its attribute equals another specific value.
				shapePath.Stroke = attribute.Value == StringTable.Get(-301362082);
			}
			else if (name == StringTable.Get(-301252996))
			{
				shapePath.FillMode = AlignmentCode.Parse(attribute.Value);
			}
			else if (name == StringTable.Get(-301286145))
			{
				shapePath.ExtrusionOk = attribute.Value != StringTable.Get(-301355666);
			}
			else if (name == StringTable.Get(-301377944))
			{
				shapePath.PathHeight = long.Parse(attribute.Value, CultureInfo.InvariantCulture);
			}
			else if (name == StringTable.Get(-301377936))
			{
				shapePath.PathWidth = long.Parse(attribute.Value, CultureInfo.InvariantCulture);
			}
		}
		ShapePathCollection paths = e.Paths;
		// The current point starts as a default point, so a line or curve before any move starts
		// from it.
		ShapePathPoint shapePathPoint = new ShapePathPoint();
		for (Node node = c.GetFirstChild(); node != null; node = node.GetNextSibling())
		{
			if (!(node is NamedValueNode))
			{
				continue;
			}
			NamedValueNode element = (NamedValueNode)node;
			if (element.Name == StringTable.Get(-301151231))
			{
				// Move, cubic and line elements with the wrong number of children are skipped
				// without adding a segment.
				if (element.GetChildren().GetCount() == 1)
				{
					shapeSegmentPath = new ShapeSegmentPath(ShapePathType.MoveTo);
					shapePathPoint = ReadPathPoint((NamedValueNode)element.GetChildren()[0], StringTable.Get(-301208323), StringTable.Get(-301255337));
					shapeSegmentPath.Points.AddPoint(shapePathPoint);
					shapePath.AddSegment(shapeSegmentPath);
				}
			}
			else if (element.Name == StringTable.Get(-301151108))
			{
				if (element.GetChildren().GetCount() == 3)
				{
					shapeSegmentPath = new ShapeSegmentPath(ShapePathType.CubicBezierCurveTo);
					shapeSegmentPath.Points.AddPoint(shapePathPoint);
					shapeSegmentPath.Points.AddPoint(ReadPathPoint((NamedValueNode)element.GetChildren()[0], StringTable.Get(-301208323), StringTable.Get(-301255337)));
					shapeSegmentPath.Points.AddPoint(ReadPathPoint((NamedValueNode)element.GetChildren()[1], StringTable.Get(-301208323), StringTable.Get(-301255337)));
					shapePathPoint = ReadPathPoint((NamedValueNode)element.GetChildren()[2], StringTable.Get(-301208323), StringTable.Get(-301255337));
					shapeSegmentPath.Points.AddPoint(shapePathPoint);
					shapePath.AddSegment(shapeSegmentPath);
				}
			}
			else if (element.Name == StringTable.Get(-301151133))
			{
				shapeSegmentPath = new ShapeSegmentPath(ShapePathType.ArcTo);
				// An arc starts from the shape's offset, then takes a point from two attributes
				// and an angle pair from two others; the current point is not moved.
				shapeSegmentPath.Points.AddPoint(new ShapePathPoint((long)g.OffsetX, (long)g.OffsetY));
				shapeSegmentPath.Points.AddPoint(ReadPathPoint(element, StringTable.Get(-301106263), StringTable.Get(-301106272)));
				ShapePathPoint anglePoint = ReadPathPoint(element, StringTable.Get(-301106273), StringTable.Get(-301106293));
				anglePoint.ValueType = ShapePathPointValueType.Angle;
				shapeSegmentPath.Points.AddPoint(anglePoint);
				shapePath.AddSegment(shapeSegmentPath);
			}
			else if (element.Name == StringTable.Get(-301151137))
			{
				if (element.GetChildren().GetCount() == 1)
				{
					shapeSegmentPath = new ShapeSegmentPath(ShapePathType.LineTo);
					shapeSegmentPath.Points.AddPoint(shapePathPoint);
					shapePathPoint = ReadPathPoint((NamedValueNode)element.GetChildren()[0], StringTable.Get(-301208323), StringTable.Get(-301255337));
					shapeSegmentPath.Points.AddPoint(shapePathPoint);
					shapePath.AddSegment(shapeSegmentPath);
				}
			}
			else if (element.Name == StringTable.Get(-301378159))
			{
				shapeSegmentPath = new ShapeSegmentPath(ShapePathType.Close);
				shapePath.AddSegment(shapeSegmentPath);
			}
		}
		// Every path ends with an End segment, even an empty one.
		shapeSegmentPath = new ShapeSegmentPath(ShapePathType.End);
		shapePath.AddSegment(shapeSegmentPath);
		paths.AddPath(shapePath);
	}

	/// <summary>
	/// Installs a new CustomGeometry on the shape before reading, replacing any earlier geometry,
	/// then reads guides, adjust values and paths. One child kind is kept only as its raw label.
	/// </summary>
	private void ReadCustomGeometry(NamedValueNode c, ShapeInfo e)
	{
		CustomGeometry customGeometry = new CustomGeometry(e.Shape);
		e.Shape.SetGeometry(customGeometry);
		for (Node node = c.GetFirstChild(); node != null; node = node.GetNextSibling())
		{
			if (!(node is NamedValueNode))
			{
				continue;
			}
			if (node.Name == StringTable.Get(-301151148))
			{
				ReadGuideList((NamedValueNode)node, customGeometry);
			}
			else if (node.Name == StringTable.Get(-301141142))
			{
				ReadAdjustValues((NamedValueNode)node, customGeometry);
			}
			else if (node.Name == StringTable.Get(-301286114))
			{
				customGeometry.SetRawXml(node.GetLabel());
			}
			else if (node.Name == StringTable.Get(-301151168))
			{
				ReadPathList((NamedValueNode)node, customGeometry, e);
			}
		}
	}

	/// <summary>
	/// Reads two named attributes as strings and leaves their parsing to ShapePathPoint.
	/// </summary>
	private ShapePathPoint ReadPathPoint(NamedValueNode c, string e, string g)
	{
		string x = DocumentHelpers.GetAttributeValue(c, e);
		string y = DocumentHelpers.GetAttributeValue(c, g);
		return new ShapePathPoint(x, y);
	}

	/// <summary>
	/// A preset attribute sets the shape type in the record flags, cast through short, and a
	/// PrimitiveGeometry is built from the value read back. Adjust values are read even without a
	/// preset attribute and go to whatever geometry the shape has.
	/// </summary>
	private void ReadPresetGeometry(NamedValueNode c, ShapeInfo e)
	{
		string text = DocumentHelpers.GetAttributeValue(c, StringTable.Get(-301127190));
		if (text != null)
		{
			PrimitiveGeometry geometry = new PrimitiveGeometry();
			e.Shape.GetShapeRecord().GetFlags().SetShapeType((int)(short)EnumStringConverter.ParseAutoShapeType(text));
			geometry.ShapeType((AutoShapeType)e.Shape.GetShapeRecord().GetFlags().GetShapeType());
			e.Shape.SetGeometry(geometry);
		}
		NamedValueNode adjustList = DocumentHelpers.FindElement(c, StringTable.Get(-301141142));
		if (adjustList != null)
		{
			ReadAdjustValues(adjustList, e.Shape.Geometry);
		}
	}

	/// <summary>
	/// A null list is allowed; only children with the adjust-value name add guides.
	/// </summary>
	private void ReadAdjustValues(NamedValueNode c, Geometry e)
	{
		if (c == null)
		{
			return;
		}
		for (Node node = c.GetFirstChild(); node != null; node = node.GetNextSibling())
		{
			if (node is NamedValueNode)
			{
				NamedValueNode element = (NamedValueNode)node;
				if (element.Name == StringTable.Get(-301453801))
				{
					string text = element.GetAttributeValue(StringTable.Get(-301357850));
					string text2 = element.GetAttributeValue(StringTable.Get(-301127376));
					ShapeGuide item = new ShapeGuide(text, text2);
					e.ShapeAdjustValues.AddGuide(item);
				}
			}
		}
	}

	/// <summary>
	/// Turns a node subtree back into text and opens a fresh token reader on it, positioned on its
	/// first node, so stream-based readers can process parts of an already built tree. Each call
	/// serializes the subtree again.
	/// </summary>
	[BoolFlag(true)]
	private XmlTokenReader CreateReader(NamedValueNode c)
	{
		XmlTokenReader result = StreamHelper.OpenFile(DocumentHelpers.SerializeWithFlag(c, true), false);
		result.SetTextMode(ReaderFlag.None);
		result.Read();
		return result;
	}

	/// <summary>
	/// Adds each relation value whose id occurs in the text, once. The test is a plain substring
	/// search, so an id also matches when it occurs inside a longer id or any other text.
	/// </summary>
	private void CollectReferencedItems(string c)
	{
		if (relations != null)
		{
			IDictionaryEnumerator enumerator = relations.GetEnumerator();
			while (enumerator.MoveNext())
			{
				string text = (string)enumerator.Key;
				if (c.IndexOf(text) != -1 && !referencedItems.Contains(enumerator.Value))
				{
					referencedItems.Add(enumerator.Value);
				}
			}
		}
	}

	/// <summary>
	/// False for a null id or when there are no relations, so callers need no separate checks.
	/// </summary>
	private bool HasRelation(string c)
	{
		return c != null && relations != null && relations.ContainsKey(c);
	}

	/// <summary>
	/// Returns the live list, so shapes read later keep adding to what the caller holds.
	/// </summary>
	internal ArrayList GetReferencedRelations()
	{
		return referencedItems;
	}

	/// <summary>
	/// Reads one shape element. The shape is created through ReadShapeInternal and then completed
	/// by type. A table found in the graphic data replaces the shape with a list object.
	/// Placeholder footers and template styles come next, and, when enabled on large sheets, a
	/// duplicate of an earlier shape is dropped. The returned info has a null Shape when nothing
	/// was created or the shape was dropped.
	/// </summary>
	private ShapeInfo ReadShape(NamedValueNode c, int e, bool g)
	{
		// These fields belong to the shape being read; ReadElement and CreateShape fill them for
		// this shape only.
		placeholderShape = null;
		placeholderType = null;
		placeholderFont = null;
		tableXml = null;
		isProcessed = false;
		ShapeInfo info = ReadShapeInternal(c, e, g, true);
		Shape shape = info.Shape;
		if (shape == null)
		{
			return info;
		}
		// A table shape skips the type-specific reading and the steps below.
		if (tableXml != null)
		{
			ConvertToTable(info);
			return info;
		}
		switch (info.GetDrawingType())
		{
		case MsoDrawingType.Picture:
			ReadPicture(info.ShapeNode, info);
			break;
		case MsoDrawingType.Chart:
			deferredShapes.Add(info);
			break;
		case MsoDrawingType.TextBox:
			ReadShapeBody(info.ShapeNode, info);
			// The full XML is kept as the label only when it contains one marker substring.
			if (info.OuterXml.IndexOf(StringTable.Get(-301150798)) != -1)
			{
				shape.DrawingInfo.Label = info.OuterXml;
			}
			break;
		case MsoDrawingType.Line:
			ReadShapeBody(info.ShapeNode, info);
			break;
		case MsoDrawingType.Group:
			// Children are read before StyleFormat is set, so the group's own style object is set
			// after its children.
			ReadGroupChildren(info.ShapeNode, info);
			shape.StyleFormat = new ShapeFormat2(shape);
			break;
		case MsoDrawingType.Slicer:
			CollectReferencedItems(info.OuterXml);
			shape.DrawingInfo.Label = info.OuterXml;
			break;
		case MsoDrawingType.Timeline:
			CollectReferencedItems(info.OuterXml);
			shape.DrawingInfo.Label = info.OuterXml;
			break;
		case MsoDrawingType.WebExtension:
		{
			WebExtensionShape webExtensionShape = (WebExtensionShape)shape;
			// The preview comes from the fallback picture, which is read and then removed again
			// from the collection, so only its image index stays. Without an index, a snapshot
			// source gets a Picture that is not added to Shapes, used only for its image index.
			if (workbook.PartRegistry != null)
			{
				ShapeInfo fallback = ReadFallbackPicture(c, e, g);
				if (fallback.Shape != null && fallback.Shape.MsoDrawingType == MsoDrawingType.Picture)
				{
					Picture fallbackPicture = (Picture)fallback.Shape;
					webExtensionShape.SetPreviewImageIndex(fallbackPicture.GetImageIndex());
				}
			}
			if (webExtensionShape.GetPreviewImageIndex() == 0 && webExtensionShape.WebExtension != null && webExtensionShape.WebExtension.SnapshotSource != null)
			{
				Picture picture = new Picture(Shapes);
				picture.SetLinkedSource(webExtensionShape.WebExtension.SnapshotSource);
				webExtensionShape.SetPreviewImageIndex(picture.GetImageIndex());
			}
			break;
		}
		case MsoDrawingType.CustomXml:
			// The payload is loaded later by ApplyCustomXmlBinding; the preview image index is
			// taken here.
			deferredShapes.Add(info);
			if (workbook.PartRegistry != null)
			{
				ShapeInfo fallback2 = ReadFallbackPicture(c, e, g);
				if (fallback2.Shape != null && fallback2.Shape.MsoDrawingType == MsoDrawingType.Picture)
				{
					CustomXmlShape customXmlShape = (CustomXmlShape)shape;
					Picture picture2 = (Picture)fallback2.Shape;
					customXmlShape.SetPreviewImageIndex(picture2.GetImageIndex());
				}
			}
			break;
		case MsoDrawingType.Model3D:
			ReadModel3D(info.ShapeNode, info);
			if (workbook.PartRegistry != null)
			{
				// Shapes added while reading the fallback are trimmed back to this count, so only
				// the picture's image index and object stay on the model.
				int count = Shapes.Count;
				NamedValueNode fallbackNode = null;
				NamedValueNode alternate = DocumentHelpers.FindElement(c, StringTable.Get(-301139616));
				if (alternate != null)
				{
					fallbackNode = DocumentHelpers.FindElement(alternate, StringTable.Get(-301139644));
				}
				if (fallbackNode != null)
				{
					ShapeInfo fallback3 = ReadFallbackPicture(fallbackNode, e, g);
					if (fallback3.Shape != null && fallback3.Shape.MsoDrawingType == MsoDrawingType.Picture)
					{
						Picture picture4 = (Picture)fallback3.Shape;
						((Model3DShape)shape).SetImageIndex(picture4.GetImageIndex());
						((Model3DShape)shape).FallbackPicture = picture4;
					}
				}
				if (Shapes.Count > count)
				{
					Shapes.RemoveFrom(count);
				}
			}
			break;
		default:
			// An unhandled type with a shape node is read like an ordinary shape; without one, its
			// raw XML is kept as the label and its relation ids are collected.
			if (info.ShapeNode != null)
			{
				ReadShapeBody(info.ShapeNode, info);
			}
			else
			{
				CollectReferencedItems(info.OuterXml);
				shape.DrawingInfo.Label = info.OuterXml;
			}
			break;
		}
		// Three placeholder types each set one page footer section: 0 and 2 get fixed text, 1 gets
		// the shape's text as read.
		if (placeholderType != null)
		{
			string type = placeholderType;
			if (type == StringTable.Get(-301240584))
			{
				context.Worksheet.PageSetup.SetFooter(0, StringTable.Get(-301304186));
			}
			else if (type == StringTable.Get(-301150155))
			{
				context.Worksheet.PageSetup.SetFooter(1, shape.Text);
			}
			else if (type == StringTable.Get(-301150173))
			{
				context.Worksheet.PageSetup.SetFooter(2, StringTable.Get(-301304167));
			}
		}
		if (templateLoader != null && info.ShapeNode != null)
		{
			string text = info.ShapeNode.GetAttributeValue(StringTable.Get(-301137836));
			if (text != null)
			{
				templateLoader.ApplyShapeStyle(text, info.Shape);
			}
		}
		// Duplicate removal applies only when the setting is on, the sheet has more than 1024
		// shapes and the new shape is the last one. It is compared with every earlier shape from
		// the end backward. Example: with 1025 shapes, a new shape equal to the one at index 3 is
		// removed and info.Shape becomes null.
		if (context.Reader.Settings != null && context.Reader.Settings.RemoveDuplicateShapes && context.Worksheet.ShapeList.Count > 1024)
		{
			Worksheet worksheet = context.Worksheet;
			int num = worksheet.ShapeList.Count - 1;
			if (num >= 0 && shape == worksheet.ShapeList[worksheet.ShapeList.Count - 1])
			{
				bool flag = false;
				for (int num2 = num - 1; num2 >= 0; num2--)
				{
					if (shape.IsDuplicateOf(worksheet.ShapeList[num2]))
					{
						flag = true;
						break;
					}
				}
				if (flag)
				{
					worksheet.ShapeList.RemoveAt(num);
					info.Shape = null;
				}
			}
		}
		return info;
	}

	/// <summary>
	/// Reads the other branch of alternate content: passing false makes ReadElement descend into
	/// the branch that ReadShape's own read skips. Every shape added meanwhile is removed again,
	/// but the returned info keeps its Shape object and image index.
	/// </summary>
	private ShapeInfo ReadFallbackPicture(NamedValueNode c, int e, bool g)
	{
		int count = Shapes.Count;
		ShapeInfo info = ReadShapeInternal(c, e, g, false);
		if (info.Shape != null && info.Shape.MsoDrawingType == MsoDrawingType.Picture)
		{
			ReadPicture(info.ShapeNode, info);
		}
		if (Shapes.Count > count)
		{
			Shapes.RemoveFrom(count);
		}
		return info;
	}

	/// <summary>
	/// Reads a group's children. Group shape properties apply to the group itself; six element
	/// names are read recursively as group children, numbered from 0. The created shapes are then
	/// added to the group in document order.
	/// </summary>
	private void ReadGroupChildren(NamedValueNode c, ShapeInfo e)
	{
		ArrayList arrayList = new ArrayList();
		int num = 0;
		for (Node node = c.GetFirstChild(); node != null; node = node.GetNextSibling())
		{
			if (!(node is NamedValueNode))
			{
				continue;
			}
			NamedValueNode element = (NamedValueNode)node;
			string name = element.Name;
			if (name == null)
			{
				continue;
			}
			if (name == StringTable.Get(-301150705))
			{
				ReadShapeProperties(element, e);
			}
			else if (name == StringTable.Get(-301150813) || name == StringTable.Get(-301150817) || name == StringTable.Get(-301150837) || name == StringTable.Get(-301150728) || name == StringTable.Get(-301159545) || name == StringTable.Get(-301139616))
			{
				// The nested ReadShape resets the scratch fields, so after this call they describe
				// the last child read.
				ShapeInfo info = ReadShape(element, num++, true);
				if (info.Shape != null)
				{
					arrayList.Add(info.Shape);
				}
			}
		}
		int count = arrayList.Count;
		if (count <= 0)
		{
			return;
		}
		Shape[] array = new Shape[count];
		int num2 = 0;
		foreach (object item in arrayList)
		{
			array[num2++] = (Shape)item;
		}
		GroupShape shapeGroup = (GroupShape)e.Shape;
		AddShapesToGroup(shapeGroup, array);
	}

	/// <summary>
	/// Reads an ordinary shape's properties, text body and body properties. Style references are
	/// read in a first pass so StyleFormat exists before shape properties, whatever the element
	/// order. The connector flag is true only for one element name. Without a style element the
	/// StyleFormat is cleared to null.
	/// </summary>
	private void ReadShapeBody(NamedValueNode c, ShapeInfo e)
	{
		string elementName = c.Name;
		e.Shape.DrawingInfo.IsConnector = elementName == StringTable.Get(-301150813);
		bool hasStyle = false;
		for (Node node = c.GetFirstChild(); node != null; node = node.GetNextSibling())
		{
			if (node.NodeType != NodeKind2.Element)
			{
				continue;
			}
			NamedValueNode element = (NamedValueNode)node;
			if (element.Name == StringTable.Get(-301208447))
			{
				ReadStyleReferences(element, e);
				hasStyle = true;
			}
		}
		for (Node node2 = c.GetFirstChild(); node2 != null; node2 = node2.GetNextSibling())
		{
			if (node2.NodeType != NodeKind2.Element)
			{
				continue;
			}
			NamedValueNode element2 = (NamedValueNode)node2;
			string name = element2.Name;
			if (name == StringTable.Get(-301139687))
			{
				ReadShapeProperties(element2, e);
			}
			else if (name == StringTable.Get(-301150730))
			{
				// The text body is re-serialized and read with the placeholder font as default, so
				// runs without their own font start from the template's.
				XmlTokenReader bodyReader = new XmlTokenReader(DocumentHelpers.SerializeWithFlag(element2, true), false);
				bodyReader.MoveToContent();
				new TextBodyReader(Shapes.GetOwner(), bodyReader, e.Shape, e.Shape.TextBody, relations) { defaultFont = placeholderFont }.ReadTextBody();
				foreach (FontSetting item in e.Shape.TextBody)
				{
					// A run at size 11 with no explicit size becomes 18, and bit 1 is set in its
					// modified flags. Runs with any other size, or an explicit size, keep theirs.
					if (item.FontInternal != null && item.FontInternal.Size == 11 && !item.FontInternal.IsModified(StyleModifyFlag.FontSize))
					{
						item.TextOptions.Size = 18;
						item.TextOptions.ModifiedFlags |= 1;
					}
				}
				if (placeholderShape == null)
				{
					continue;
				}
				// Flag settings are copied from the placeholder only when it has bit 8 set and the
				// shape does not.
				if (placeholderShape.GetFormatFlags().IsSet(8) && !e.Shape.GetFormatFlags().IsSet(8))
				{
					e.Shape.GetFormatFlags().SetSettings(placeholderShape.GetFormatFlags().GetSettings());
				}
				// With exactly two entries sharing one font object, the first is marked as
				// placeholder text and takes the placeholder font's modified flags.
				if (placeholderFont == null || e.Shape.TextBody.Count != 2 || (object)e.Shape.TextBody[0].FontInternal != (object)e.Shape.TextBody[1].FontInternal)
				{
					continue;
				}
				((TextParagraph)e.Shape.TextBody[0]).IsPlaceholderText = true;
				((TextParagraph)e.Shape.TextBody[0]).TextOptions.ModifiedFlags |= placeholderFont.ModifiedFlags;
			}
			else if (name == StringTable.Get(-301150751))
			{
				ApplyTextProperties(element2, e);
			}
		}
		if (!hasStyle)
		{
			e.Shape.StyleFormat = null;
		}
	}

	/// <summary>
	/// Completes a picture. Formula holds the blip embed id and yields a one-based image index
	/// through Acquire. Shape properties and the blip fill come from the child elements.
	/// </summary>
	private void ReadPicture(NamedValueNode c, ShapeInfo e)
	{
		Shape shape = e.Shape;
		if (!string.IsNullOrEmpty(e.Formula) && relations != null && relations.Count > 0)
		{
			FilePathInfo info = (FilePathInfo)relations[e.Formula];
			if (info != null)
			{
				((Picture)shape).SetImageIndex(info.Acquire(true) + 1);
			}
		}
		// A linked image is recorded in addition to any embedded index, with the path decoded from
		// URI form. An id missing from the relations is skipped.
		if (!string.IsNullOrEmpty(e.LinkId) && relations != null)
		{
			FilePathInfo linkInfo = (FilePathInfo)relations[e.LinkId];
			if (linkInfo != null)
			{
				((Picture)shape).SetLinkedSource(FormulaParser5.DecodeFromUri(linkInfo.resolvedPath));
			}
		}
		for (Node node = c.GetFirstChild(); node != null; node = node.GetNextSibling())
		{
			if (node.NodeType != NodeKind2.Element)
			{
				continue;
			}
			NamedValueNode element = (NamedValueNode)node;
			string name = element.Name;
			if (name == StringTable.Get(-301139687))
			{
				ReadShapeProperties(element, e);
			}
			else if (name == StringTable.Get(-301151020))
			{
				ReadBlipFill(element, e);
			}
		}
	}

	/// <summary>
	/// Completes a 3D model shape: model data and link from relations, scene XML from the
	/// non-visual extensions, and placement, camera, viewports, lights and raster image from the
	/// graphic data. Placement is read from the model's own properties and applied with
	/// ApplyPlacement(true).
	/// </summary>
	private void ReadModel3D(NamedValueNode c, ShapeInfo e)
	{
		Model3DShape model = (Model3DShape)e.Shape;
		if (e.Formula != null && relations != null)
		{
			FilePathInfo info = (FilePathInfo)relations[e.Formula];
			if (info != null)
			{
				model.SetModelIndex(info.Acquire(true) + 1);
			}
		}
		// A linked model path is decoded from URI form before it is stored. An id missing from the
		// relations is skipped.
		if (!string.IsNullOrEmpty(e.LinkId) && relations != null)
		{
			FilePathInfo linkInfo = (FilePathInfo)relations[e.LinkId];
			if (linkInfo != null)
			{
				model.SetModelLink(FormulaParser5.DecodeFromUri(linkInfo.resolvedPath));
			}
		}
		if (e.NonVisualPropsNode != null)
		{
			NamedValueNode extensions = DocumentHelpers.FindElement(e.NonVisualPropsNode, StringTable.Get(-301125070));
			if (extensions != null)
			{
				model.SceneXml = DocumentHelpers.SerializeWithFlag(extensions, true);
			}
		}
		for (Node child = c.GetFirstChild(); child != null; child = child.GetNextSibling())
		{
			if (child.NodeType != NodeKind2.Element)
			{
				continue;
			}
			string childName = ((NamedValueNode)child).Name;
			// Only children with the graphic-frame name pass this test.
			if (childName == StringTable.Get(-301150756) || childName == StringTable.Get(-301151081) || childName != StringTable.Get(-301311281))
			{
				continue;
			}
			NamedValueNode graphic = DocumentHelpers.FindElement(child, StringTable.Get(-301150779));
			if (graphic == null)
			{
				continue;
			}
			NamedValueNode modelNode = DocumentHelpers.FindElement(graphic, StringTable.Get(-301150933));
			if (modelNode == null)
			{
				continue;
			}
			for (Node part = modelNode.GetFirstChild(); part != null; part = part.GetNextSibling())
			{
				if (part.NodeType != NodeKind2.Element)
				{
					continue;
				}
				NamedValueNode element = (NamedValueNode)part;
				string name = element.Name;
				if (name == StringTable.Get(-301139687))
				{
					ReadShapeProperties(element, e);
					NamedValueNode transform = DocumentHelpers.FindElement(element, StringTable.Get(-301151081));
					if (transform == null)
					{
						continue;
					}
					ReadTransform(transform, e, e.IsGroupChild);
					// Flips and rotation are read from the transform attributes here, in addition
					// to the offsets read by ReadTransform.
					foreach (TextAttribute attribute in transform.Attributes())
					{
						string attributeName = attribute.Name;
						if (attributeName == StringTable.Get(-301106585))
						{
							model.GetShapeRecord().GetFlags().SetFlipHorizontal(EnumStringConverter.IsTrueFlag(attribute.Value));
						}
						else if (attributeName == StringTable.Get(-301106581))
						{
							model.GetShapeRecord().GetFlags().SetFlipVertical(EnumStringConverter.IsTrueFlag(attribute.Value));
						}
						else if (attributeName == StringTable.Get(-301128985))
						{
							double rotation = UnitConverter3.FromScaledInt((int)EnumStringConverter.ParseDouble(attribute.Value));
							e.Shape.SetRotation(rotation);
						}
					}
					for (Node item = transform.GetFirstChild(); item != null; item = item.GetNextSibling())
					{
						if (item.NodeType != NodeKind2.Element)
						{
							continue;
						}
						string itemName = item.Name;
						if (itemName == StringTable.Get(-301417442))
						{
							ReadOffsetOrExtent((NamedValueNode)item, true, e);
						}
						else if (itemName == StringTable.Get(-301125075))
						{
							ReadOffsetOrExtent((NamedValueNode)item, false, e);
						}
						else if (itemName == StringTable.Get(-301153614))
						{
							ReadChildTransform((NamedValueNode)item, true, e);
						}
						else if (itemName == StringTable.Get(-301153618))
						{
							ReadChildTransform((NamedValueNode)item, false, e);
						}
					}
					e.ApplyPlacement(true);
				}
				else if (name == StringTable.Get(-301150939))
				{
					model.CameraXml = DocumentHelpers.SerializeWithFlag(element, true);
				}
				else if (name == StringTable.Get(-301150973))
				{
					model.TransformXml = DocumentHelpers.SerializeWithFlag(element, true);
				}
				else if (name == StringTable.Get(-301150960))
				{
					model.RasterXml = DocumentHelpers.SerializeWithFlag(element, true);
					NamedValueNode blip = DocumentHelpers.FindElement(element, StringTable.Get(-301116848));
					if (blip == null)
					{
						continue;
					}
					string relationId = blip.GetAttributeValue(StringTable.Get(-301112117));
					FilePathInfo blipInfo = (FilePathInfo)relations[relationId];
					if (blipInfo == null)
					{
						continue;
					}
					// The raster image index is one-based, like the model and picture indexes.
					model.SetImageIndex(blipInfo.Acquire(true) + 1);
				}
				else if (name == StringTable.Get(-301150849))
				{
					model.ObjectViewportXml = DocumentHelpers.SerializeWithFlag(element, true);
				}
				else if (name == StringTable.Get(-301150867))
				{
					model.WindowViewportXml = DocumentHelpers.SerializeWithFlag(element, true);
				}
				else if (name == StringTable.Get(-301150893))
				{
					model.AmbientLightXml = DocumentHelpers.SerializeWithFlag(element, true);
				}
				else if (name == StringTable.Get(-301150912))
				{
					// Up to three lights fill Light1Xml to Light3Xml in document order; a fourth
					// is dropped.
					if (model.Light1Xml == null)
					{
						model.Light1Xml = DocumentHelpers.SerializeWithFlag(element, true);
					}
					else if (model.Light2Xml == null)
					{
						model.Light2Xml = DocumentHelpers.SerializeWithFlag(element, true);
					}
					else if (model.Light3Xml == null)
					{
						model.Light3Xml = DocumentHelpers.SerializeWithFlag(element, true);
					}
				}
			}
		}
	}

	/// <summary>
	/// Collects a ShapeInfo from element c and creates its shape. e is the drawing index, g the
	/// group-child flag, and i selects which alternate-content branch ReadElement descends into. No
	/// shape is created when the load filter excludes charts (for charts) or drawings (for all
	/// else), or when IsVisible was set.
	/// </summary>
	private ShapeInfo ReadShapeInternal(NamedValueNode c, int e, bool g, bool i)
	{
		ShapeInfo info = new ShapeInfo();
		info.ElementName = StringTable.Get(-301075263);
		// The serialization flag depends on whether the path lookup finds any child.
		if (DocumentHelpers.ResolveChild(c, StringTable.Get(-301159016), StringTable.Get(-301109508)).GetCount() > 0)
		{
			info.OuterXml = DocumentHelpers.SerializeWithFlag(c, false);
		}
		else
		{
			info.OuterXml = DocumentHelpers.SerializeWithFlag(c, true);
		}
		info.IsGroupChild = g;
		// An element that is itself alternate content is marked as a fallback shape; ReadElement
		// clears this for a content part.
		if (c.Name == StringTable.Get(-301139616))
		{
			info.IsFallback = true;
		}
		if (c != null)
		{
			if (g)
			{
				info.ElementName = StringTable.Get(-301075263);
			}
			ReadElement(c, info, i);
		}
		if (info.GetDrawingType() == MsoDrawingType.Chart)
		{
			if ((context.Reader.LoadFilter & LoadDataFilterOptions.Chart) == 0)
			{
				return info;
			}
		}
		else if ((context.Reader.LoadFilter & LoadDataFilterOptions.Drawing) == 0)
		{
			return info;
		}
		if (!info.IsVisible)
		{
			CreateShape(info, e);
		}
		return info;
	}

	/// <summary>
	/// Recursive classifier that records what each element means in the ShapeInfo: anchor, markers,
	/// extent, offset, shape node, type, non-visual nodes, transform, graphic data, geometry kind
	/// and client data. Elements that set readChildren are descended into; others are handled and
	/// end there. The argument g chooses which alternate-content branch is followed.
	/// </summary>
	private void ReadElement(NamedValueNode c, ShapeInfo e, bool g)
	{
		string name = c.Name;
		bool readChildren = false;
		if (name == StringTable.Get(-301098859) || name == StringTable.Get(-301075402) || name == StringTable.Get(-301153638) || name == StringTable.Get(-301075430) || name == StringTable.Get(-301075263) || name == StringTable.Get(-301098759))
		{
			e.ImageName = DocumentHelpers.GetAttributeValue(c, StringTable.Get(-301111048));
			e.ElementName = c.Name;
			readChildren = true;
		}
		else if (name == StringTable.Get(-301150837) || name == StringTable.Get(-301159545) || name == StringTable.Get(-301150813))
		{
			e.ShapeNode = c;
			readChildren = true;
		}
		else if (name == StringTable.Get(-301243116))
		{
			ReadAnchorMarker(c, e, true);
			return;
		}
		else if (name == StringTable.Get(-301243135))
		{
			ReadAnchorMarker(c, e, false);
			return;
		}
		else if (name == StringTable.Get(-301125075))
		{
			ReadPixelExtent(c, e);
			return;
		}
		else if (name == StringTable.Get(-301129266))
		{
			// An offset is read only while OffsetX is still 0, so a non-zero offset already set,
			// for example by a transform, is kept.
			if (e.OffsetX == 0.0)
			{
				ReadPixelOffset(c, e);
			}
			return;
		}
		else if (name == StringTable.Get(-301150728))
		{
			e.ShapeNode = c;
			e.SetDrawingType(MsoDrawingType.Picture);
			readChildren = true;
		}
		else if (name == StringTable.Get(-301150817))
		{
			e.ShapeNode = c;
			e.SetDrawingType(MsoDrawingType.Group);
			readChildren = true;
		}
		else if (name == StringTable.Get(-301153563) || name == StringTable.Get(-301153541) || name == StringTable.Get(-301150689) || name == StringTable.Get(-301153547) || name == StringTable.Get(-301150756) || name == StringTable.Get(-301112515))
		{
			ReadNonVisualProperties(c, e);
			return;
		}
		else if (name == StringTable.Get(-301153585))
		{
			// A content part stores its relation id in Formula for the deferred custom XML load
			// and is never treated as a fallback.
			e.Formula = c.GetAttributeValueOrDefault(StringTable.Get(-301379500), (string)null);
			e.SetDrawingType(MsoDrawingType.CustomXml);
			e.IsFallback = false;
			readChildren = true;
		}
		else if (name == StringTable.Get(-301153650))
		{
			e.ShapeNode = c;
			ReadPlaceholder(c);
		}
		else if (name == StringTable.Get(-301139687) || name == StringTable.Get(-301150705))
		{
			readChildren = true;
		}
		else if (name == StringTable.Get(-301151020))
		{
			// A blip fill is read here only for a picture that has no source yet, so only the
			// first one sets the relation ids.
			if (e.GetDrawingType() == MsoDrawingType.Picture && e.HasNoSource())
			{
				ReadBlipRelations(c, e);
			}
			return;
		}
		else if (name == StringTable.Get(-301151081))
		{
			ReadTransform(c, e, e.IsGroupChild);
			return;
		}
		else if (name == StringTable.Get(-301311281))
		{
			ReadGraphic(c, e);
			return;
		}
		else if (name == StringTable.Get(-301141127))
		{
			string preset = DocumentHelpers.GetAttributeValue(c, StringTable.Get(-301127190));
			e.autoShapeKind = EnumStringConverter.ParseAutoShapeType(preset);
			return;
		}
		else if (name == StringTable.Get(-301150983))
		{
			e.autoShapeKind = AutoShapeType.NotPrimitive;
			return;
		}
		else if (name == StringTable.Get(-301153731))
		{
			e.ClientDataNode = c;
			return;
		}
		else if (name == StringTable.Get(-301139616))
		{
			readChildren = true;
		}
		else if (name == StringTable.Get(-301139639))
		{
			// This branch is descended into only when g is true, and it sets IsVisible, which
			// blocks shape creation, when HasNoParent and a specific attribute value match.
			if (g)
			{
				readChildren = true;
			}
			if (c.HasNoParent() && c.GetAttributeValue(StringTable.Get(-301153748)) == StringTable.Get(-301167442))
			{
				e.IsVisible = true;
			}
		}
		else if (name == StringTable.Get(-301139644))
		{
			// The other branch is descended into only when g is false; this is how
			// ReadFallbackPicture reads it.
			if (!g)
			{
				readChildren = true;
			}
		}
		// Children are visited in order, and the visit stops after the element with one specific
		// name, so later siblings of that element are not read.
		if (readChildren)
		{
			for (Node child = c.GetFirstChild(); child != null; child = child.GetNextSibling())
			{
				if (child is NamedValueNode)
				{
					ReadElement((NamedValueNode)child, e, g);
					if (child.Name == StringTable.Get(-301150705))
					{
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Reads the placeholder type from the first child with the placeholder name. One attribute is
	/// preferred; when it is missing or empty, a second attribute is used. Later matching children
	/// are never read.
	/// </summary>
	private void ReadPlaceholder(NamedValueNode c)
	{
		for (Node node = c.GetFirstChild(); node != null; node = node.GetNextSibling())
		{
			if (!(node.Name == StringTable.Get(-301117011)))
			{
				continue;
			}
			string text = ((NamedValueNode)node).GetAttributeValueOrDefault(StringTable.Get(-301357884), (string)null);
			placeholderType = text;
			if (!string.IsNullOrEmpty(text))
			{
				break;
			}
			placeholderType = ((NamedValueNode)node).GetAttributeValueOrDefault(StringTable.Get(-301083618), (string)null);
			return;
		}
	}

	/// <summary>
	/// Stores the non-visual property and non-visual drawing nodes for CreateShape. A set boolean
	/// attribute on one kind marks the shape as a text box, and four other names also count as
	/// drawing nodes, the last one winning. The id attribute becomes NonVisualId, and both nodes'
	/// extension lists are read.
	/// </summary>
	private void ReadNonVisualProperties(NamedValueNode c, ShapeInfo e)
	{
		for (Node node = c.GetFirstChild(); node != null; node = node.GetNextSibling())
		{
			if (node.NodeType != NodeKind2.Element)
			{
				continue;
			}
			string name = node.Name;
			if (name == StringTable.Get(-301151977))
			{
				e.NonVisualPropsNode = (NamedValueNode)node;
			}
			else if (name == StringTable.Get(-301112536))
			{
				e.NonVisualDrawingNode = (NamedValueNode)node;
				if (EnumStringConverter.ParseBoolFlag(e.NonVisualDrawingNode.GetAttributeValueOrDefault(StringTable.Get(-301113135), (string)null), false))
				{
					e.SetDrawingType(MsoDrawingType.TextBox);
				}
			}
			else if (name == StringTable.Get(-301153668) || name == StringTable.Get(-301153762) || name == StringTable.Get(-301153779) || name == StringTable.Get(-301153683))
			{
				e.NonVisualDrawingNode = (NamedValueNode)node;
			}
			else if (name == StringTable.Get(-301153650))
			{
				ReadPlaceholder((NamedValueNode)node);
			}
		}
		if (e.NonVisualPropsNode != null)
		{
			e.NonVisualId = e.NonVisualPropsNode.GetAttributeValueOrDefault(StringTable.Get(-301379500), (string)null);
			ReadExtensionLists(e.NonVisualPropsNode, e);
		}
		if (e.NonVisualDrawingNode != null)
		{
			ReadExtensionLists(e.NonVisualDrawingNode, e);
		}
	}

	/// <summary>
	/// Every extension child inside every extension list of the node is passed to ReadExtensions.
	/// </summary>
	private void ReadExtensionLists(NamedValueNode c, ShapeInfo e)
	{
		for (Node node = c.GetFirstChild(); node != null; node = node.GetNextSibling())
		{
			if (!(node.Name == StringTable.Get(-301125070)))
			{
				continue;
			}
			for (Node node2 = node.GetFirstChild(); node2 != null; node2 = node2.GetNextSibling())
			{
				if (node2.Name == StringTable.Get(-301125075))
				{
					ReadExtensions((NamedValueNode)node2, e);
				}
			}
		}
	}

	/// <summary>
	/// Reads macro and linked source, creation id and decorative flag from known extension items.
	/// The decorative flag is only set, never cleared.
	/// </summary>
	private void ReadExtensions(NamedValueNode c, ShapeInfo e)
	{
		for (Node node = c.GetFirstChild(); node != null; node = node.GetNextSibling())
		{
			NamedValueNode element = (NamedValueNode)node;
			string name = element.Name;
			if (name == StringTable.Get(-301153707) || name == StringTable.Get(-301153724))
			{
				if (!element.HasAttributes())
				{
					continue;
				}
				foreach (TextAttribute attribute in element.Attributes())
				{
					string attributeName = attribute.Name;
					if (attributeName == StringTable.Get(-301113079))
					{
						e.MacroReference = attribute.Value;
					}
					else if (attributeName == StringTable.Get(-301112967))
					{
						e.LinkedSource = attribute.Value;
					}
				}
			}
			else if (name == StringTable.Get(-301153356))
			{
				if (!element.HasAttributes())
				{
					continue;
				}
				foreach (TextAttribute attribute2 in element.Attributes())
				{
					if (attribute2.Name == StringTable.Get(-301379500))
					{
						e.CreationId = attribute2.Value;
					}
				}
			}
			else if (name == StringTable.Get(-301153381))
			{
				string text = element.GetAttributeValue(StringTable.Get(-301377566));
				if (!string.IsNullOrEmpty(text) && EnumStringConverter.ParseBoolFlag(text, false))
				{
					e.IsDecorative = true;
				}
			}
		}
	}

	/// <summary>
	/// Only the first blip found is used; its embed id goes to Formula and its link id to LinkId.
	/// </summary>
	private void ReadBlipRelations(NamedValueNode c, ShapeInfo e)
	{
		NamedValueNode blip = DocumentHelpers.FindElement(c, StringTable.Get(-301116848));
		if (blip == null)
		{
			return;
		}
		foreach (TextAttribute attribute in blip.Attributes())
		{
			string name = attribute.Name;
			if (name == StringTable.Get(-301242147))
			{
				e.Formula = attribute.Value;
			}
			else if (name == StringTable.Get(-301241856))
			{
				e.LinkId = attribute.Value;
			}
		}
	}

	/// <summary>
	/// Only the first graphic-data child is read.
	/// </summary>
	private void ReadGraphic(NamedValueNode c, ShapeInfo e)
	{
		for (Node node = c.GetFirstChild(); node != null; node = node.GetNextSibling())
		{
			if (node.Name == StringTable.Get(-301150779))
			{
				ReadGraphicData(node, e);
				return;
			}
		}
	}

	/// <summary>
	/// Marks the shape as an OLE object and stores a DataSourceEntry in FillFormat; CreateShape
	/// treats a non-null FillFormat as an OLE object. The id attribute's relation target goes to
	/// MimeType, and the preview picture's blip ids go to Formula and LinkId. Only the first
	/// picture child is examined.
	/// </summary>
	private void ReadOleObject(NamedValueNode c, bool e, ShapeInfo g)
	{
		g.SetDrawingType(MsoDrawingType.OleObject);
		DataSourceEntry entry = new DataSourceEntry(e);
		g.FillFormat = entry;
		foreach (TextAttribute attribute in c.attributeList)
		{
			string name = attribute.Name;
			if (name == StringTable.Get(-301133138))
			{
				entry.ProgId = attribute.Value;
			}
			else if (name == StringTable.Get(-301379500))
			{
				string key = attribute.Value;
				FilePathInfo info = relations[key] as FilePathInfo;
				if (info != null)
				{
					entry.MimeType = info.resolvedPath;
				}
			}
		}
		for (Node node = c.GetFirstChild(); node != null; node = node.GetNextSibling())
		{
			if (!(node.Name == StringTable.Get(-301150728)))
			{
				continue;
			}
			for (Node node2 = node.GetFirstChild(); node2 != null; node2 = node2.GetNextSibling())
			{
				if (!(node2.Name == StringTable.Get(-301151020)))
				{
					continue;
				}
				for (Node node3 = node2.GetFirstChild(); node3 != null; node3 = node3.GetNextSibling())
				{
					if (!(node3.Name == StringTable.Get(-301116848)))
					{
						continue;
					}
					foreach (TextAttribute attribute2 in node3.Attributes())
					{
						string name2 = attribute2.Name;
						if (name2 == StringTable.Get(-301242147))
						{
							g.Formula = attribute2.Value;
						}
						else if (name2 == StringTable.Get(-301241856))
						{
							g.LinkId = attribute2.Value;
						}
					}
				}
				return;
			}
			return;
		}
	}

	/// <summary>
	/// Sets the drawing type from the graphic data. FrameUri comes from an attribute, and slicers,
	/// smart art, timelines, web extensions and 3D models keep their element in ToOffset for
	/// CreateShape. A table's inner XML is saved for conversion, and alternate content recurses
	/// into its first branch with the fallback name.
	/// </summary>
	private void ReadGraphicData(Node c, ShapeInfo e)
	{
		string text = ((NamedValueNode)c).GetAttributeValueOrDefault(StringTable.Get(-301081109), (string)null);
		e.FrameUri = text;
		for (Node node = c.GetFirstChild(); node != null; node = node.GetNextSibling())
		{
			if (!(node is NamedValueNode))
			{
				continue;
			}
			NamedValueNode element = (NamedValueNode)node;
			string name = element.Name;
			if (name == StringTable.Get(-301150188))
			{
				ReadOleObject(element, false, e);
			}
			else if (name == StringTable.Get(-301159016))
			{
				e.SetDrawingType(MsoDrawingType.Slicer);
				e.ToOffset = element;
			}
			else if (name == StringTable.Get(-301153285))
			{
				e.SetDrawingType(MsoDrawingType.SmartArt);
				e.ToOffset = element;
			}
			else if (name == StringTable.Get(-301150178))
			{
				tableXml = element.GetLabel();
			}
			else if (name == StringTable.Get(-301153398))
			{
				string source = DocumentHelpers.GetAttributeValue(element, StringTable.Get(-301112967));
				if (source == null)
				{
					continue;
				}
				// A linked source is kept when the context has a descriptor for it, or when
				// unparsed parts are not kept; it is dropped only when both fail.
				if ((FileDescriptor)context.Nodes[source] != null)
				{
					e.LinkedSource = source;
				}
				else if (!context.Reader.KeepUnparsed)
				{
					e.LinkedSource = source;
				}
			}
			else if (name == StringTable.Get(-301333261))
			{
				e.Formula = DocumentHelpers.GetAttributeValue(element, StringTable.Get(-301379500));
				// The type becomes Chart only when the relation id exists, so a chart with an
				// unknown id stays its previous type.
				if (HasRelation(e.Formula))
				{
					e.SetDrawingType(MsoDrawingType.Chart);
				}
			}
			else if (name == StringTable.Get(-301110748))
			{
				e.SetDrawingType(MsoDrawingType.Timeline);
				e.ToOffset = element;
			}
			else if (name == StringTable.Get(-301153290))
			{
				e.SetDrawingType(MsoDrawingType.WebExtension);
				e.ToOffset = element;
			}
			else if (name == StringTable.Get(-301150933))
			{
				e.Formula = DocumentHelpers.GetAttributeValue(element, StringTable.Get(-301242147));
				e.SetDrawingType(MsoDrawingType.Model3D);
				e.ToOffset = element;
			}
			else if (name == StringTable.Get(-301122752))
			{
				string link = DocumentHelpers.GetAttributeValue(element, StringTable.Get(-301112967));
				if (link != null)
				{
					e.FormControlLink = link;
				}
			}
			else if (name == StringTable.Get(-301139616))
			{
				for (Node fallback = node.GetFirstChild(); fallback != null; fallback = fallback.GetNextSibling())
				{
					if (fallback.Name == StringTable.Get(-301139644))
					{
						ReadGraphicData(fallback, e);
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Records the transform node for the flip and rotation attributes CreateShape reads, then
	/// reads offset, extent, child offset and child extent.
	/// </summary>
	private void ReadTransform(NamedValueNode c, ShapeInfo e, bool g)
	{
		e.TransformNode = c;
		for (Node node = c.GetFirstChild(); node != null; node = node.GetNextSibling())
		{
			if (node.NodeType != NodeKind2.Element)
			{
				continue;
			}
			string name = node.Name;
			if (name == StringTable.Get(-301417442))
			{
				ReadOffsetOrExtent((NamedValueNode)node, true, e);
			}
			else if (name == StringTable.Get(-301125075))
			{
				ReadOffsetOrExtent((NamedValueNode)node, false, e);
			}
			else if (name == StringTable.Get(-301153614))
			{
				ReadChildTransform((NamedValueNode)node, true, e);
			}
			else if (name == StringTable.Get(-301153618))
			{
				ReadChildTransform((NamedValueNode)node, false, e);
			}
		}
	}

	/// <summary>
	/// Stores a child offset or child extent in the info's text options, which CreateShape passes
	/// to a group as its group properties. A missing axis stores -1.
	/// </summary>
	private void ReadChildTransform(NamedValueNode c, bool e, ShapeInfo g)
	{
		double[] array = ReadPointValues(c);
		if (array != null)
		{
			if (e)
			{
				g.GetTextOptions().ChildOffsetX = array[0];
			}
			else
			{
				g.GetTextOptions().ChildWidth = array[0];
			}
			if (e)
			{
				g.GetTextOptions().ChildOffsetY = array[1];
				return;
			}
			g.GetTextOptions().ChildHeight = array[1];
		}
	}

	/// <summary>
	/// Stores values as given, without unit conversion. A missing axis stores -1.
	/// </summary>
	private void ReadOffsetOrExtent(NamedValueNode c, bool e, ShapeInfo g)
	{
		double[] array = ReadPointValues(c);
		if (array != null)
		{
			if (e)
			{
				g.OffsetX = array[0];
			}
			else
			{
				g.Width = array[0];
			}
			if (e)
			{
				g.OffsetY = array[1];
				return;
			}
			g.Height = array[1];
		}
	}

	/// <summary>
	/// Converts an offset from EMU to whole pixels at the loader's DPI. Negative values, including
	/// the -1 for a missing axis, are ignored.
	/// </summary>
	private void ReadPixelOffset(NamedValueNode c, ShapeInfo e)
	{
		double[] array = ReadPointValues(c);
		if (array == null)
		{
			return;
		}
		if (array[0] >= 0.0)
		{
			e.OffsetX = UnitConverter3.EmuToPixelsInt(array[0], dpi);
		}
		if (array[1] >= 0.0)
		{
			e.OffsetY = UnitConverter3.EmuToPixelsInt(array[1], dpi);
		}
	}

	/// <summary>
	/// Like ReadPixelOffset, but for the extent width and height.
	/// </summary>
	private void ReadPixelExtent(NamedValueNode c, ShapeInfo e)
	{
		double[] array = ReadPointValues(c);
		if (array == null)
		{
			return;
		}
		if (array[0] >= 0.0)
		{
			e.ExtentWidth = UnitConverter3.EmuToPixelsInt(array[0], dpi);
		}
		if (array[1] >= 0.0)
		{
			e.ExtentHeight = UnitConverter3.EmuToPixelsInt(array[1], dpi);
		}
	}

	/// <summary>
	/// Returns null for an element without attributes, else [x, y] with -1 for a missing axis. An
	/// attribute counts by the last letter of its name, so both x and cx give the horizontal value.
	/// Example: only x="10" gives [10, -1].
	/// </summary>
	private double[] ReadPointValues(NamedValueNode c)
	{
		if (!c.HasAttributes())
		{
			return null;
		}
		double[] array = new double[2]
		{
			-1.0,
			-1.0
		};
		foreach (TextAttribute attribute in c.Attributes())
		{
			char axis = attribute.Name[attribute.Name.Length - 1];
			if (axis == 'x' || axis == 'y')
			{
				double num = EnumStringConverter.ParseDouble(attribute.Value);
				if (axis == 'x')
				{
					array[0] = num;
				}
				else if (axis == 'y')
				{
					array[1] = num;
				}
			}
		}
		return array;
	}

	/// <summary>
	/// Reads the column, row, offsets and x/y of one anchor marker into its from side (g true) or
	/// its to side. Column and row offsets go from EMU to pixels. A value that fails to parse is
	/// ignored, leaving that field unchanged and the next child still read. The from column offset
	/// is stored in Scale and the to y in BottomRatio.
	/// </summary>
	private void ReadAnchorMarker(NamedValueNode c, ShapeInfo e, bool g)
	{
		for (Node node = c.GetFirstChild(); node != null; node = node.GetNextSibling())
		{
			if (node.NodeType != NodeKind2.Element)
			{
				continue;
			}
			NamedValueNode element = (NamedValueNode)node;
			string name = element.Name;
			string value = DocumentHelpers.Serialize(element);
			try
			{
				if (name == StringTable.Get(-301207895))
				{
					int column = EnumStringConverter.ParseInt(value);
					if (g)
					{
						e.FromColumn = column;
					}
					else
					{
						e.ToColumn = column;
					}
				}
				else if (name == StringTable.Get(-301153320))
				{
					double columnOffset = UnitConverter3.EmuToPixels((double)EnumStringConverter.ParseInt(value), dpi);
					if (g)
					{
						e.Scale = columnOffset;
					}
					else
					{
						e.ToColumnOffset = columnOffset;
					}
				}
				else if (name == StringTable.Get(-301261382))
				{
					int row = EnumStringConverter.ParseInt(value);
					if (g)
					{
						e.FromRow = row;
					}
					else
					{
						e.ToRow = row;
					}
				}
				else if (name == StringTable.Get(-301153333))
				{
					double rowOffset = UnitConverter3.EmuToPixels((double)EnumStringConverter.ParseInt(value), dpi);
					if (g)
					{
						e.FromRowOffset = rowOffset;
					}
					else
					{
						e.ToRowOffset = rowOffset;
					}
				}
				else if (name == StringTable.Get(-301208323))
				{
					double x = EnumStringConverter.ParseDouble(value);
					if (g)
					{
						e.FromX = x;
					}
					else
					{
						e.ToX = x;
					}
				}
				else if (name == StringTable.Get(-301255337))
				{
					double y = EnumStringConverter.ParseDouble(value);
					if (g)
					{
						e.FromY = y;
					}
					else
					{
						e.BottomRatio = y;
					}
				}
			}
			catch
			{
			}
		}
	}

	/// <summary>
	/// Reads each anchor element under an OLE source node.
	/// </summary>
	private void ReadSourceAnchors(Node c, ShapeInfo e)
	{
		for (Node node = c.GetFirstChild(); node != null; node = node.GetNextSibling())
		{
			if (node.NodeType == NodeKind2.Element)
			{
				NamedValueNode element = (NamedValueNode)node;
				if (element.Name == StringTable.Get(-301129197))
				{
					ReadSourceAnchor(element, e);
				}
			}
		}
	}

	/// <summary>
	/// Reads the from and to markers of one source anchor. Only when exactly two markers were seen
	/// is the anchor element name set, with ImageName chosen by the attribute flag.
	/// </summary>
	private void ReadSourceAnchor(Node c, ShapeInfo e)
	{
		TextAttribute attribute = c.Attributes().Get(StringTable.Get(-301143577));
		bool flag = false;
		if (attribute != null)
		{
			flag = EnumStringConverter.ParseBoolFlag(attribute.Value, false);
		}
		int num = 0;
		for (Node node = c.GetFirstChild(); node != null; node = node.GetNextSibling())
		{
			if (node.NodeType != NodeKind2.Element)
			{
				continue;
			}
			NamedValueNode element = (NamedValueNode)node;
			string name = element.Name;
			if (name == StringTable.Get(-301243116))
			{
				num++;
				ReadAnchorMarker(element, e, true);
			}
			else if (name == StringTable.Get(-301243135))
			{
				num++;
				ReadAnchorMarker(element, e, false);
			}
		}
		if (num == 2)
		{
			e.ElementName = StringTable.Get(-301153638);
			if (flag)
			{
				e.ImageName = StringTable.Get(-301153338);
				return;
			}
			e.ImageName = StringTable.Get(-301266083);
		}
	}

	/// <summary>
	/// Creates the shape for a collected ShapeInfo, picking the constructor and collection by type,
	/// then applies what all shapes share. That covers creation GUID, decorative flag, placement,
	/// placeholder template, drawing info, flips and rotation, shape-node attributes, non-visual
	/// properties, locks and client data. Several types return early with no shape when drawing is
	/// filtered or their target is missing.
	/// </summary>
	private void CreateShape(ShapeInfo c, int e)
	{
		Shape shape = null;
		if (c.FillFormat != null)
		{
			FileDescriptor descriptor = c.FillFormat;
			// Source anchors are read only for OLE objects that are not group children, and the
			// source node is disposed afterwards.
			if (descriptor.Source != null && !c.IsGroupChild)
			{
				ReadSourceAnchors(descriptor.Source, c);
				descriptor.Source.Dispose();
			}
			shape = Shapes.CreateShape(MsoDrawingType.OleObject, AutoShapeType.Unknown, context.Reader.LoadFilter);
			((DataSourceEntry)descriptor).OleObject = (OleObject)shape;
			// OLE data is loaded in the deferred pass only when unparsed parts are kept.
			if (context.Reader.KeepUnparsed)
			{
				deferredShapes.Add(c);
			}
		}
		else if (c.GetDrawingType() == MsoDrawingType.SmartArt)
		{
			if (ShapeCollection.IsDrawingFiltered(context.Reader.LoadFilter))
			{
				return;
			}
			SmartArtShape smartArtShape = new SmartArtShape(Shapes);
			shape = smartArtShape;
			Shapes.AddInternal(shape);
			c.Shape = shape;
			foreach (TextAttribute attribute in c.ToOffset.attributeList)
			{
				string name = attribute.Name;
				if (name == StringTable.Get(-301153488))
				{
					smartArtShape.RelationIds[0] = attribute.Value;
				}
				else if (name == StringTable.Get(-301411776))
				{
					smartArtShape.RelationIds[1] = attribute.Value;
				}
				else if (name == StringTable.Get(-301153489))
				{
					smartArtShape.RelationIds[2] = attribute.Value;
				}
				else if (name == StringTable.Get(-301425738))
				{
					smartArtShape.RelationIds[3] = attribute.Value;
				}
			}
			// Every slot but the last is resolved from the matching relation id; slot 4 is then
			// derived from slot 0 by replacing a fixed substring.
			for (int i = 0; i < smartArtShape.PartPaths.Length - 1; i++)
			{
				FilePathInfo info = (FilePathInfo)relations[smartArtShape.RelationIds[i]];
				string[] array = EnumStringConverter.ResolvePartPaths(basePath, info.resolvedPath, false);
				smartArtShape.PartPaths[i] = array[0];
				if (i == 0)
				{
					smartArtShape.PartPaths[4] = smartArtShape.PartPaths[i].Replace(StringTable.Get(-301151973), StringTable.Get(-301153498));
				}
			}
		}
		else if (c.GetDrawingType() == MsoDrawingType.Slicer)
		{
			// A slicer shape is made only when the sheet has slicers and one has the name from the
			// element; the slicer and shape are linked both ways.
			if (ShapeCollection.IsDrawingFiltered(context.Reader.LoadFilter) || !context.Worksheet.HasSlicers())
			{
				return;
			}
			string text = c.ToOffset.GetAttributeValueOrDefault(StringTable.Get(-301357850), (string)null);
			Slicer slicer = context.Worksheet.SlicerList.FindByName(text);
			if (slicer == null)
			{
				return;
			}
			shape = slicer.ShapeInternal = new SlicerShape(context.Worksheet.ShapeList, slicer);
			slicer.ShapeInternal.Name = text;
			Shapes.AddInternal(shape);
		}
		else if (c.GetDrawingType() == MsoDrawingType.Timeline)
		{
			if (ShapeCollection.IsDrawingFiltered(context.Reader.LoadFilter))
			{
				return;
			}
			string key = c.ToOffset.GetAttributeValueOrDefault(StringTable.Get(-301357850), (string)null);
			Timeline timeline = (Timeline)context.Lookup[key];
			if (timeline == null)
			{
				return;
			}
			shape = new TimelineShape(Shapes, timeline);
			timeline.ShapeInternal = (TimelineShape)shape;
			Shapes.AddInternal(shape);
		}
		else if (c.GetDrawingType() == MsoDrawingType.CustomXml)
		{
			if (ShapeCollection.IsDrawingFiltered(context.Reader.LoadFilter))
			{
				return;
			}
			CustomXmlShape customXmlShape = new CustomXmlShape(Shapes);
			shape = customXmlShape;
			Shapes.AddInternal(customXmlShape);
		}
		else if (c.GetDrawingType() == MsoDrawingType.WebExtension)
		{
			if (ShapeCollection.IsDrawingFiltered(context.Reader.LoadFilter))
			{
				return;
			}
			string relationId = c.ToOffset.GetAttributeValueOrDefault(StringTable.Get(-301379500), (string)null);
			string fileName = Path.GetFileName(((FilePathInfo)relations[relationId]).resolvedPath);
			// The web extension index is looked up by the file name of the relation target; -1
			// means none was found.
			object obj = context.Reader.WebExtensionIndexes[fileName];
			shape = new WebExtensionShape(Shapes, (obj != null) ? ((int)obj) : (-1));
			Shapes.AddInternal(shape);
		}
		else if (c.GetDrawingType() == MsoDrawingType.Chart)
		{
			if ((context.Reader.LoadFilter & LoadDataFilterOptions.Chart) == 0)
			{
				return;
			}
			Worksheet worksheet = context.Worksheet;
			Chart newChart;
			// In a chart drawing the chart is embedded in the parent chart; on a chart sheet the
			// first chart is reused, and otherwise a new chart is added to the worksheet. In both
			// worksheet cases its object goes into the worksheet's shape list.
			if (isChartDrawing)
			{
				newChart = chart.CreateEmbeddedChart(true);
			}
			else
			{
				if (worksheet.Type == SheetType.Chart)
				{
					newChart = worksheet.ChartList[0];
				}
				else
				{
					newChart = new Chart(worksheet);
					worksheet.ChartList.AddInternal(newChart);
				}
				worksheet.ShapeList.AddInternal(newChart.ChartObject);
			}
			shape = newChart.ChartObject;
		}
		else if (c.GetDrawingType() == MsoDrawingType.Model3D)
		{
			if (ShapeCollection.IsDrawingFiltered(context.Reader.LoadFilter))
			{
				return;
			}
			shape = new Model3DShape(Shapes);
			Shapes.AddInternal(shape);
		}
		else
		{
			shape = Shapes.CreateShape(c.GetDrawingType(), c.GetAutoShapeType(), context.Reader.LoadFilter);
			if (shape == null)
			{
				return;
			}
			if (c.GetDrawingType() == MsoDrawingType.Group)
			{
				((GroupShape)shape).SetGroupProperties(c.GetTextOptions());
			}
			if (c.ShapeNode != null && c.ShapeNode.Name == StringTable.Get(-301150837) && !string.IsNullOrEmpty(c.FormControlLink))
			{
				// Shapes with a form control link are recorded in the context for later use.
				context.Records.Add(c);
			}
		}
		c.Shape = shape;
		if (c.CreationId != null)
		{
			// The first and last characters, such as enclosing braces, are removed before parsing;
			// text that is not a valid GUID makes the Guid constructor throw.
			shape.CreationGuid = new Guid(c.CreationId.Substring(1, c.CreationId.Length - 2));
		}
		shape.IsDecorativeInternal = c.IsDecorative;
		c.ApplyPlacement(false);
		// A placeholder looks for a template by name on Sheet, then on TemplateSheet. A shape with
		// width 0 takes the template's anchor, and its first text entry takes the template's first
		// font. Whatever stays unresolved falls back to defaults.
		if (placeholderType != null && Sheet != null)
		{
			Shape template = Sheet.Shapes[placeholderType];
			placeholderShape = template;
			bool needsFont = true;
			bool needsSize = c.Width == 0.0;
			if (template != null)
			{
				if (needsSize && template.Width != 0)
				{
					c.Shape.GetAnchor().CopyFrom(template.GetAnchor());
					needsSize = false;
				}
				FontTarget targets = template.TextBody.GetFontTargets();
				if (targets != null && targets.Count > 0 && targets[0].FontInternal != null)
				{
					needsFont = false;
					shape.TextBody[0].TextOptions.CopyFrom(targets[0].FontInternal, null);
					placeholderFont = targets[0].FontInternal;
				}
			}
			if ((needsFont | needsSize) && TemplateSheet != null)
			{
				template = null;
				string type = placeholderType;
				// Three placeholder types share one named template shape for their font; three
				// other types look up their own name, and only when a size is still needed.
				if (type == StringTable.Get(-301150201) || type == StringTable.Get(-301150096) || type == StringTable.Get(-301426609))
				{
					template = TemplateSheet.Shapes[StringTable.Get(-301149964)];
				}
				else if (type == StringTable.Get(-301240584) || type == StringTable.Get(-301150155) || type == StringTable.Get(-301150173))
				{
					if (needsSize)
					{
						template = TemplateSheet.Shapes[placeholderType];
					}
				}
				if (template != null)
				{
					if (needsFont)
					{
						FontTarget targets2 = template.TextBody.GetFontTargets();
						if (targets2 != null && targets2.Count > 0 && targets2[0].FontInternal != null)
						{
							needsFont = false;
							shape.TextBody[0].TextOptions.CopyFrom(targets2[0].FontInternal, null);
							placeholderFont = targets2[0].FontInternal;
						}
					}
					if (needsSize && template.Width != 0)
					{
						c.Shape.GetAnchor().CopyFrom(template.GetAnchor());
						needsSize = false;
					}
				}
			}
			// With no template font, three types get size 44 and the rest a default of 18.
			if (needsFont)
			{
				TextOptions textOptions = shape.TextBody[0].TextOptions;
				string type2 = placeholderType;
				if (type2 == StringTable.Get(-301150201) || type2 == StringTable.Get(-301150096) || type2 == StringTable.Get(-301426609))
				{
					textOptions.Size = 44;
				}
				else
				{
					textOptions.SetDefaultSize(18.0);
				}
			}
		}
		shape.DrawingInfo = new CopyInfo(true);
		shape.DrawingInfo.Name = c.ElementName;
		// The fallback flag is stored as IsEnabled, and the drawing index from ReadShapeElements
		// as Index.
		shape.DrawingInfo.IsEnabled = c.IsFallback;
		shape.DrawingInfo.Index = e;
		if (c.GetDrawingType() == MsoDrawingType.TextBox)
		{
			((TextBox)shape).TextBody.TextAlignment.IsLockedText = true;
		}
		if (c.TransformNode != null && c.TransformNode.HasAttributes())
		{
			foreach (TextAttribute attribute2 in c.TransformNode.Attributes())
			{
				string name2 = attribute2.Name;
				if (name2 == StringTable.Get(-301106585))
				{
					shape.GetShapeRecord().GetFlags().SetFlipHorizontal(EnumStringConverter.IsTrueFlag(attribute2.Value));
				}
				else if (name2 == StringTable.Get(-301106581))
				{
					shape.GetShapeRecord().GetFlags().SetFlipVertical(EnumStringConverter.IsTrueFlag(attribute2.Value));
				}
				else if (name2 == StringTable.Get(-301128985))
				{
					// The rotation attribute is parsed as a double, truncated to int and then
					// converted by FromScaledInt.
					double value = UnitConverter3.FromScaledInt((int)EnumStringConverter.ParseDouble(attribute2.Value));
					c.Shape.SetRotation(value);
				}
			}
		}
		if (c.ShapeNode != null && c.ShapeNode.HasAttributes())
		{
			foreach (TextAttribute attribute3 in c.ShapeNode.Attributes())
			{
				string name3 = attribute3.Name;
				if (name3 == StringTable.Get(-301108558))
				{
					shape.SetPublished(EnumStringConverter.IsTrueFlag(attribute3.Value));
				}
				else if (name3 == StringTable.Get(-301111006))
				{
					shape.MacroName = attribute3.Value;
				}
				else if (name3 == StringTable.Get(-301108592))
				{
					shape.SetTextLink(context.Reader.ResolveMacro(shape, attribute3.Value));
				}
				else if (name3 == StringTable.Get(-301108575))
				{
					shape.TextBody.TextAlignment.IsLockedText = EnumStringConverter.IsTrueFlag(attribute3.Value);
				}
			}
		}
		if (c.Shape.MsoDrawingType == MsoDrawingType.CustomXml)
		{
			// Clearing the shape node keeps ReadShape from applying a template style to a custom
			// XML shape.
			c.ShapeNode = null;
		}
		ReadShapeNonVisual(c.NonVisualPropsNode, shape, Shapes, relations);
		ReadLocks(c.NonVisualDrawingNode, shape);
		ReadClientData(c.ClientDataNode, shape);
		if (placeholderType != null && Sheet == null)
		{
			shape.Name = placeholderType;
		}
	}

	/// <summary>
	/// Applies non-visual properties: id, alternative text, name, title, hidden flag and
	/// hyperlinks. Id and name are applied only with a collection g, and a larger id raises the
	/// collection's maximum. The hidden flag is only ever set to true, never cleared.
	/// </summary>
	internal static void ReadShapeNonVisual(NamedValueNode c, Shape e, ShapeCollection g, Hashtable i)
	{
		if (c == null)
		{
			return;
		}
		bool hidden = false;
		foreach (TextAttribute attribute in c.Attributes())
		{
			string name = attribute.Name;
			if (name == StringTable.Get(-301379500))
			{
				if (g == null)
				{
					continue;
				}
				e.ShapeId = EnumStringConverter.ParseInt(attribute.Value);
				if (e.ShapeId > g.GetMaxId())
				{
					g.UpdateMaxId(e.ShapeId);
				}
			}
			else if (name == StringTable.Get(-301107073))
			{
				e.AlternativeText = attribute.Value;
			}
			else if (name == StringTable.Get(-301357850))
			{
				if (g == null)
				{
					continue;
				}
				e.SetNameInternal(attribute.Value);
			}
			else if (name == StringTable.Get(-301426609))
			{
				e.Title = attribute.Value;
			}
			else if (name == StringTable.Get(-301208464))
			{
				hidden = EnumStringConverter.IsTrueFlag(attribute.Value);
				if (hidden)
				{
					e.IsHidden = hidden;
				}
			}
		}
		for (Node node = c.GetFirstChild(); node != null; node = node.GetNextSibling())
		{
			if (node.NodeType != NodeKind2.Element)
			{
				continue;
			}
			NamedValueNode element = (NamedValueNode)node;
			if (node.Name == StringTable.Get(-301153513))
			{
				ApplyHyperlink(element, e, i);
			}
		}
	}

	/// <summary>
	/// Reads the drawing-level options: an attribute defaulting to true clears
	/// RelativeToOriginalPictureSize when false. Lock children go to ApplyLocks and connection
	/// children to ReadConnection.
	/// </summary>
	private void ReadLocks(NamedValueNode c, Shape e)
	{
		if (c == null)
		{
			return;
		}
		if (!EnumStringConverter.ParseBoolFlag(c.GetAttributeValueOrDefault(StringTable.Get(-301113139), (string)null), true))
		{
			e.RelativeToOriginalPictureSize = false;
		}
		for (Node node = c.GetFirstChild(); node != null; node = node.GetNextSibling())
		{
			if (node.NodeType != NodeKind2.Element)
			{
				continue;
			}
			NamedValueNode element = (NamedValueNode)node;
			string name = node.Name;
			if (name == StringTable.Get(-301153419) || name == StringTable.Get(-301153436) || name == StringTable.Get(-301153461) || name == StringTable.Get(-301154125) || name == StringTable.Get(-301154132))
			{
				ApplyLocks(element, e);
			}
			else if (name == StringTable.Get(-301154166) || name == StringTable.Get(-301154146))
			{
				ReadConnection(element, e);
			}
		}
	}

	/// <summary>
	/// Non-OLE shapes lose the aspect-ratio lock first, so only an explicit attribute can set it
	/// again. Each known attribute maps to one lock type; a null value counts as false.
	/// </summary>
	private void ApplyLocks(NamedValueNode c, Shape e)
	{
		if (e.MsoDrawingType != MsoDrawingType.OleObject)
		{
			e.IsLockAspectRatio = false;
		}
		if (!c.HasAttributes())
		{
			return;
		}
		foreach (TextAttribute attribute in c.Attributes())
		{
			bool value = false;
			if (attribute.Value != null)
			{
				value = EnumStringConverter.IsTrueFlag(attribute.Value);
			}
			string name = attribute.Name;
			if (name == null)
			{
				continue;
			}
			if (name == StringTable.Get(-301113302))
			{
				e.SetLockedProperty(ShapeLockType.AdjustHandles, value);
			}
			else if (name == StringTable.Get(-301113316))
			{
				e.SetLockedProperty(ShapeLockType.Arrowhead, value);
			}
			else if (name == StringTable.Get(-301113221))
			{
				e.SetLockedProperty(ShapeLockType.AspectRatio, value);
			}
			else if (name == StringTable.Get(-301113234))
			{
				e.SetLockedProperty(ShapeLockType.ShapeType, value);
			}
			else if (name == StringTable.Get(-301113258))
			{
				e.SetLockedProperty(ShapeLockType.Points, value);
			}
			else if (name == StringTable.Get(-301112901))
			{
				e.SetLockedProperty(ShapeLockType.Group, value);
			}
			else if (name == StringTable.Get(-301112905))
			{
				e.SetLockedProperty(ShapeLockType.Move, value);
			}
			else if (name == StringTable.Get(-301112926))
			{
				e.SetLockedProperty(ShapeLockType.Resize, value);
			}
			else if (name == StringTable.Get(-301112941))
			{
				e.SetLockedProperty(ShapeLockType.Rotation, value);
			}
			else if (name == StringTable.Get(-301112945))
			{
				e.SetLockedProperty(ShapeLockType.Selection, value);
			}
			else if (name == StringTable.Get(-301112840))
			{
				e.SetLockedProperty(ShapeLockType.Text, value);
			}
			else if (name == StringTable.Get(-301112849))
			{
				e.SetLockedProperty(ShapeLockType.Crop, value);
			}
		}
	}

	/// <summary>
	/// Records one end of a connector in the shape's connection box, created once per shape and
	/// registered in PendingAnchors. One element name fills Left and Top, the other Right and
	/// Bottom. Example: id 7, site 2 gives Left 7 and Top 2, and ApplyDeferredShapes later turns 7
	/// into an index.
	/// </summary>
	private void ReadConnection(NamedValueNode c, Shape e)
	{
		int shapeId = 0;
		int siteIndex = 0;
		foreach (TextAttribute attribute in c.Attributes())
		{
			string name = attribute.Name;
			if (name == StringTable.Get(-301379500))
			{
				shapeId = EnumStringConverter.ParseInt(attribute.Value);
			}
			else if (name == StringTable.Get(-301083618))
			{
				siteIndex = EnumStringConverter.ParseInt(attribute.Value);
			}
		}
		BoundingBox box = e.ConnectionBox;
		if (box == null)
		{
			box = (e.ConnectionBox = new BoundingBox());
			PendingAnchors.Add(box);
		}
		if (c.Name == StringTable.Get(-301154146))
		{
			box.Left = shapeId;
			box.Top = siteIndex;
			return;
		}
		box.Right = shapeId;
		box.Bottom = siteIndex;
	}

	/// <summary>
	/// Two attributes set IsPrintable and IsLocked; an element without them changes nothing.
	/// </summary>
	private void ReadClientData(NamedValueNode c, Shape e)
	{
		if (c == null)
		{
			return;
		}
		foreach (TextAttribute attribute in c.Attributes())
		{
			string name = attribute.Name;
			if (name == StringTable.Get(-301112401))
			{
				e.IsPrintable = EnumStringConverter.IsTrueFlag(attribute.Value);
			}
			else if (name == StringTable.Get(-301112763))
			{
				e.IsLocked = EnumStringConverter.IsTrueFlag(attribute.Value);
			}
		}
	}

	/// <summary>
	/// Replaces a table shape with a list object whose top-left cell is the shape's upper-left
	/// cell. Each row element fills the next worksheet row. The end column is one less than the
	/// largest column reached. Example: start at row 2, column 1, three rows of four cells gives
	/// rows 2 to 4 and columns 1 to 4. With no row elements the end row and column come out one
	/// below the start. The shape is removed at the end.
	/// </summary>
	private void ConvertToTable(ShapeInfo c)
	{
		Shape shape = c.Shape;
		int startRow = shape.UpperLeftRow;
		int row = startRow;
		int startColumn = shape.UpperLeftColumn;
		int endColumn = startColumn;
		int index = shape.Worksheet.ListObjects.AddEmpty();
		ListObject listObject = shape.Worksheet.ListObjects[index];
		listObject.SetHeaderRowCount(1);
		XmlTokenReader tableReader = new XmlTokenReader(tableXml, false);
		tableReader.MoveToContent();
		tableReader.Read();
		while (DocumentHelpers.AdvanceToStart(tableReader))
		{
			string name = tableReader.GetQualifiedName();
			if (name == StringTable.Get(-301150111))
			{
				ReadTableProperties(tableReader, listObject);
			}
			else if (name == StringTable.Get(-301150115))
			{
				ReadTableColumns(tableReader, listObject, startColumn);
			}
			else if (name == StringTable.Get(-301410845))
			{
				int lastColumn = ReadTableRow(tableReader, shape, row++, startColumn);
				if (lastColumn > endColumn)
				{
					endColumn = lastColumn;
				}
			}
			else
			{
				tableReader.SkipElementContent();
			}
		}
		listObject.SetStartRow(startRow);
		listObject.SetEndRow(row - 1);
		listObject.SetStartColumn(startColumn);
		listObject.SetEndColumn(endColumn - 1);
		Shapes.Remove(c.Shape);
	}

	/// <summary>
	/// Adds one list column per grid column, named with a fixed prefix and a one-based number, so
	/// the second column gets the prefix followed by 2. A width attribute in EMU sets the worksheet
	/// column's pixel width at CellsHelper.DPI; a missing width leaves the column as it was.
	/// </summary>
	private void ReadTableColumns(XmlTokenReader c, ListObject e, int g)
	{
		if (c.IsEmptyElement())
		{
			c.SkipElementContent();
			return;
		}
		c.Read();
		int num = 0;
		while (DocumentHelpers.AdvanceToStart(c))
		{
			if (c.GetQualifiedName() == StringTable.Get(-301150129))
			{
				int width = c.GetAttributeInt(StringTable.Get(-301377936), (string)null, -1);
				if (width >= 0)
				{
					e.GetCollection().GetWorksheet().Cells.Columns[g + num].SetWidthPixels(UnitConverter3.EmuToPixelsInt((double)width, (int)CellsHelper.DPI));
				}
				ListColumnCollection columns = e.ListColumns;
				string text = StringTable.Get(-301353024);
				int number = num + 1;
				ListColumn value = new ListColumn(columns, text + number.ToString(), num);
				e.ListColumns.AddInternal(value);
				c.SkipElementContent();
				num++;
			}
			else
			{
				c.SkipElementContent();
			}
		}
	}

	/// <summary>
	/// Reads table flags from the attributes, then returns to the element with ResetToRoot to read
	/// its children. A style id child is looked up in tableStyles; an unknown id sets
	/// TableStyleName to null.
	/// </summary>
	private void ReadTableProperties(XmlTokenReader c, ListObject e)
	{
		if (c.HasAttributes())
		{
			while (c.MoveToNextAttribute())
			{
				string name = c.GetQualifiedName();
				if (name == StringTable.Get(-301125429))
				{
					if (c.ReadValueBool(false))
					{
						e.SetHeaderRowCount(1);
					}
				}
				else if (name == StringTable.Get(-301149767))
				{
					if (c.ReadValueBool(false))
					{
						e.SetShowTotals(true);
						e.TotalsRowCountInternal = 1;
					}
				}
				else if (name == StringTable.Get(-301149781))
				{
					e.ShowTableStyleRowStripes = c.ReadValueBool(false);
				}
				else if (name == StringTable.Get(-301149787))
				{
					e.ShowTableStyleColumnStripes = c.ReadValueBool(false);
				}
				else if (name == StringTable.Get(-301149801))
				{
					e.ShowTableStyleFirstColumn = c.ReadValueBool(false);
				}
				else if (name == StringTable.Get(-301149824))
				{
					e.ShowTableStyleLastColumn = c.ReadValueBool(false);
				}
			}
			c.ResetToRoot();
		}
		if (c.IsEmptyElement())
		{
			c.SkipElementContent();
			return;
		}
		c.Read();
		while (DocumentHelpers.AdvanceToStart(c))
		{
			if (c.GetQualifiedName() == StringTable.Get(-301149710))
			{
				string key = c.ReadElementText();
				e.TableStyleName = tableStyles[key] as string;
			}
			else
			{
				c.SkipElementContent();
			}
		}
	}

	/// <summary>
	/// Fills one worksheet row and returns the column after its last cell, or the start column when
	/// the row is empty. A height attribute in EMU becomes the row height in points.
	/// </summary>
	private int ReadTableRow(XmlTokenReader c, Shape e, int g, int i)
	{
		Row row = e.Worksheet.Cells.Rows[g];
		int height = c.GetAttributeInt(StringTable.Get(-301377944), (string)null, -1);
		if (height >= 0)
		{
			row.Height = UnitConverter3.EmuToPoints(height);
		}
		int column = i;
		if (c.IsEmptyElement())
		{
			c.SkipElementContent();
			return i;
		}
		c.Read();
		while (DocumentHelpers.AdvanceToStart(c))
		{
			if (c.GetQualifiedName() == StringTable.Get(-301149721))
			{
				ReadTableCell(c, e, row, column++);
			}
			else
			{
				c.SkipElementContent();
			}
		}
		return column;
	}

	/// <summary>
	/// Writes one table cell. The shape's text body is replaced for each cell and read as a scratch
	/// area. The text goes into the cell. Two text entries give a whole-cell font; more than two
	/// give per-run fonts. A non-General alignment is applied. The fill used is the shape's own, so
	/// a solid shape fill colors the cell.
	/// </summary>
	private void ReadTableCell(XmlTokenReader c, Shape e, Row g, int i)
	{
		_ = context.Worksheet.CellsData;
		if (c.IsEmptyElement())
		{
			c.SkipElementContent();
			return;
		}
		c.Read();
		while (DocumentHelpers.AdvanceToStart(c))
		{
			if (c.GetQualifiedName() == StringTable.Get(-301150730))
			{
				e.TextBodyInternal = new FontSettingCollection(e.GetTextOwner(), e);
				TextBodyReader bodyReader = new TextBodyReader(Shapes.GetOwner(), c, e, e.TextBody, relations);
				bodyReader.ReadTextBody();
				foreach (FontSetting item in e.TextBody)
				{
					if (item.FontInternal != null && item.FontInternal.Size == 11 && !item.FontInternal.IsModified(StyleModifyFlag.FontSize))
					{
						item.TextOptions.Size = 18;
						item.TextOptions.ModifiedFlags |= 1;
					}
				}
				Cell cell = g[i];
				cell.PutValue(e.Text, true, true);
				Style style = cell.GetStyle(false);
				if (e.TextBodyInternal.Count == 2)
				{
					style.Font.CopyFrom(e.TextBodyInternal.GetFirstFont(), null);
					style.Font.Color = e.TextBodyInternal.GetFirstFont().Color;
				}
				else if (e.TextBodyInternal.Count > 2)
				{
					foreach (FontSetting item2 in e.TextBodyInternal)
					{
						if (item2.Type == TextNodeType.TextRun)
						{
							FontSetting characters = cell.Characters(item2.StartIndex, item2.Length);
							characters.Font.CopyFrom(item2.Font, null);
							characters.Font.Color = item2.Font.Color;
						}
					}
				}
				TextAlignmentType textAlignmentType = e.TextBodyInternal.GetAlignment();
				if (textAlignmentType != TextAlignmentType.General)
				{
					style.HorizontalAlignment = textAlignmentType;
				}
				if (e.Fill.FillType == FillType.Solid)
				{
					style.Pattern = BackgroundType.Solid;
					style.ForegroundColor = e.Fill.SolidFill.Color;
				}
				cell.SetStyleInternal(style);
			}
			else
			{
				c.SkipElementContent();
			}
		}
	}

	/// <summary>
	/// Adds a hyperlink from the relation id, with an optional screen tip. A missing id, relation
	/// or target adds nothing. A leading '#' is dropped, and when the address starts with a fixed
	/// prefix its first eight characters are removed. Example: "#Sheet2!A1" becomes "Sheet2!A1".
	/// </summary>
	private static void ApplyHyperlink(NamedValueNode c, Shape e, Hashtable g)
	{
		string address;
		string relationId = null;
		string screenTip = null;
		foreach (TextAttribute attribute in c.Attributes())
		{
			string name = attribute.Name;
			if (name == StringTable.Get(-301379500))
			{
				relationId = attribute.Value;
			}
			else if (name == StringTable.Get(-301107112))
			{
				screenTip = attribute.Value;
			}
		}
		if (string.IsNullOrEmpty(relationId))
		{
			return;
		}
		object obj = g[relationId];
		if (obj == null)
		{
			return;
		}
		FilePathInfo info = (FilePathInfo)obj;
		if (string.IsNullOrEmpty(info.resolvedPath))
		{
			return;
		}
		address = info.resolvedPath;
		if (address[0] == '#')
		{
			address = address.Substring(1);
		}
		if (address != null && address.StartsWith(StringTable.Get(-301439085)))
		{
			address = address.Substring(8);
		}
		Hyperlink hyperlink = e.AddHyperlink(address);
		if (screenTip != null)
		{
			hyperlink.ScreenTip = screenTip;
		}
	}
}
