/// <summary>
/// Turns the elements of one drawing part, read from a zip package, into shapes on a sheet. Each
/// element is matched against ShapeInfo records the sheet context already holds, so a recorded
/// shape can be replaced in place. ImportDrawing walks the top-level elements and hands shapes,
/// groups, shape types and the layout element to their handlers, while anything unrecognised is
/// kept as raw XML. For each shape, CreateShape picks the type, ApplyShapeAttributes applies
/// attributes (pulling in referenced shape types and building custom path geometry from guides),
/// and ImportChildren applies fill, stroke, text, image, signature and client data. Per-shape
/// context lives in fields reset at fixed points, and image and OLE bytes are queued as target/path
/// pairs that FinishImport reads once the reader is closed.
/// </summary>
internal sealed class ShapeImporter
{
	/// <summary>
	/// Taken from the sheet context's mao in the full constructor. It supplies the load data
	/// filter, the Bindings map where each package path read is recorded, the ParseOnDemand switch,
	/// and the source workbook used for palettes and image indexes.
	/// </summary>
	private WorkbookLoadContext loadContext;

	private SheetContext3 sheetContext;

	private ZipArchive archive;

	private XmlTokenReader reader;

	/// <summary>
	/// Relationship map handed in by the caller; ResolveTarget turns a relation id from an
	/// attribute into a package path through ChartBindingResolver.bajw.
	/// </summary>
	private System.Collections.Hashtable relationships;

	/// <summary>
	/// Read once from UnitConverter3.GetDpi in the full constructor and passed to the ParseLength
	/// calls that convert style, from/to and stroke values; ApplyTextBox calls GetDpi again instead
	/// of using this field.
	/// </summary>
	private int dpi;

	/// <summary>
	/// Flat list of pairs: an even slot holds the object that will receive bytes (a Shape,
	/// DataSourceEntry, FillFormat or PatternFill) and the following odd slot holds its package
	/// path. FinishImport walks it two at a time, so entries must always be added in twos.
	/// </summary>
	private System.Collections.ArrayList pendingImages = new System.Collections.ArrayList();

	/// <summary>
	/// Shape-type elements keyed by their id attribute. An element registered later under the same
	/// id replaces the earlier one, and a shape can use a type only if the type was registered
	/// before that shape's attributes are applied.
	/// </summary>
	private System.Collections.Hashtable shapeTypes = new System.Collections.Hashtable();

	/// <summary>
	/// Set by CreateShape when a shape may carry its own path geometry and cleared by
	/// ImportSingleShape before and after each shape; ApplyShapeAttributes builds a CustomGeometry
	/// only while it is true.
	/// </summary>
	private bool hasCustomPath;

	/// <summary>
	/// Inner text of the layout element met at top level; FinishImport copies it onto the sheet's
	/// shape collection when it is not null.
	/// </summary>
	private string shapeLayoutText;

	/// <summary>
	/// Created together with extraWriter on the first unrecognised top-level element; every such
	/// element is written into it, and FinishImport stores the resulting bytes on the shape
	/// collection.
	/// </summary>
	private System.IO.MemoryStream extraStream;

	private XmlStreamWriter extraWriter;

	/// <summary>
	/// The ShapeInfo matched to the shape being imported, or null for a shape with no recorded
	/// match. When set, CreateShapeOfType swaps the new shape in for the recorded one and
	/// ApplyStyle skips absolute positioning.
	/// </summary>
	private ShapeInfo currentShapeInfo;

	/// <summary>
	/// Descriptor found for the current id/spid pair; its runtime type chooses OLE
	/// (DataSourceEntry), control (ControlShapeInfo) or plain picture handling in
	/// CreatePictureOrOle and CreateShapeOfType.
	/// </summary>
	private FileDescriptor currentFile;

	/// <summary>
	/// id and spid attributes of the element being imported; they stay set for the whole shape,
	/// including the nested calls made while its attributes and children are applied.
	/// </summary>
	private string currentId;

	private string currentSpid;

	/// <summary>
	/// Last visibility value read by ApplyStyle; reset at the start of ApplyShapeAttributes and
	/// consulted by ApplyClientProperty so that a hidden comment is not made visible.
	/// </summary>
	private string visibility;

	/// <summary>
	/// moveWithCells and sizeWithCells start true, are reset to true by ApplyClientData for each
	/// client-data element, and together pick the placement type at the end of that method.
	/// </summary>
	private bool moveWithCells = true;

	private bool sizeWithCells = true;

	private bool autoSize;

	/// <summary>
	/// Passed to shape.cejq after client data is read; ApplyClientData sets it false for pictures
	/// and OLE objects, and several client-data names also clear it.
	/// </summary>
	private bool controlFlag = true;

	private bool commentVisible;

	/// <summary>
	/// The string fields from here to selectionType hold raw client-data values; ApplyClientData
	/// clears them all before reading, then converts them according to the control type of the
	/// shape.
	/// </summary>
	private string checkedValue;

	private string minValue;

	private string maxValue;

	private string incrementValue;

	private string pageValue;

	private string widthValue;

	private bool isHorizontal;

	private string currentValue;

	private string selectedValue;

	private string dropLines;

	/// <summary>
	/// Null until the first item arrives; each item element or control-data item adds one entry.
	/// </summary>
	private System.Collections.ArrayList listItems;

	private string multiSelection;

	private string selectionType;

	/// <summary>
	/// Comma-separated anchor values, stored only when there are at least eight of them, because
	/// ApplyClientData reads indexes 0 through 7.
	/// </summary>
	private string[] anchor;

	/// <summary>
	/// Full constructor used for importing a drawing part; it opens the reader on the entry at
	/// path, and a null reader makes ImportDrawing return at once.
	/// </summary>
	internal ShapeImporter(SheetContext3 context, System.Collections.Hashtable rels, ZipArchive zip, string path)
	{
		sheetContext = context;
		loadContext = context.mao;
		relationships = rels;
		archive = zip;
		dpi = UnitConverter3.GetDpi();
		reader = StreamHelper.OpenEntry(zip, path);
	}

	/// <summary>
	/// Lightweight constructor that sets only the reader; sheetContext, loadContext, archive and
	/// relationships stay null, so ReadFirstGroupId, which uses nothing else, is the method suited
	/// to such an instance.
	/// </summary>
	internal ShapeImporter(ZipArchive zip, string path)
	{
		reader = StreamHelper.OpenEntry(zip, path);
	}

	/// <summary>
	/// Returns the smallest id found in the first matching layout element, or -1 when the part is
	/// missing, empty, lacks that element or has no id list. The reader is closed on every path
	/// once it is open.
	/// </summary>
	internal int ReadFirstGroupId()
	{
		if (reader == null)
		{
			return -1;
		}
		// MoveToContent lands on the root element and Read steps into it, so the loop below visits
		// the root's child elements; a root with nothing after it ends the scan with -1.
		reader.MoveToContent();
		if (!reader.Read())
		{
			reader.Close();
			return -1;
		}
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.xjd(-301167519))
			{
				int result = ReadIdMap();
				reader.Close();
				return result;
			}
			// Elements other than the layout element are skipped together with their content, so
			// only top-level children are searched.
			reader.SkipElementContent();
		}
		reader.Close();
		return -1;
	}

	/// <summary>
	/// Called with the reader on the layout element. It scans the children for the first element
	/// with the id-map name and returns the smallest number in that element's comma-separated
	/// attribute, so "5,2,9" gives 2 and "7" gives 7. An empty layout element, a missing child or a
	/// missing attribute gives -1.
	/// </summary>
	private int ReadIdMap()
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return -1;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.xjd(-301149049))
			{
				string text = reader.GetAttributeValue(StringTable.xjd(-301356396), null);
				int minimum = -1;
				if (text != null)
				{
					string[] parts = text.Split(',');
					// The first part seeds the minimum and each further part can only lower it.
					minimum = EnumStringConverter.adbk(parts[0]);
					for (int i = 1; i < parts.Length; i++)
					{
						int value = EnumStringConverter.adbk(parts[i]);
						if (value < minimum)
						{
							minimum = value;
						}
					}
				}
				return minimum;
			}
			reader.SkipElementContent();
		}
		return -1;
	}

	/// <summary>
	/// Runs once, after the reader is closed. The extra-element buffer is finished with the end
	/// element that pairs with the header written when the buffer was created, and the buffer and
	/// the layout text are stored on the shape collection. Then the bytes for every queued
	/// target/path pair are read from the archive.
	/// </summary>
	private void FinishImport()
	{
		if (extraStream != null)
		{
			extraWriter.WriteFullEndElement();
			extraWriter.Flush();
			sheetContext.mac.cjaw().cekr = extraStream.ToArray();
		}
		if (shapeLayoutText != null)
		{
			sheetContext.mac.cjaw().ceks = shapeLayoutText;
		}
		// Steps by two over the pairs. Shapes and fills always have a non-null path because they
		// are queued only after a path was found; an OLE entry may carry a null path, which
		// LoadOleObject accepts.
		for (int i = 0; i < pendingImages.Count; i += 2)
		{
			object target = pendingImages[i];
			string path = (string)pendingImages[i + 1];
			// The runtime type of the first slot picks how the bytes are used: picture data for
			// shapes, the full OLE load for DataSourceEntry, ImageData for a fill and cecm for a
			// pattern fill.
			if (target is Aspose.Cells.Drawing.Shape)
			{
				((Aspose.Cells.Drawing.Picture)target).ceds(ReadPartBytes(path));
			}
			else if (target is DataSourceEntry)
			{
				LoadOleObject((DataSourceEntry)target, path);
			}
			else if (target is Aspose.Cells.Drawing.FillFormat)
			{
				((Aspose.Cells.Drawing.FillFormat)target).ImageData = ReadPartBytes(path);
			}
			else if (target is Aspose.Cells.Drawing.PatternFill)
			{
				((Aspose.Cells.Drawing.PatternFill)target).cecm = ReadPartBytes(path);
			}
		}
	}

	/// <summary>
	/// Entry point for a drawing part. Each top-level element is turned into a node tree by
	/// BuildTree with a ShapeStateFactory filter, dispatched by its qualified name, then disposed.
	/// Shapes, groups, shape types and the layout element each have a branch, and anything else is
	/// copied into the extra buffer. FinishImport runs last, after the reader is closed.
	/// </summary>
	internal void ImportDrawing()
	{
		if (reader == null)
		{
			return;
		}
		reader.MoveToContent();
		// A part with no content after its root is closed and leaves the sheet untouched.
		if (!reader.Read())
		{
			reader.Close();
			return;
		}
		ShapeStateFactory filter = new ShapeStateFactory();
		while (reader.GetNodeType() != NodeKind2.EndOfStream)
		{
			// Non-element nodes are skipped; the loop relies on BuildTree and SkipElementContent
			// moving the reader forward until EndOfStream.
			if (reader.GetNodeType() != NodeKind2.Element)
			{
				reader.SkipElementContent();
				continue;
			}
			Node node = reader.BuildTree(filter, false);
			NamedValueNode element = (NamedValueNode)node;
			string name = element.bcpg;
			// This element kind is passed with MsoDrawingType.Unknown so that CreateShape decides
			// the real type from the client data or the child elements.
			if (name == StringTable.xjd(-301264466))
			{
				ImportShapeElement(null, element, Aspose.Cells.Drawing.MsoDrawingType.Unknown, Aspose.Cells.Drawing.AutoShapeType.Unknown);
			}
			else if (name == StringTable.xjd(-301284201))
			{
				ImportGroup(element);
			}
			else if (name == StringTable.xjd(-301148941))
			{
				ImportShapeElement(null, element, Aspose.Cells.Drawing.MsoDrawingType.CellsDrawing, Aspose.Cells.Drawing.AutoShapeType.Unknown);
			}
			else if (name == StringTable.xjd(-301264450))
			{
				RegisterShapeType(element);
			}
			else if (name == StringTable.xjd(-301286114))
			{
				ImportShapeElement(null, element, Aspose.Cells.Drawing.MsoDrawingType.Rectangle, Aspose.Cells.Drawing.AutoShapeType.Unknown);
			}
			else if (name == StringTable.xjd(-301321901))
			{
				ImportShapeElement(null, element, Aspose.Cells.Drawing.MsoDrawingType.Line, Aspose.Cells.Drawing.AutoShapeType.Unknown);
			}
			else if (name == StringTable.xjd(-301167519))
			{
				shapeLayoutText = element.ajmu();
			}
			else
			{
				// Every other element kind is preserved by writing it into the extra buffer.
				AppendExtraElement(element);
			}
			node.Dispose();
		}
		reader.Close();
		FinishImport();
	}

	/// <summary>
	/// Creates the group shape in the sheet's collection before reading anything, so it exists even
	/// when the group has no children. If a ShapeInfo already holds a recorded shape for this
	/// id/spid, that shape is removed, the new group takes over its byay, IsEnabled, Index and ceht
	/// values, and the info is pointed at the group. Child shapes are gathered in a local list and
	/// attached with cdsv after all of them exist.
	/// </summary>
	internal void ImportGroup(NamedValueNode element)
	{
		Aspose.Cells.Drawing.ShapeCollection shapes = sheetContext.mac.cjaw();
		Aspose.Cells.Drawing.Shape shape = shapes.ceku(Aspose.Cells.Drawing.MsoDrawingType.Group, Aspose.Cells.Drawing.AutoShapeType.Unknown, loadContext.DataFilter);
		shape.cegq = new CopyInfo(true);
		currentId = element.GetAttributeValueOrDefault(StringTable.xjd(-301379500), null);
		currentSpid = element.GetAttributeValueOrDefault(StringTable.xjd(-301112967), null);
		currentShapeInfo = sheetContext.mat(currentId, currentSpid, true);
		bool clearIds = false;
		// bobj being non-empty on the found info means the ids of the group and its children are
		// cleared after import.
		if (currentShapeInfo != null && currentShapeInfo.bocw != null)
		{
			clearIds = !string.IsNullOrEmpty(currentShapeInfo.bobj);
			shapes.Remove(currentShapeInfo.bocw);
			shape.cegq.byay = currentShapeInfo.bobu;
			shape.cegq.IsEnabled = currentShapeInfo.bobl;
			shape.cegq.Index = currentShapeInfo.bocw.cegq.Index;
			shape.ceht = currentShapeInfo.bocw.ceht;
			currentShapeInfo.bocw = shape;
			currentShapeInfo.bocx(false);
		}
		// Passing null pathData gives the group a fresh PageSetupData of its own, so path values
		// read from the group's attributes do not reach its children.
		ApplyShapeAttributes(element, shape, null);
		System.Collections.ArrayList children = new System.Collections.ArrayList();
		for (Node node = element.bcpq(); node != null; node = node.bcps())
		{
			if (!(node is NamedValueNode))
			{
				continue;
			}
			NamedValueNode child = (NamedValueNode)node;
			string name = child.bcpg;
			// Shape children go through ImportShapeElement with the children list, so each created
			// shape is appended there; a nested group is handled by a recursive call.
			if (name == StringTable.xjd(-301264466))
			{
				ImportShapeElement(children, child, Aspose.Cells.Drawing.MsoDrawingType.Unknown, Aspose.Cells.Drawing.AutoShapeType.Unknown);
			}
			else if (name == StringTable.xjd(-301148941))
			{
				ImportShapeElement(children, child, Aspose.Cells.Drawing.MsoDrawingType.CellsDrawing, Aspose.Cells.Drawing.AutoShapeType.Unknown);
			}
			else if (name == StringTable.xjd(-301264450))
			{
				RegisterShapeType(child);
			}
			else if (name == StringTable.xjd(-301286114))
			{
				ImportShapeElement(children, child, Aspose.Cells.Drawing.MsoDrawingType.Rectangle, Aspose.Cells.Drawing.AutoShapeType.Unknown);
			}
			else if (name == StringTable.xjd(-301321901))
			{
				ImportShapeElement(children, child, Aspose.Cells.Drawing.MsoDrawingType.Line, Aspose.Cells.Drawing.AutoShapeType.Unknown);
			}
			else if (name == StringTable.xjd(-301284201))
			{
				ImportGroup(child);
			}
		}
		Aspose.Cells.Drawing.GroupShape groupShape = (Aspose.Cells.Drawing.GroupShape)shape;
		// The ids are cleared only now, after ApplyShapeAttributes has written them, so the
		// clearing is not undone.
		if (clearIds)
		{
			shape.cegq.byas = null;
			shape.cegq.byat = null;
		}
		// With no child shapes in the list the group stays empty and the attach loop is skipped.
		if (children.Count <= 0)
		{
			return;
		}
		for (int i = 0; i < children.Count; i++)
		{
			shape = (Aspose.Cells.Drawing.Shape)children[i];
			if (clearIds)
			{
				shape.cegq.byas = null;
				shape.cegq.byat = null;
			}
			// Each child has its ids cleared under the same rule as the group before it is
			// attached.
			groupShape.cdsv(shape);
		}
	}

	/// <summary>
	/// Reports whether a shape carries data of its own. A picture qualifies when any of ceho, its
	/// cedo signature line or cehp is set; control, OLE and comment types always qualify; every
	/// other type returns false.
	/// </summary>
	internal bool HasImageContent(Aspose.Cells.Drawing.Shape shape)
	{
		switch (shape.MsoDrawingType)
		{
		case Aspose.Cells.Drawing.MsoDrawingType.Picture:
			if (shape.ceho != null)
			{
				return true;
			}
			if (((Aspose.Cells.Drawing.Picture)shape).cedo != null)
			{
				return true;
			}
			return shape.cehp != null;
		case Aspose.Cells.Drawing.MsoDrawingType.Button:
		case Aspose.Cells.Drawing.MsoDrawingType.CheckBox:
		case Aspose.Cells.Drawing.MsoDrawingType.RadioButton:
		case Aspose.Cells.Drawing.MsoDrawingType.Label:
		case Aspose.Cells.Drawing.MsoDrawingType.Spinner:
		case Aspose.Cells.Drawing.MsoDrawingType.ScrollBar:
		case Aspose.Cells.Drawing.MsoDrawingType.ListBox:
		case Aspose.Cells.Drawing.MsoDrawingType.GroupBox:
		case Aspose.Cells.Drawing.MsoDrawingType.OleObject:
		case Aspose.Cells.Drawing.MsoDrawingType.Comment:
			return true;
		case Aspose.Cells.Drawing.MsoDrawingType.ComboBox:
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// Elements without an id cannot be referenced and are dropped.
	/// </summary>
	private void RegisterShapeType(NamedValueNode element)
	{
		string id = element.GetAttributeValueOrDefault(StringTable.xjd(-301379500), null);
		if (id != null)
		{
			shapeTypes[id] = element;
		}
	}

	/// <summary>
	/// Collects every ShapeInfo that sheetContext.mas returns for the id/spid pair, calling it
	/// until it yields null; the loop therefore depends on successive calls returning further
	/// matches and finally null.
	/// </summary>
	private System.Collections.ArrayList FindShapeInfos(string id, string spid)
	{
		System.Collections.ArrayList infos = new System.Collections.ArrayList();
		ShapeInfo info = sheetContext.mas(id, spid, true);
		while (info != null)
		{
			infos.Add(info);
			info = sheetContext.mas(id, spid, true);
		}
		return infos;
	}

	/// <summary>
	/// Starts each element with clean per-shape context. The element is then imported once for
	/// every recorded ShapeInfo that holds a shape and passes the descriptor check below, or once
	/// with no info when nothing is recorded. One element can thus produce several shapes when
	/// several infos share its id and spid.
	/// </summary>
	private void ImportShapeElement(System.Collections.ArrayList children, NamedValueNode element, Aspose.Cells.Drawing.MsoDrawingType drawingType, Aspose.Cells.Drawing.AutoShapeType autoShapeType)
	{
		currentShapeInfo = null;
		currentSpid = null;
		currentId = null;
		currentFile = null;
		currentId = element.GetAttributeValueOrDefault(StringTable.xjd(-301379500), null);
		currentSpid = element.GetAttributeValueOrDefault(StringTable.xjd(-301112967), null);
		System.Collections.ArrayList infos = FindShapeInfos(currentId, currentSpid);
		if (infos.Count > 0)
		{
			foreach (ShapeInfo item in infos)
			{
				currentShapeInfo = null;
				currentFile = null;
				// Infos whose bocw shape is null are skipped, and currentShapeInfo stays null for
				// them.
				currentShapeInfo = ((item.bocw != null) ? item : null);
				if (currentShapeInfo == null)
				{
					continue;
				}
				currentFile = currentShapeInfo.bobv;
				// An info without its own descriptor borrows one from the sheet context. If that
				// descriptor's awbl differs from the recorded shape's Id formatted by
				// NumberFormatter.aped, the pair belongs to another shape and this info is
				// skipped.
				if (currentFile == null)
				{
					currentFile = sheetContext.mas(currentId, currentSpid);
					if (currentFile != null && NumberFormatter.aped(currentShapeInfo.bocw.Id) != currentFile.awbl)
					{
						continue;
					}
				}
				ImportSingleShape(children, element, drawingType, autoShapeType);
			}
			return;
		}
		// No recorded info: currentShapeInfo remains null, so the shape is created fresh and may
		// be positioned from its style.
		if (currentFile == null)
		{
			currentFile = sheetContext.mas(currentId, currentSpid);
		}
		ImportSingleShape(children, element, drawingType, autoShapeType);
	}

	/// <summary>
	/// Creates the shape, records it for the enclosing group, then applies attributes before child
	/// elements. The child handlers read values the attributes set, such as IsFilled and FillType
	/// in ApplyFill and IsAutoMargin in ApplyTextBox. A null from CreateShape drops the element
	/// silently.
	/// </summary>
	private void ImportSingleShape(System.Collections.ArrayList children, NamedValueNode element, Aspose.Cells.Drawing.MsoDrawingType drawingType, Aspose.Cells.Drawing.AutoShapeType autoShapeType)
	{
		hasCustomPath = false;
		Aspose.Cells.Drawing.Shape shape = CreateShape(element, drawingType, autoShapeType);
		if (shape == null)
		{
			return;
		}
		if (children != null)
		{
			children.Add(shape);
		}
		ApplyShapeAttributes(element, shape, null);
		ImportChildren(element, shape, null);
		hasCustomPath = false;
	}

	/// <summary>
	/// The buffer is created on first use with UTF-8 encoding, line breaks kept and the header from
	/// DrawingControlWriter; each later element is appended after the previous ones in document
	/// order.
	/// </summary>
	private void AppendExtraElement(NamedValueNode element)
	{
		if (extraStream == null)
		{
			extraStream = new System.IO.MemoryStream();
			extraWriter = new XmlStreamWriter(extraStream, System.Text.Encoding.UTF8);
			extraWriter.keepLineBreaks = true;
			DrawingControlWriter.WriteHeaderDefaults(extraWriter);
		}
		element.WriteElement(extraWriter);
	}

	/// <summary>
	/// Applies one element's attributes to a shape. data is null for a shape and non-null when
	/// recursing into a referenced shape type, so type values and shape values land in the same
	/// PageSetupData. That object carries path data between steps: FooterText holds the path
	/// string, HeaderText the adjust values, Title and Subject the fill and line colours, SheetName
	/// and Author the fill and stroke flags, Keywords the line weight, the two resolutions the
	/// coordinate size and Items the guides.
	/// </summary>
	private void ApplyShapeAttributes(NamedValueNode element, Aspose.Cells.Drawing.Shape shape, PageSetupData data)
	{
		PageSetupData pathData = data;
		bool isShapeType = false;
		// A shape-type element supplies defaults only: its id and spid are not copied onto the
		// shape, and some attributes are read only in this mode.
		if (element.bcpg == StringTable.xjd(-301264450))
		{
			isShapeType = true;
		}
		if (pathData == null)
		{
			pathData = new PageSetupData();
		}
		string from = null;
		string to = null;
		string insetMode = null;
		string arcSize = null;
		// Cleared for each element so that a visibility value from an earlier shape does not reach
		// ApplyClientProperty.
		visibility = null;
		foreach (TextAttribute attribute in element.Attributes())
		{
			// Attribute names are trimmed; values are used as given.
			string name = attribute.bcpg.Trim();
			string value = attribute.bcph;
			if (name == StringTable.xjd(-301379500))
			{
				if (!isShapeType)
				{
					shape.cegq.byas = value;
				}
			}
			else if (name == StringTable.xjd(-301243135))
			{
				to = value;
			}
			else if (name == StringTable.xjd(-301112967))
			{
				// The spid copied is the one the caller stored in currentSpid, read from the same
				// attribute of this element.
				if (!isShapeType)
				{
					shape.cegq.byat = currentSpid;
				}
			}
			else if (name == StringTable.xjd(-301357884))
			{
				// The reference value is kept as Caption. When it begins with the prefix, the rest
				// is a shapeTypes key, and the type's attributes and children are applied at this
				// point into the shared pathData. Attributes of the shape that come after this one
				// therefore overwrite what the type set, while earlier ones can be overwritten by
				// the type.
				shape.cegq.Caption = value;
				if (value.StartsWith(StringTable.xjd(-301351107)))
				{
					string key = value.Substring(1);
					NamedValueNode typeElement = (NamedValueNode)shapeTypes[key];
					if (typeElement != null)
					{
						ApplyShapeAttributes(typeElement, shape, pathData);
						ImportChildren(typeElement, shape, pathData);
					}
				}
			}
			else if (name == StringTable.xjd(-301425542))
			{
				shape.AddHyperlink(value);
			}
			else if (name == StringTable.xjd(-301243116))
			{
				from = value;
			}
			else if (name == StringTable.xjd(-301288942))
			{
				pathData.FooterText = value;
			}
			else if (name == StringTable.xjd(-301148957))
			{
				if (isShapeType)
				{
					// Only the type numbers 201, 202 and 75 are accepted; any other number leaves
					// FirstPageNumber unchanged, which matters below because a value of -1 there
					// makes the shape NotPrimitive.
					int shapeTypeId = (int)EnumStringConverter.adbd(value);
					if (shapeTypeId == 201 || shapeTypeId == 202 || shapeTypeId == 75)
					{
						pathData.FirstPageNumber = shapeTypeId;
						shape.cejb().rum().bzje(pathData.FirstPageNumber);
					}
				}
			}
			else if (name == StringTable.xjd(-301266304))
			{
				shape.AlternativeText = value;
			}
			else if (name == StringTable.xjd(-301429018))
			{
				pathData.HeaderText = value;
			}
			else if (name == StringTable.xjd(-301169985))
			{
				pathData.Title = value;
			}
			else if (name == StringTable.xjd(-301148967))
			{
				insetMode = value;
			}
			else if (name == StringTable.xjd(-301132915))
			{
				// On a group the two numbers set afhx and afhz and mark them as set with afia, and
				// at least two parts are needed. On a shape type they become the path coordinate
				// size used by BuildPath and by the width and height operands of guides.
				if (shape is Aspose.Cells.Drawing.GroupShape)
				{
					string[] parts = value.Split(',');
					Aspose.Cells.Drawing.GroupShape group = (Aspose.Cells.Drawing.GroupShape)shape;
					if (parts.Length > 1)
					{
						group.cdsv().afhx = EnumStringConverter.adbk(parts[0]);
						group.cdsv().afhz = EnumStringConverter.adbk(parts[1]);
						group.cdsv().afia = true;
					}
				}
				else if (isShapeType)
				{
					string[] parts = value.Split(',');
					if (parts.Length > 1)
					{
						pathData.HorizontalResolution = EnumStringConverter.adbk(parts[0]);
						pathData.VerticalResolution = EnumStringConverter.adbk(parts[1]);
					}
				}
			}
			else if (name == StringTable.xjd(-301133035))
			{
				pathData.Author = value;
			}
			else if (name == StringTable.xjd(-301148983))
			{
				arcSize = value.Trim();
			}
			else if (name == StringTable.xjd(-301170001))
			{
				pathData.Subject = value;
			}
			else if (name == StringTable.xjd(-301167591))
			{
				// On a group each origin part is applied only when non-empty, so ",300" changes
				// only afhy, while afia is set even when both parts are empty. On a shape type
				// both parts are required.
				if (shape is Aspose.Cells.Drawing.GroupShape)
				{
					string[] parts = value.Split(',');
					Aspose.Cells.Drawing.GroupShape group = (Aspose.Cells.Drawing.GroupShape)shape;
					if (!string.IsNullOrEmpty(parts[0]))
					{
						group.cdsv().afhw = EnumStringConverter.adbk(parts[0]);
					}
					if (parts.Length > 1 && !string.IsNullOrEmpty(parts[1]))
					{
						group.cdsv().afhy = EnumStringConverter.adbk(parts[1]);
					}
					group.cdsv().afia = true;
				}
				else if (isShapeType)
				{
					string[] parts = value.Split(',');
					if (parts.Length > 1)
					{
						pathData.RowIndex = EnumStringConverter.adbk(parts[0]);
						pathData.ColumnIndex = EnumStringConverter.adbk(parts[1]);
					}
				}
			}
			else if (name == StringTable.xjd(-301208447))
			{
				// The style string can position, rotate, flip and hide the shape; see ApplyStyle.
				ApplyStyle(value, shape);
			}
			else if (name == StringTable.xjd(-301133030))
			{
				pathData.SheetName = value;
			}
			else if (name == StringTable.xjd(-301170019))
			{
				pathData.Keywords = value;
			}
			else if (name == StringTable.xjd(-301153035))
			{
				shape.RelativeToOriginalPictureSize = EnumStringConverter.IsTrueFlag(value);
			}
			else if (name == StringTable.xjd(-301149125))
			{
				// The presence of this attribute marks the shape NotPrimitive whatever its value.
				shape.AutoShapeType = Aspose.Cells.Drawing.AutoShapeType.NotPrimitive;
			}
		}
		// Everything in this block applies to real shapes only; shape types just fill pathData and
		// are finished by the caller.
		if (!isShapeType)
		{
			switch (shape.MsoDrawingType)
			{
			case Aspose.Cells.Drawing.MsoDrawingType.Line:
			case Aspose.Cells.Drawing.MsoDrawingType.Rectangle:
			case Aspose.Cells.Drawing.MsoDrawingType.TextBox:
				// For lines, rectangles and text boxes without the inset attribute the id becomes
				// the shape name and both ids are dropped, so the numbering steps below are
				// skipped for them.
				if (insetMode == null)
				{
					if (shape.cegq.byas != null)
					{
						shape.ceia(shape.cegq.byas);
					}
					shape.cegq.byas = null;
					shape.cegq.byat = null;
				}
				break;
			}
			if (shape.cegq.byas != null && shape.MsoDrawingType != Aspose.Cells.Drawing.MsoDrawingType.OleObject)
			{
				// An id with no spid whose first character is '\0' and second is 's' carries a
				// number in its trailing digits; that number raises the counters read through
				// bzjg() and bupa() when it exceeds them.
				if (shape.cegq.byat == null && !string.IsNullOrEmpty(shape.cegq.byas) && shape.cegq.byas.Length > 1 && shape.cegq.byas[0] == '\0' && shape.cegq.byas[1] == 's')
				{
					int id = EnumStringConverter.ParseTrailingDigits(shape.cegq.byas, -1);
					if (shape.cejb().rum().bzjg() < id)
					{
						shape.cejb().rum().bzjg(id);
					}
					if (id > shape.ceiy().cekw().nse().bupa())
					{
						shape.ceiy().cekw().nse().buoz(id);
					}
				}
				// A shape for which ceid() is true is named from its id when it has a spid or an
				// id that does not start with '\0'.
				if (shape.ceid() && (shape.cegq.byat != null || (!string.IsNullOrEmpty(shape.cegq.byas) && shape.cegq.byas[0] != '\0')))
				{
					shape.ceia(shape.cegq.byas);
				}
			}
			// The spid's trailing digits raise the nse() counter in the same way; for an OLE
			// object with an id, the value is also handed to cegu.rum().bzjg when it exceeds
			// cehy().
			if (shape.cegq.byat != null)
			{
				int spid = EnumStringConverter.ParseTrailingDigits(shape.cegq.byat, -1);
				if (spid > shape.ceiy().cekw().nse().bupa())
				{
					if (shape.MsoDrawingType == Aspose.Cells.Drawing.MsoDrawingType.OleObject && shape.cegq.byas != null && spid > shape.cehy())
					{
						shape.cegu.rum().bzjg(spid);
					}
					shape.ceiy().cekw().nse().buoz(spid);
				}
			}
			// Fill and stroke come from pathData after all attributes, including those of a
			// referenced type, have been read.
			ApplyFillAndLine(shape, pathData);
			// Unless the path string is exactly the empty string, a shape whose type number is
			// still -1 is marked NotPrimitive; the geometry itself also needs a non-empty path and
			// the custom-path flag.
			if (pathData.FooterText != string.Empty)
			{
				if (pathData.FirstPageNumber == -1)
				{
					shape.AutoShapeType = Aspose.Cells.Drawing.AutoShapeType.NotPrimitive;
				}
				int[] adjustValues = null;
				// Adjust values come from a comma list, and parts that DoubleFormatter.stv rejects
				// become 0 so positions are kept: with "5400,x" and x rejected, adjustValues is
				// [5400, 0].
				if (pathData.HeaderText != null && pathData.HeaderText != string.Empty)
				{
					string[] parts = pathData.HeaderText.Split(',');
					int count = parts.Length;
					adjustValues = new int[count];
					for (int j = 0; j < count; j++)
					{
						if (DoubleFormatter.stv(parts[j]))
						{
							adjustValues[j] = EnumStringConverter.adbk(parts[j]);
						}
						else
						{
							adjustValues[j] = 0;
						}
					}
				}
				// Geometry is rebuilt only when CreateShape flagged the shape with hasCustomPath.
				// Guides are evaluated first because path coordinates may refer to their results
				// by index.
				if (pathData.FooterText != null && pathData.FooterText != string.Empty && hasCustomPath)
				{
					int[] guideValues = EvaluateGuides(shape, adjustValues, pathData);
					Aspose.Cells.Drawing.CustomGeometry customGeometry = new Aspose.Cells.Drawing.CustomGeometry(shape);
					shape.ceia((Aspose.Cells.Drawing.Geometry)customGeometry);
					BuildPath(customGeometry, pathData, guideValues);
				}
			}
		}
		switch (shape.MsoDrawingType)
		{
		case Aspose.Cells.Drawing.MsoDrawingType.Picture:
			break;
		case Aspose.Cells.Drawing.MsoDrawingType.OleObject:
			break;
		default:
			// Every type except pictures and OLE objects gets IsAutoMargin from the inset
			// attribute: true only for the one matching value and false otherwise, including when
			// the attribute is absent.
			if (insetMode != StringTable.xjd(-301210936))
			{
				shape.TextBody.TextAlignment.IsAutoMargin = false;
			}
			else
			{
				shape.TextBody.TextAlignment.IsAutoMargin = true;
			}
			break;
		}
		// The arc fraction is scaled by 100000 and truncated, so if afk.sop gives 0.25 the adjust
		// is 25000; the number is appended to the formula prefix and stored as an adjust guide.
		if (arcSize != null && shape.AutoShapeType == Aspose.Cells.Drawing.AutoShapeType.RoundedRectangle)
		{
			int adjust = (int)(afk.sop(arcSize) * 100000.0);
			string formula = StringTable.xjd(-301428996) + NumberFormatter.aped(adjust);
			Aspose.Cells.Drawing.ShapeGuide guide = new Aspose.Cells.Drawing.ShapeGuide(StringTable.xjd(-301429018), formula);
			shape.Geometry.ShapeAdjustValues.celm(guide);
		}
		// Runs after the attribute loop, so it overrides any position set by the style. The first
		// two comma parts of from and to are converted with ParseLength and the dpi field; values
		// of 10, 20 and 110, 70 place the shape at 10, 20 with width 100 and height 50. Fewer than
		// two parts in either leaves the position alone.
		if (from != null && to != null)
		{
			int left = 0;
			int top = 0;
			int right = 0;
			int bottom = 0;
			string[] fromParts = from.Split(',');
			string[] toParts = to.Split(',');
			if (fromParts.Length > 1 && toParts.Length > 1)
			{
				left = (int)UnitConverter3.ParseLength(fromParts[0], StringTable.xjd(-301252980), dpi);
				top = (int)UnitConverter3.ParseLength(fromParts[1], StringTable.xjd(-301252980), dpi);
				right = (int)UnitConverter3.ParseLength(toParts[0], StringTable.xjd(-301252980), dpi);
				bottom = (int)UnitConverter3.ParseLength(toParts[1], StringTable.xjd(-301252980), dpi);
				SetAbsolutePosition(shape, left, top, right - left, bottom - top);
			}
		}
	}

	/// <summary>
	/// Decides what shape object an element becomes. When client data is present it names an object
	/// type: comments reuse the existing comment shape at the given row and column, pictures go to
	/// CreatePictureOrOle, and control types replace drawingType. Without client data, an Unknown
	/// element becomes a text box, a picture or OLE object, CellsDrawing or Rectangle, depending on
	/// its children and path attribute. A null return means the element produces no shape.
	/// </summary>
	private Aspose.Cells.Drawing.Shape CreateShape(NamedValueNode element, Aspose.Cells.Drawing.MsoDrawingType drawingType, Aspose.Cells.Drawing.AutoShapeType autoShapeType)
	{
		// Computed before drawingType is rewritten, so only elements that arrived with a fixed
		// type have their fill cleared after creation.
		bool clearFill = drawingType != Aspose.Cells.Drawing.MsoDrawingType.Unknown;
		Aspose.Cells.Drawing.Shape shape = null;
		_ = sheetContext.mac.ciys;
		NamedValueNode clientData = DocumentHelpers.FindElement(element, StringTable.xjd(-301253182));
		if (clientData != null)
		{
			string objectType = DocumentHelpers.GetAttributeValue(clientData, StringTable.xjd(-301169947));
			if (objectType == StringTable.xjd(-301224219))
			{
				NamedValueNode rowNode = DocumentHelpers.FindElement(clientData, StringTable.xjd(-301248549));
				NamedValueNode columnNode = DocumentHelpers.FindElement(clientData, StringTable.xjd(-301353024));
				// Both the row and column children must exist and serialize to text, and the first
				// comment on that cell supplies the shape. If none matches, shape stays null and
				// creation falls through to drawingType.
				if (rowNode != null && columnNode != null)
				{
					string rowText = DocumentHelpers.Serialize(rowNode);
					string columnText = DocumentHelpers.Serialize(columnNode);
					if (rowText != null && columnText != null)
					{
						int row = EnumStringConverter.adbk(rowText);
						int column = EnumStringConverter.adbk(columnText);
						Aspose.Cells.CommentCollection comments = sheetContext.mac.ciym;
						int count = comments.Count;
						for (int i = 0; i < count; i++)
						{
							Aspose.Cells.Comment comment = comments[i];
							if (comment.Row == row && comment.Column == column)
							{
								shape = comment.CommentShape;
								break;
							}
						}
					}
				}
			}
			else if (objectType == StringTable.xjd(-301168905))
			{
				shape = CreatePictureOrOle(element);
			}
			else if (objectType == StringTable.xjd(-301401288))
			{
				drawingType = Aspose.Cells.Drawing.MsoDrawingType.CheckBox;
			}
			else if (objectType == StringTable.xjd(-301379226))
			{
				drawingType = Aspose.Cells.Drawing.MsoDrawingType.Label;
			}
			else if (objectType == StringTable.xjd(-301379123))
			{
				drawingType = Aspose.Cells.Drawing.MsoDrawingType.Button;
			}
			else if (objectType == StringTable.xjd(-301170582))
			{
				drawingType = Aspose.Cells.Drawing.MsoDrawingType.DialogBox;
			}
			else if (objectType == StringTable.xjd(-301103575))
			{
				drawingType = Aspose.Cells.Drawing.MsoDrawingType.ComboBox;
			}
			else if (objectType == StringTable.xjd(-301103384))
			{
				drawingType = Aspose.Cells.Drawing.MsoDrawingType.Spinner;
			}
			else if (objectType == StringTable.xjd(-301103402))
			{
				drawingType = Aspose.Cells.Drawing.MsoDrawingType.ListBox;
			}
			else if (objectType == StringTable.xjd(-301103609))
			{
				drawingType = Aspose.Cells.Drawing.MsoDrawingType.RadioButton;
			}
			else if (objectType == StringTable.xjd(-301103421))
			{
				drawingType = Aspose.Cells.Drawing.MsoDrawingType.GroupBox;
			}
			else if (objectType == StringTable.xjd(-301103363))
			{
				drawingType = Aspose.Cells.Drawing.MsoDrawingType.ScrollBar;
			}
			else if (objectType == StringTable.xjd(-301170587))
			{
				// This object type allows custom geometry and becomes a TextBox only when a text
				// box child exists; otherwise drawingType stays as passed.
				hasCustomPath = true;
				clientData = DocumentHelpers.FindElement(element, StringTable.xjd(-301149148));
				if (clientData != null)
				{
					drawingType = Aspose.Cells.Drawing.MsoDrawingType.TextBox;
				}
			}
			else if (objectType == StringTable.xjd(-301149137))
			{
				// This object type turns only a CellsDrawing element into a rounded rectangle.
				if (drawingType == Aspose.Cells.Drawing.MsoDrawingType.CellsDrawing)
				{
					autoShapeType = Aspose.Cells.Drawing.AutoShapeType.RoundedRectangle;
				}
			}
		}
		else if (drawingType == Aspose.Cells.Drawing.MsoDrawingType.Unknown)
		{
			// No client data and no fixed type: a text box child takes precedence, then an image
			// data child makes a picture or OLE object with custom geometry switched off, then the
			// path attribute selects CellsDrawing, and Rectangle is the fallback.
			hasCustomPath = true;
			string path = element.GetAttributeValueOrDefault(StringTable.xjd(-301149125), null);
			clientData = DocumentHelpers.FindElement(element, StringTable.xjd(-301149148));
			if (clientData != null)
			{
				drawingType = Aspose.Cells.Drawing.MsoDrawingType.TextBox;
			}
			else
			{
				if (DocumentHelpers.FindElement(element, StringTable.xjd(-301253166)) != null)
				{
					hasCustomPath = false;
					return CreatePictureOrOle(element);
				}
				if (path != null)
				{
					drawingType = Aspose.Cells.Drawing.MsoDrawingType.CellsDrawing;
				}
				else
				{
					drawingType = Aspose.Cells.Drawing.MsoDrawingType.Rectangle;
				}
			}
		}
		// A reused comment or picture gets a fresh CopyInfo here; newly created shapes get theirs
		// inside CreateShapeOfType.
		if (shape != null)
		{
			shape.cegq = new CopyInfo();
		}
		else if (drawingType != Aspose.Cells.Drawing.MsoDrawingType.Unknown)
		{
			// The control flag follows the descriptor type, so a ControlShapeInfo descriptor makes
			// CreateShapeOfType attach it to the shape.
			shape = CreateShapeOfType(drawingType, autoShapeType, currentFile != null && currentFile is ControlShapeInfo);
			if (shape == null)
			{
				return null;
			}
			if (clearFill)
			{
				shape.Fill.FillType = Aspose.Cells.Drawing.FillType.None;
			}
		}
		return shape;
	}

	/// <summary>
	/// Adds a shape of the given type, honouring the load data filter, and returns null when the
	/// filter suppresses it. On a chart sheet with at least one chart, the first chart's shapes are
	/// used. When a ShapeInfo with a recorded shape is current, the new shape takes the recorded
	/// one's place through cekz and ceku. It then inherits the old shape's name, GroupShape
	/// membership via cegy, text, cegu data, printable and locked flags, ceht and ceiz value.
	/// </summary>
	private Aspose.Cells.Drawing.Shape CreateShapeOfType(Aspose.Cells.Drawing.MsoDrawingType drawingType, Aspose.Cells.Drawing.AutoShapeType autoShapeType, bool isControl)
	{
		Aspose.Cells.Drawing.ShapeCollection shapeCollection = sheetContext.mac.cjaw();
		if (sheetContext.mac.Type == Aspose.Cells.SheetType.Chart && sheetContext.mac.ciyl.Count > 0)
		{
			shapeCollection = sheetContext.mac.ciyl[0].Shapes;
		}
		// The collection size before the new shape is added, passed to cekz when the new shape
		// replaces a recorded one.
		int count = shapeCollection.Count;
		Aspose.Cells.Drawing.Shape shape;
		if (isControl && drawingType == Aspose.Cells.Drawing.MsoDrawingType.Picture)
		{
			// A control picture is dropped only when pictures are filtered out and
			// ShapeCollection.ceku returns true for this filter; otherwise it is created with the
			// Picture filter forced and flagged through cedw(true).
			if ((loadContext.DataFilter & Aspose.Cells.LoadDataFilterOptions.Picture) == 0 && Aspose.Cells.Drawing.ShapeCollection.ceku(loadContext.DataFilter))
			{
				shape = null;
			}
			else
			{
				shape = shapeCollection.ceku(Aspose.Cells.Drawing.MsoDrawingType.Picture, autoShapeType, Aspose.Cells.LoadDataFilterOptions.Picture);
				((Aspose.Cells.Drawing.Picture)shape).cedw(true);
			}
		}
		else
		{
			shape = shapeCollection.ceku(drawingType, autoShapeType, loadContext.DataFilter);
		}
		if (shape == null)
		{
			return null;
		}
		shape.cegq = new CopyInfo();
		if (currentShapeInfo != null && currentShapeInfo.bocw != null)
		{
			shapeCollection.cekz(count);
			Aspose.Cells.Drawing.Shape replacedShape = currentShapeInfo.bocw;
			// The recorded name is carried over only when ceid() is false for the old shape.
			if (!replacedShape.ceid())
			{
				shape.ceia(replacedShape.Name);
			}
			shapeCollection.cekz(currentShapeInfo.bocw);
			shapeCollection.ceku(currentShapeInfo.bobe, shape);
			if (replacedShape.cegy is Aspose.Cells.Drawing.GroupShape groupShape)
			{
				groupShape.cdsv(shape);
			}
			Aspose.Cells.CopyOptions copyOptions = new Aspose.Cells.CopyOptions(default(CopyMode));
			if (replacedShape.cehm != null)
			{
				shape.TextBody.ceqr(replacedShape.TextBody, copyOptions);
			}
			shape.cegu.rul().bcud(replacedShape.cegu.rul());
			// IsPrintable is copied for every type that ArcMath.apff rejects, while IsLocked and
			// ceht are always copied.
			if (!ArcMath.apff(shape.MsoDrawingType))
			{
				shape.IsPrintable = replacedShape.IsPrintable;
			}
			shape.IsLocked = replacedShape.IsLocked;
			shape.ceht = replacedShape.ceht;
			// If the collection's ceky value equals the new shape's ceiz, ceky is lowered by one
			// before the shape takes the old shape's ceiz.
			if (shapeCollection.ceky() == shape.ceiz())
			{
				shapeCollection.ceku(shapeCollection.ceky() - 1);
			}
			shape.ceia(replacedShape.ceiz());
		}
		// Control shapes keep their descriptor in cehp and are unlocked when its ygf flag is
		// false.
		if (isControl)
		{
			shape.cehp = (ControlShapeInfo)currentFile;
			if (!shape.cehp.ygf)
			{
				shape.IsLocked = false;
			}
		}
		return shape;
	}

	/// <summary>
	/// Null relation ids and ids the map cannot resolve both give null, which callers treat as
	/// having no image.
	/// </summary>
	private string ResolveTarget(string relationId)
	{
		if (relationId != null)
		{
			FilePathInfo info = ChartBindingResolver.bajw(relationships, relationId);
			if (info != null)
			{
				return info.resolvedPath;
			}
		}
		return null;
	}

	/// <summary>
	/// Drops the first two characters of path and adds the package prefix to form the archive key,
	/// so path needs at least two characters or Substring throws. The key is recorded in Bindings
	/// before the bytes are read.
	/// </summary>
	private byte[] ReadPartBytes(string path)
	{
		string key = StringTable.xjd(-301090152) + path.Substring(2);
		loadContext.Bindings[key] = string.Empty;
		return PackageEntryHelper.ReadEntryBytesByName(archive, key, false);
	}

	/// <summary>
	/// Fills an OLE object from its entry after the walk. When imagePath is set, the preview image
	/// is added to the workbook's image store and its 1-based index (aivl result plus one) is
	/// recorded. The payload named by MimeType is read the same way, and a missing file name is
	/// taken from the payload path. Linked and embedded entries differ in which fields are applied.
	/// </summary>
	private void LoadOleObject(DataSourceEntry entry, string imagePath)
	{
		Aspose.Cells.Drawing.OleObject oleObject = entry.acwf;
		byte[] imageData = null;
		if (imagePath != null)
		{
			string key = StringTable.xjd(-301090152) + imagePath.Substring(2);
			imageData = PackageEntryHelper.ReadEntryBytesByName(archive, key, false);
			int imageIndex = loadContext.SourceWorkbook.Worksheets.cjfz().aivl(imageData, null) + 1;
			oleObject.cebh(imageIndex);
			loadContext.Bindings[key] = string.Empty;
		}
		if (!string.IsNullOrEmpty(entry.MimeType))
		{
			string objectPath = entry.MimeType;
			objectPath = StringTable.xjd(-301090152) + objectPath.Substring(2);
			byte[] objectData = PackageEntryHelper.ReadEntryBytesByName(archive, objectPath, false);
			oleObject.cebh(objectData);
			if (!oleObject.cebs())
			{
				oleObject.cebk(System.IO.Path.GetFileName(objectPath));
			}
		}
		// An entry with acvz is applied through cebo plus AutoUpdate; otherwise IsLink comes from
		// acwd, and cebj is applied only when acwe exists.
		if (entry.acvz != null)
		{
			oleObject.cebo(entry.acvz);
			oleObject.AutoUpdate = entry.acwa;
		}
		else
		{
			oleObject.IsLink = entry.acwd;
			if (entry.acwe != null)
			{
				oleObject.cebj(entry.acwe);
			}
		}
		if (entry.acvy != null)
		{
			oleObject.ProgID = entry.acvy;
		}
		// The id becomes the name when it is non-empty and does not start with '\0'.
		if (oleObject.cegq != null && !string.IsNullOrEmpty(oleObject.cegq.byas) && oleObject.cegq.byas[0] != '\0')
		{
			oleObject.ceia(oleObject.cegq.byas);
		}
		oleObject.cebk(entry.acwb);
		oleObject.AutoLoad = entry.acwc;
	}

	/// <summary>
	/// Makes a picture or OLE object for the current element, or returns null when nothing should
	/// be created. A ShapeInfo with bobk keeps its shape and just receives the element's ids. The
	/// image path comes from the descriptor's Extension or, failing that, from the relation
	/// attribute on the image data child. OLE descriptors reuse or create an OleObject and other
	/// descriptors create a Picture; in both cases target and path are queued for FinishImport.
	/// </summary>
	[BoolFlagAttribute(true)]
	private Aspose.Cells.Drawing.Shape CreatePictureOrOle(NamedValueNode element)
	{
		if (currentShapeInfo != null && currentShapeInfo.bobk != null)
		{
			currentShapeInfo.bocw.cegq.byas = currentId;
			currentShapeInfo.bocw.cegq.byat = currentSpid;
			return null;
		}
		string path = null;
		if (currentFile != null)
		{
			path = currentFile.Extension;
		}
		if (path == null)
		{
			string relationId = null;
			NamedValueNode imageData = DocumentHelpers.FindElement(element, StringTable.xjd(-301253166));
			if (imageData != null)
			{
				relationId = DocumentHelpers.GetAttributeValue(imageData, StringTable.xjd(-301153067));
			}
			path = ResolveTarget(relationId);
		}
		// OLE branch, gated by the OleObject bit of the load data filter.
		if (currentFile is DataSourceEntry)
		{
			if ((loadContext.DataFilter & Aspose.Cells.LoadDataFilterOptions.OleObject) == 0)
			{
				return null;
			}
			if (path != null)
			{
				loadContext.Bindings[path] = string.Empty;
			}
			DataSourceEntry entry = (DataSourceEntry)currentFile;
			Aspose.Cells.Drawing.Shape shape = entry.acwf;
			// Three cases: with no existing shape one is created; an existing shape with
			// ParseOnDemand off is reused and queued again; an existing shape with ParseOnDemand
			// on is only unhidden and not queued.
			if (shape == null || !loadContext.ParseOnDemand)
			{
				if (shape == null || loadContext.ParseOnDemand)
				{
					shape = CreateShapeOfType(Aspose.Cells.Drawing.MsoDrawingType.OleObject, Aspose.Cells.Drawing.AutoShapeType.Unknown, false);
				}
				shape.IsHidden = false;
				Aspose.Cells.Drawing.OleObject oleObject = (Aspose.Cells.Drawing.OleObject)shape;
				if (!string.IsNullOrEmpty(entry.MimeType))
				{
					string key = entry.MimeType;
					key = StringTable.xjd(-301090152) + key.Substring(2);
					loadContext.Bindings[key] = string.Empty;
					// A payload path missing from the archive ends the branch with null, before
					// the entry is queued.
					if (archive.GetEntry(key) == null)
					{
						return null;
					}
				}
				entry.acwf = oleObject;
				// Queued with a possibly null path, which LoadOleObject accepts.
				pendingImages.Add(entry);
				pendingImages.Add(path);
			}
			else
			{
				shape.IsHidden = false;
			}
			return shape;
		}
		bool isControl = currentFile != null && currentFile is ControlShapeInfo;
		// Pictures are skipped when the Picture filter bit is clear, unless the descriptor is a
		// control and ShapeCollection.ceku returns false for the filter.
		if ((loadContext.DataFilter & Aspose.Cells.LoadDataFilterOptions.Picture) == 0 && (!isControl || Aspose.Cells.Drawing.ShapeCollection.ceku(loadContext.DataFilter)))
		{
			return null;
		}
		int id = -1;
		int spid = -1;
		if (currentId != null)
		{
			id = EnumStringConverter.ParseTrailingDigits(currentId, -1);
		}
		if (currentSpid != null)
		{
			spid = EnumStringConverter.ParseTrailingDigits(currentSpid, -1);
		}
		// When both id and spid parse to -1, which is also their value when the attribute is
		// absent, no picture is made.
		if (id == -1 && spid == -1)
		{
			return null;
		}
		if (path != null)
		{
			loadContext.Bindings[path] = string.Empty;
			Aspose.Cells.Drawing.Shape picture = CreateShapeOfType(Aspose.Cells.Drawing.MsoDrawingType.Picture, Aspose.Cells.Drawing.AutoShapeType.Unknown, isControl);
			// A picture with no recorded ShapeInfo is placed FreeFloating.
			if (currentShapeInfo == null)
			{
				picture.ceia(Aspose.Cells.Drawing.PlacementType.FreeFloating);
			}
			pendingImages.Add(picture);
			pendingImages.Add(path);
			return picture;
		}
		return null;
	}

	/// <summary>
	/// Parses a style string of name:value pairs separated by semicolons. Position and size are
	/// collected and applied together after the loop. width starts at -1, so the shape is
	/// positioned only when a width was declared and both sizes are non-negative, and never while a
	/// ShapeInfo is current. Other names set sort order, visibility, rotation, text anchoring and
	/// flips directly.
	/// </summary>
	private void ApplyStyle(string style, Aspose.Cells.Drawing.Shape shape)
	{
		int left = 0;
		int top = 0;
		int width = -1;
		int height = 0;
		foreach (string declaration in style.Split(';'))
		{
			string[] pair = declaration.Split(':');
			// A declaration without exactly one colon is ignored, so a value that itself contains
			// a colon is dropped.
			if (pair.Length != 2)
			{
				continue;
			}
			string name = pair[0].Trim();
			// Two alternative names feed each of left and top, and a repeated name overwrites the
			// earlier value.
			if (name == StringTable.xjd(-301364575) || name == StringTable.xjd(-301256308))
			{
				left = (int)UnitConverter3.ParseLength(pair[1], StringTable.xjd(-301252980), dpi);
			}
			else if (name == StringTable.xjd(-301364578) || name == StringTable.xjd(-301256273))
			{
				top = (int)UnitConverter3.ParseLength(pair[1], StringTable.xjd(-301252980), dpi);
			}
			else if (name == StringTable.xjd(-301208695))
			{
				width = (int)UnitConverter3.ParseLength(pair[1], StringTable.xjd(-301252980), dpi);
			}
			else if (name == StringTable.xjd(-301208699))
			{
				height = (int)UnitConverter3.ParseLength(pair[1], StringTable.xjd(-301252980), dpi);
			}
			else if (name == StringTable.xjd(-301265948))
			{
				try
				{
					// Any exception from parsing or assigning is swallowed, leaving SortOrder as
					// it was.
					shape.cegq.SortOrder = EnumStringConverter.adbk(pair[1]);
				}
				catch
				{
				}
			}
			else if (name == StringTable.xjd(-301333567))
			{
				// Kept in the field for ApplyClientProperty. One value makes a comment visible and
				// another hides any other shape; nothing in this method unhides a shape.
				visibility = pair[1].Trim();
				if (shape.MsoDrawingType == Aspose.Cells.Drawing.MsoDrawingType.Comment)
				{
					if (visibility.Equals(StringTable.xjd(-301208570)))
					{
						((Aspose.Cells.Drawing.CommentShape)shape).cdji().IsVisible = true;
					}
				}
				else if (visibility.Equals(StringTable.xjd(-301208464)))
				{
					shape.IsHidden = true;
				}
			}
			else if (name == StringTable.xjd(-301133590))
			{
				// A one-character unit suffix or a two-character one is stripped before the angle
				// is parsed with adbd.
				if (pair[1].EndsWith(StringTable.xjd(-301285976)))
				{
					pair[1] = pair[1].Substring(0, pair[1].Length - 1);
				}
				else if (pair[1].EndsWith(StringTable.xjd(-301149062)))
				{
					pair[1] = pair[1].Substring(0, pair[1].Length - 2);
				}
				shape.RotationAngle = EnumStringConverter.adbd(pair[1]);
			}
			else if (name == StringTable.xjd(-301149162))
			{
				// Three anchor values map to Top, Bottom and Center; any other value leaves the
				// alignment alone.
				string anchorValue = pair[1];
				if (anchorValue == StringTable.xjd(-301364578))
				{
					shape.cejz().cesi(Aspose.Cells.TextAlignmentType.Top);
				}
				else if (anchorValue == StringTable.xjd(-301364608))
				{
					shape.cejz().cesi(Aspose.Cells.TextAlignmentType.Bottom);
				}
				else if (anchorValue == StringTable.xjd(-301253055))
				{
					shape.cejz().cesi(Aspose.Cells.TextAlignmentType.Center);
				}
			}
			else if (name == StringTable.xjd(-301159927))
			{
				// One value flips horizontally, one vertically, and two alternatives flip both
				// ways.
				string flip = pair[1];
				if (flip == StringTable.xjd(-301208323))
				{
					shape.IsFlippedHorizontally = true;
				}
				else if (flip == StringTable.xjd(-301255337))
				{
					shape.IsFlippedVertically = true;
				}
				else if (flip == StringTable.xjd(-301149071) || flip == StringTable.xjd(-301149080))
				{
					shape.IsFlippedHorizontally = true;
					shape.IsFlippedVertically = true;
				}
			}
		}
		if (currentShapeInfo == null && width >= 0 && height >= 0)
		{
			SetAbsolutePosition(shape, left, top, width, height);
		}
	}

	/// <summary>
	/// When cejd() is true the shape is positioned inside a chart: left and top become fractions of
	/// the chart object's two ceiq sizes, and width and height are stored unscaled. For example,
	/// left 250 over a size of 1000 passes 0.25 to FractionToFourThousandths. Other shapes get a
	/// FreeFloating placement with the four values as doubles.
	/// </summary>
	private void SetAbsolutePosition(Aspose.Cells.Drawing.Shape shape, int left, int top, int width, int height)
	{
		if (shape.cejd())
		{
			Aspose.Cells.Drawing.Shape chartObject = ((Aspose.Cells.Charts.Chart)shape.cegt.celc()).ChartObject;
			shape.ceis().bcuf(Aspose.Cells.Drawing.PlacementType.Move);
			shape.ceis().bcug(UnitConverter3.FractionToFourThousandths((double)left / (double)chartObject.ceiq(true)));
			shape.ceis().bcuf(UnitConverter3.FractionToFourThousandths((double)top / (double)chartObject.ceiq(false)));
			shape.ceis().bcuk(width);
			shape.ceis().bcuj(height);
		}
		else
		{
			shape.ceia(Aspose.Cells.Drawing.PlacementType.FreeFloating, false, (double)left, (double)top, (double)width, (double)height);
		}
	}

	/// <summary>
	/// Fills are left alone when the shape is not filled or already has a gradient; IsFilled may
	/// have been cleared by ApplyFillAndLine, which runs earlier while attributes are applied.
	/// </summary>
	private void ApplyFill(NamedValueNode element, Aspose.Cells.Drawing.Shape shape)
	{
		if (!shape.IsFilled || shape.Fill.FillType == Aspose.Cells.Drawing.FillType.Gradient)
		{
			return;
		}
		foreach (TextAttribute attribute in element.Attributes())
		{
			string name = attribute.bcpg;
			string value = attribute.bcph;
			if (name.Equals(StringTable.xjd(-301321658)))
			{
				if (!shape.IsFilled)
				{
					continue;
				}
				double opacity = ParseOpacity(value);
				// ParseOpacity returns -1 on failure, so only a parsed value changes anything; a
				// fill still at the default type becomes Solid first.
				if (!(opacity > -1.0))
				{
					continue;
				}
				if (shape.Fill.FillType == default(Aspose.Cells.Drawing.FillType))
				{
					shape.Fill.FillType = Aspose.Cells.Drawing.FillType.Solid;
				}
				shape.Fill.cdqv(opacity);
			}
			else if (name.Equals(StringTable.xjd(-301153067)))
			{
				// An image relation is queued against the pattern fill when the fill type is
				// Pattern and against the fill itself otherwise; FinishImport assigns the bytes to
				// cecm or ImageData accordingly.
				string path = ResolveTarget(value);
				if (path != null)
				{
					if (shape.Fill.FillType == Aspose.Cells.Drawing.FillType.Pattern)
					{
						pendingImages.Add(shape.Fill.PatternFill);
					}
					else
					{
						pendingImages.Add(shape.Fill);
					}
					pendingImages.Add(path);
				}
			}
		}
	}

	/// <summary>
	/// A value ending in the one-character suffix is a fixed-point number in 65536ths, so 32768
	/// with the suffix gives 0.5; other values are parsed as doubles. Any exception yields -1, the
	/// failure marker that ApplyFill tests for.
	/// </summary>
	private static double ParseOpacity(string value)
	{
		try
		{
			if (value.EndsWith(StringTable.xjd(-301285976)))
			{
				value = value.Substring(0, value.Length - 1);
				return EnumStringConverter.adbk(value) / 65536.0;
			}
			return EnumStringConverter.adbd(value);
		}
		catch
		{
			return -1.0;
		}
	}

	/// <summary>
	/// Dispatches child elements to their handlers in document order. pathData is non-null only
	/// when the children belong to a referenced shape type, which is why formulas take effect only
	/// through a shape type.
	/// </summary>
	private void ImportChildren(NamedValueNode element, Aspose.Cells.Drawing.Shape shape, PageSetupData pathData)
	{
		for (Node node = element.bcpq(); node != null; node = node.bcps())
		{
			if (!(node is NamedValueNode))
			{
				continue;
			}
			NamedValueNode child = (NamedValueNode)node;
			string name = child.bcpg;
			if (name == StringTable.xjd(-301252996))
			{
				ApplyFill(child, shape);
			}
			else if (name == StringTable.xjd(-301153064))
			{
				ApplyLock(child, shape);
			}
			else if (name == StringTable.xjd(-301311876))
			{
				ApplyShadow(child, shape);
			}
			else if (name == StringTable.xjd(-301286145))
			{
				ApplyStroke(child, shape);
			}
			else if (name == StringTable.xjd(-301253166))
			{
				ApplyImageData(child, shape);
			}
			else if (name == StringTable.xjd(-301253182))
			{
				ApplyClientData(child, shape);
			}
			else if (name == StringTable.xjd(-301149148))
			{
				// The text box handler also needs the client data element, which is looked up
				// under the parent rather than passed in, so its alignment is available whichever
				// child comes first.
				NamedValueNode clientData = DocumentHelpers.FindElement(element, StringTable.xjd(-301253182));
				ApplyTextBox(child, clientData, shape);
			}
			else if (name == StringTable.xjd(-301149081))
			{
				ApplySignatureLine(child, shape);
			}
			else if (name == StringTable.xjd(-301361745))
			{
				ImportFormulas(child, shape, pathData);
			}
		}
	}

	/// <summary>
	/// Replaces the guide list with one VmlShapeGuide per element child. The guide's name is read
	/// from the attribute whose name is the prefix followed by the running index, so the third
	/// child looks for the prefix plus 2, and its formula comes from a fixed attribute. Indexes
	/// count only element children, matching the guide references that ParseIndexed resolves.
	/// </summary>
	private void ImportFormulas(NamedValueNode element, Aspose.Cells.Drawing.Shape shape, PageSetupData pathData)
	{
		if (pathData == null)
		{
			return;
		}
		int index = 0;
		pathData.Items.Clear();
		for (Node node = element.bcpq(); node != null; node = node.bcps())
		{
			if (node is NamedValueNode)
			{
				NamedValueNode child = (NamedValueNode)node;
				string name = child.GetAttributeValue(StringTable.xjd(-301409993) + NumberFormatter.aped(index));
				string formula = child.GetAttributeValue(StringTable.xjd(-301133532));
				pathData.Items.Add(new Aspose.Cells.Drawing.VmlShapeGuide(name, formula));
				index++;
			}
		}
	}

	/// <summary>
	/// Four shadow attributes are applied through shape.cejj(): an on flag through ParseBoolFlag
	/// with default false, a colour parsed against shape.ceja(), an opacity through adbh and a
	/// second flag through IsTrueFlag.
	/// </summary>
	private void ApplyShadow(NamedValueNode element, Aspose.Cells.Drawing.Shape shape)
	{
		CommentAnchor shadow = shape.cejj();
		foreach (TextAttribute attribute in element.Attributes())
		{
			string name = attribute.bcpg;
			if (name == StringTable.xjd(-301417433))
			{
				shadow.rzh(EnumStringConverter.ParseBoolFlag(attribute.bcph, false));
			}
			else if (name == StringTable.xjd(-301351487))
			{
				shadow.rzh(ParseColor(attribute.bcph, shape.ceja()));
			}
			else if (name == StringTable.xjd(-301321658))
			{
				shadow.rzh(EnumStringConverter.adbh(attribute.bcph));
			}
			else if (name == StringTable.xjd(-301170243))
			{
				shadow.rzi(EnumStringConverter.IsTrueFlag(attribute.bcph));
			}
		}
	}

	/// <summary>
	/// Builds a SignatureLine from attributes and attaches it as the picture's cedo; non-picture
	/// shapes are ignored. Instructions are applied after the loop and only when the flag attribute
	/// is true, so the two attributes can appear in either order.
	/// </summary>
	private void ApplySignatureLine(NamedValueNode element, Aspose.Cells.Drawing.Shape shape)
	{
		if (shape.MsoDrawingType != Aspose.Cells.Drawing.MsoDrawingType.Picture)
		{
			return;
		}
		Aspose.Cells.Drawing.SignatureLine signatureLine = new Aspose.Cells.Drawing.SignatureLine();
		bool hasInstructions = false;
		string instructions = null;
		foreach (TextAttribute attribute in element.Attributes())
		{
			string name = attribute.bcpg;
			if (name == StringTable.xjd(-301168806))
			{
				signatureLine.IsLine = EnumStringConverter.IsTrueFlag(attribute.bcph);
			}
			else if (name == StringTable.xjd(-301149109))
			{
				signatureLine.Signer = attribute.bcph;
			}
			else if (name == StringTable.xjd(-301168892))
			{
				signatureLine.ceny = attribute.bcph;
			}
			else if (name == StringTable.xjd(-301168778))
			{
				signatureLine.AllowComments = EnumStringConverter.IsTrueFlag(attribute.bcph);
			}
			else if (name == StringTable.xjd(-301125075))
			{
				signatureLine.cenq = attribute.bcph;
			}
			else if (name == StringTable.xjd(-301379500))
			{
				// Two attributes are passed through Base64Helper2.bvvb before being stored with
				// ceod and ceoe.
				signatureLine.ceod(Base64Helper2.bvvb(attribute.bcph));
			}
			else if (name == StringTable.xjd(-301168820))
			{
				signatureLine.ceoe(Base64Helper2.bvvb(attribute.bcph));
			}
			else if (name == StringTable.xjd(-301169473))
			{
				hasInstructions = EnumStringConverter.IsTrueFlag(attribute.bcph);
			}
			else if (name == StringTable.xjd(-301169530))
			{
				signatureLine.ShowSignedDate = EnumStringConverter.IsTrueFlag(attribute.bcph);
			}
			else if (name == StringTable.xjd(-301148739))
			{
				signatureLine.Title = attribute.bcph;
			}
			else if (name == StringTable.xjd(-301148762))
			{
				signatureLine.Email = attribute.bcph;
			}
			else if (name == StringTable.xjd(-301148797))
			{
				instructions = attribute.bcph;
			}
			else if (name == StringTable.xjd(-301148695))
			{
				signatureLine.cent = attribute.bcph;
			}
		}
		if (hasInstructions)
		{
			signatureLine.Instructions = instructions;
		}
		((Aspose.Cells.Drawing.Picture)shape).cedo = signatureLine;
	}

	/// <summary>
	/// Applies crops, two cdzi variants, grayscale, bi-level and gamma from the image data element,
	/// matching attributes by bcpo() rather than bcpg. One cdzi attribute is scaled by 65536 and
	/// truncated to an int, so 0.5 gives 32768; the other is passed as parsed.
	/// </summary>
	private void ApplyImageData(NamedValueNode element, Aspose.Cells.Drawing.Shape shape)
	{
		foreach (TextAttribute attribute in element.Attributes())
		{
			string name = attribute.bcpo();
			string value = attribute.bcph;
			if (name == StringTable.xjd(-301133491))
			{
				shape.FormatPicture.LeftCrop = afk.sop(value);
			}
			else if (name == StringTable.xjd(-301132098))
			{
				shape.FormatPicture.RightCrop = afk.sop(value);
			}
			else if (name == StringTable.xjd(-301133460))
			{
				shape.FormatPicture.TopCrop = afk.sop(value);
			}
			else if (name == StringTable.xjd(-301133474))
			{
				shape.FormatPicture.BottomCrop = afk.sop(value);
			}
			else if (name == StringTable.xjd(-301132114))
			{
				shape.FormatPicture.cdzi((int)(afk.sop(value) * 65536.0));
			}
			else if (name == StringTable.xjd(-301132133))
			{
				shape.FormatPicture.cdzi(afk.sop(value));
			}
			else if (name == StringTable.xjd(-301132150))
			{
				shape.FormatPicture.IsGray = EnumStringConverter.ParseBoolFlag(value, false);
			}
			else if (name == StringTable.xjd(-301132038))
			{
				shape.FormatPicture.IsBiLevel = EnumStringConverter.ParseBoolFlag(value, false);
			}
			else if (name == StringTable.xjd(-301160421))
			{
				shape.FormatPicture.Gamma = afk.sop(value);
			}
		}
	}

	/// <summary>
	/// Imports the text box of rectangles, text boxes, comments and some controls; other types are
	/// ignored, and a control that already has text keeps it. Alignment comes from the sibling
	/// client data, text runs from the content element, margins from the inset attribute, and two
	/// flags from the text box style.
	/// </summary>
	private void ApplyTextBox(NamedValueNode textBox, NamedValueNode clientData, Aspose.Cells.Drawing.Shape shape)
	{
		Aspose.Cells.Drawing.Texts.FontSettingCollection fontSettings = null;
		switch (shape.MsoDrawingType)
		{
		case Aspose.Cells.Drawing.MsoDrawingType.Rectangle:
		case Aspose.Cells.Drawing.MsoDrawingType.TextBox:
		case Aspose.Cells.Drawing.MsoDrawingType.Comment:
			fontSettings = shape.TextBody;
			break;
		case Aspose.Cells.Drawing.MsoDrawingType.Button:
		case Aspose.Cells.Drawing.MsoDrawingType.CheckBox:
		case Aspose.Cells.Drawing.MsoDrawingType.RadioButton:
		case Aspose.Cells.Drawing.MsoDrawingType.Label:
		case Aspose.Cells.Drawing.MsoDrawingType.DialogBox:
		case Aspose.Cells.Drawing.MsoDrawingType.GroupBox:
			if (!string.IsNullOrEmpty(shape.Text))
			{
				return;
			}
			fontSettings = shape.TextBody;
			break;
		default:
			return;
		}
		// Every accepted text box gets cesj(true) and vertical overflow Clip before its own
		// settings are read.
		fontSettings.TextAlignment.cesj(true);
		fontSettings.TextAlignment.TextVerticalOverflow = Aspose.Cells.Drawing.TextOverflowType.Clip;
		if (clientData != null)
		{
			NamedValueNode verticalNode = DocumentHelpers.FindElement(clientData, StringTable.xjd(-301148712));
			if (verticalNode != null)
			{
				string text = DocumentHelpers.Serialize(verticalNode);
				fontSettings.TextAlignment.cesi(EnumStringConverter.ParseTextAlignment2(text));
			}
			NamedValueNode horizontalNode = DocumentHelpers.FindElement(clientData, StringTable.xjd(-301148721));
			if (horizontalNode != null)
			{
				string text = DocumentHelpers.Serialize(horizontalNode);
				fontSettings.TextAlignment.cesh(EnumStringConverter.ParseTextAlignment2(text));
			}
		}
		NamedValueNode content = DocumentHelpers.FindElement(textBox, StringTable.xjd(-301351522));
		// A comment that already has text keeps it, while other shapes always replace their text
		// with the content.
		if (content != null && (shape.MsoDrawingType != Aspose.Cells.Drawing.MsoDrawingType.Comment || string.IsNullOrEmpty(fontSettings.Text)))
		{
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			ReadParagraph(content, fontSettings, stringBuilder, 0);
			// ReadParagraph can leave one trailing space from whitespace at the end. It is cut
			// from the text and from the last run's length cffs, and a run left with length 0 is
			// removed. For "Hello " covered by one run, the text becomes "Hello" and the run
			// length goes from 6 to 5.
			if (stringBuilder.Length > 0 && stringBuilder[stringBuilder.Length - 1] == ' ')
			{
				fontSettings.ceql = stringBuilder.ToString(0, stringBuilder.Length - 1);
				Aspose.Cells.FontSetting fontSetting = fontSettings[fontSettings.Count - 1];
				fontSetting.cffs = fontSetting.cffs - 1;
				if (fontSetting.cffs == 0)
				{
					fontSettings.RemoveAt(fontSettings.Count - 1);
				}
			}
			else
			{
				fontSettings.ceql = stringBuilder.ToString();
			}
		}
		// The inset needs exactly four comma parts, and empty parts keep their current margin.
		// IsAutoMargin is saved before the margin setters run and written back after, so the value
		// chosen in ApplyShapeAttributes is kept.
		string inset = DocumentHelpers.GetAttributeValue(textBox, StringTable.xjd(-301252930));
		if (inset != null)
		{
			bool isAutoMargin = shape.TextBody.TextAlignment.IsAutoMargin;
			string[] margins = inset.Split(',');
			if (margins.Length == 4)
			{
				if (margins[0] != string.Empty)
				{
					shape.TextBody.TextAlignment.LeftMarginPt = UnitConverter3.ParseLength(margins[0], StringTable.xjd(-301412079), UnitConverter3.GetDpi());
				}
				if (margins[1] != string.Empty)
				{
					shape.TextBody.TextAlignment.TopMarginPt = UnitConverter3.ParseLength(margins[1], StringTable.xjd(-301412079), UnitConverter3.GetDpi());
				}
				if (margins[2] != string.Empty)
				{
					shape.TextBody.TextAlignment.RightMarginPt = UnitConverter3.ParseLength(margins[2], StringTable.xjd(-301412079), UnitConverter3.GetDpi());
				}
				if (margins[3] != string.Empty)
				{
					shape.TextBody.TextAlignment.BottomMarginPt = UnitConverter3.ParseLength(margins[3], StringTable.xjd(-301412079), UnitConverter3.GetDpi());
				}
				shape.TextBody.TextAlignment.IsAutoMargin = isAutoMargin;
			}
		}
		string style = DocumentHelpers.GetAttributeValue(textBox, StringTable.xjd(-301208447));
		if (style == null)
		{
			return;
		}
		if (style.IndexOf(StringTable.xjd(-301148866)) != -1)
		{
			shape.TextBody.TextAlignment.cesk(true);
		}
		// The direction letter sits 18 characters after the start of the marker, so a marker at
		// index 5 means character 23 is read. The bound check needs that index inside the string,
		// and letters other than R and L change nothing.
		int index = style.IndexOf(StringTable.xjd(-301167197));
		if (index >= 0 && index + 18 < style.Length)
		{
			index += 18;
			if (style[index] == 'R')
			{
				shape.TextDirection = Aspose.Cells.TextDirectionType.RightToLeft;
			}
			else if (style[index] == 'L')
			{
				shape.TextDirection = Aspose.Cells.TextDirectionType.LeftToRight;
			}
		}
	}

	/// <summary>
	/// Appends text with its surrounding whitespace collapsed and returns the number of characters
	/// added, which callers use as the run length. Leading whitespace adds one space only when the
	/// builder is non-empty and does not already end in a space, or when the builder is empty and
	/// the text starts with a no-break space. Trailing whitespace adds one space. With builder "ab"
	/// and text "  cd  " the builder becomes "ab cd " and 4 is returned; whitespace-only text adds
	/// at most the leading space.
	/// </summary>
	private int AppendTrimmed(System.Text.StringBuilder builder, string text)
	{
		string trimmed = text.TrimStart();
		int count = 0;
		if (trimmed.Length < text.Length)
		{
			if (builder.Length > 0)
			{
				if (builder[builder.Length - 1] != ' ')
				{
					builder.Append(' ');
					count++;
				}
			}
			else if (builder.Length == 0 && text[0] == '\u00a0')
			{
				builder.Append(' ');
				count++;
			}
		}
		if (trimmed.Length != 0)
		{
			text = trimmed;
			trimmed = text.TrimEnd();
			builder.Append(trimmed);
			count += trimmed.Length;
			if (trimmed.Length < text.Length)
			{
				builder.Append(' ');
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Reads one paragraph element into builder and the run list, starting at position, and returns
	/// the position after its last character so that nested paragraphs continue the count.
	/// Alignment is set for the whole text each time a paragraph is read, so the last paragraph
	/// read decides it; missing or unknown values give Center.
	/// </summary>
	private int ReadParagraph(NamedValueNode element, Aspose.Cells.Drawing.Texts.FontSettingCollection fontSettings, System.Text.StringBuilder builder, int position)
	{
		string align = element.GetAttributeValue(StringTable.xjd(-301208447));
		if (align == StringTable.xjd(-301268978))
		{
			fontSettings.TextAlignment.cesh(Aspose.Cells.TextAlignmentType.Left);
		}
		else if (align == StringTable.xjd(-301268880))
		{
			fontSettings.TextAlignment.cesh(Aspose.Cells.TextAlignmentType.Right);
		}
		else
		{
			fontSettings.TextAlignment.cesh(Aspose.Cells.TextAlignmentType.Center);
		}
		for (Node node = element.bcpq(); node != null; node = node.bcps())
		{
			if (node.bcpe == NodeKind2.Text)
			{
				// Plain text becomes a run with the default font through ceqt, and a zero-length
				// result adds no run.
				int length = AppendTrimmed(builder, node.ajmv());
				if (length != 0)
				{
					fontSettings.ceqt(position, length);
					position += length;
				}
			}
			else if (node is NamedValueNode)
			{
				NamedValueNode child = (NamedValueNode)node;
				string name = child.bcpg;
				if (name.Equals(StringTable.xjd(-301207661)))
				{
					// A font element's text and formatting are gathered by ReadFont, appended
					// through AppendTrimmed and styled by applying the run's overlay to the new
					// run's font.
					hvv run = ReadFont(child);
					int length = AppendTrimmed(builder, run.bkmm);
					if (length != 0)
					{
						Aspose.Cells.FontSetting fontSetting = fontSettings.ceqt(position, length);
						if (run.bkml != null)
						{
							run.bkml.ApplyToFont(fontSetting.Font);
						}
						position += length;
					}
				}
				else if (name.Equals(StringTable.xjd(-301225878)))
				{
					position = ReadParagraph(child, fontSettings, builder, position);
				}
			}
		}
		return position;
	}

	/// <summary>
	/// Builds a run from a font element: name, size and colour go into a StyleOverlay whose
	/// ChangeFlags record which of them were given, and CollectText gathers the text inside. Size
	/// is divided by 20 and truncated, so 240 gives 12 and 250 also gives 12.
	/// </summary>
	[BoolFlagAttribute(true)]
	private hvv ReadFont(NamedValueNode element)
	{
		hvv run = new hvv();
		run.bkml = new StyleOverlay();
		string fontName = DocumentHelpers.GetAttributeValue(element, StringTable.xjd(-301260918));
		if (fontName != null)
		{
			run.bkml.SetFontName(fontName);
			run.bkml.ChangeFlags.bltu(OptionFlags2.FontName);
		}
		string size = DocumentHelpers.GetAttributeValue(element, StringTable.xjd(-301266055));
		if (size != null)
		{
			run.bkml.SetFontSize((double)(int)(EnumStringConverter.adbd(size) / 20.0));
			run.bkml.ChangeFlags.bltu(OptionFlags2.FontSize);
		}
		string color = DocumentHelpers.GetAttributeValue(element, StringTable.xjd(-301351487));
		// One special value means no colour. Otherwise a prefixed value is parsed as hexadecimal
		// ARGB and anything else as a palette index; parsing errors are swallowed, leaving the
		// colour and its flag unset.
		if (color != null && color != StringTable.xjd(-301210936))
		{
			try
			{
				int argb = 0;
				if (color.StartsWith(StringTable.xjd(-301351107)))
				{
					argb = int.Parse(color.Substring(1), System.Globalization.NumberStyles.HexNumber);
				}
				else
				{
					int colorIndex = EnumStringConverter.adbk(color);
					argb = loadContext.SourceWorkbook.Worksheets.cjes().bulo(colorIndex).ToArgb();
				}
				CellColor2 cellColor = new CellColor2(false);
				cellColor.SetColor(Aspose.Cells.ColorType.RGB, argb);
				run.bkml.SetFontColor(cellColor);
				run.bkml.ChangeFlags.bltu(OptionFlags2.FontColor);
			}
			catch
			{
			}
		}
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		CollectText(stringBuilder, element, run);
		run.bkmm = stringBuilder.ToString();
		return run;
	}

	/// <summary>
	/// Walks the children of the font element recursively, in order. One element kind appends a
	/// fixed break string, and a bold element turns bold on for the whole run, not just its own
	/// text. In text nodes CR and LF are dropped and any run of spaces, no-break spaces and line
	/// breaks collapses to one space, except that a no-break space at the very start of the builder
	/// is kept. For "a  \n b" the builder receives "a b".
	/// </summary>
	private static void CollectText(System.Text.StringBuilder builder, NamedValueNode element, hvv run)
	{
		System.Collections.IEnumerator enumerator = element.GetEnumerator();
		while (enumerator.MoveNext())
		{
			Node node = (Node)enumerator.Current;
			if (node.bcpe == NodeKind2.Element)
			{
				string name = node.bcpg;
				if (name == StringTable.xjd(-301455098))
				{
					builder.Append(StringTable.xjd(-301352363));
				}
				else if (name == StringTable.xjd(-301371544))
				{
					run.bkml.SetBold(true);
					CollectText(builder, (NamedValueNode)node, run);
				}
				else
				{
					CollectText(builder, (NamedValueNode)node, run);
				}
			}
			else if (node.bcpe == NodeKind2.Text)
			{
				string text = node.bcph;
				if (text == null)
				{
					continue;
				}
				char[] chars = text.ToCharArray();
				for (int i = 0; i < chars.Length; i++)
				{
					switch (chars[i])
					{
					case '\n':
					case '\r':
						continue;
					case ' ':
					case '\u00a0':
					{
						if (chars[i] == '\u00a0')
						{
							char value = ((builder.Length == 0) ? chars[i] : ' ');
							builder.Append(value);
						}
						else if (builder.Length > 0 && builder[builder.Length - 1] != ' ')
						{
							builder.Append(' ');
						}
						// The character that ends the whitespace run is appended here, so the
						// outer loop resumes after it.
						bool skipping = true;
						i++;
						while (i < chars.Length && skipping)
						{
							switch (chars[i])
							{
							case '\n':
							case '\r':
							case ' ':
							case '\u00a0':
								i++;
								break;
							default:
								builder.Append(chars[i]);
								skipping = false;
								break;
							}
						}
						continue;
					}
					}
					builder.Append(chars[i]);
				}
			}
		}
	}

	/// <summary>
	/// Maps one client-data or control-data name to shape state. Some names act at once (locking,
	/// printing, macro, formula links, text flags). Others are stored in fields and applied by type
	/// in ApplyClientData after every name has been read. Several fields accept two or more
	/// alternative names.
	/// </summary>
	private void ApplyClientProperty(Aspose.Cells.Drawing.Shape shape, string name, string value)
	{
		if (name == null)
		{
			return;
		}
		if (name == StringTable.xjd(-301148904))
		{
			if (shape.Worksheet.Type != Aspose.Cells.SheetType.Chart)
			{
				string[] anchorParts = value.Split(',');
				// Anchors on chart sheets are ignored, and lists of fewer than eight values are
				// discarded.
				if (anchorParts.Length >= 8)
				{
					anchor = anchorParts;
				}
			}
		}
		else if (name == StringTable.xjd(-301253367))
		{
			if (StringTable.xjd(-301357534).Equals(value))
			{
				shape.IsLocked = false;
			}
		}
		else if (name == StringTable.xjd(-301148917))
		{
			shape.TextBody.ceqs(true);
		}
		else if (name == StringTable.xjd(-301253327))
		{
			// An empty value clears moveWithCells, and a value clears it when IsTrueFlag accepts
			// it; only a value that IsTrueFlag rejects keeps it true. The size flag below follows
			// the same rule.
			if (value == null || value == string.Empty)
			{
				moveWithCells = false;
			}
			else
			{
				moveWithCells = !EnumStringConverter.IsTrueFlag(value);
			}
		}
		else if (name == StringTable.xjd(-301253339))
		{
			if (value == null || value == string.Empty)
			{
				sizeWithCells = false;
			}
			else
			{
				sizeWithCells = !EnumStringConverter.IsTrueFlag(value);
			}
		}
		else if (name == StringTable.xjd(-301253372))
		{
			if (StringTable.xjd(-301357534).Equals(value))
			{
				shape.IsPrintable = false;
			}
		}
		else if (name == StringTable.xjd(-301192522) || name == StringTable.xjd(-301103527))
		{
			dropLines = value;
		}
		else if (name == StringTable.xjd(-301148922))
		{
			shape.MacroName = value;
		}
		else if (name == StringTable.xjd(-301148810) || name == StringTable.xjd(-301103593))
		{
			// Values for these names are passed through the load context's SerializeShape and
			// stored in cehl or cehk; ceho below uses loadContext, which the full constructor sets
			// to the same object as sheetContext.mao.
			shape.cehl = sheetContext.mao.SerializeShape(shape, value);
		}
		else if (name == StringTable.xjd(-301148826) || name == StringTable.xjd(-301192569) || name == StringTable.xjd(-301192464) || name == StringTable.xjd(-301192479) || name == StringTable.xjd(-301103578))
		{
			shape.cehk = sheetContext.mao.SerializeShape(shape, value);
		}
		else if (name == StringTable.xjd(-301148842) || name == StringTable.xjd(-301148858) || name == StringTable.xjd(-301169854) || name == StringTable.xjd(-301103560))
		{
			controlFlag = false;
		}
		else if (name == StringTable.xjd(-301192538))
		{
			shape.cehw = true;
		}
		else if (name == StringTable.xjd(-301192554))
		{
			shape.ceho = loadContext.SerializeShape(shape, value);
		}
		else if (name == StringTable.xjd(-301253279))
		{
			autoSize = EnumStringConverter.ParseBoolFlag(value, true);
		}
		else if (name == StringTable.xjd(-301192494))
		{
			// Each occurrence adds one item, so repeated elements build the list in document
			// order.
			if (listItems == null)
			{
				listItems = new System.Collections.ArrayList();
			}
			listItems.Add(value);
		}
		else if (name == StringTable.xjd(-301192509) || name == StringTable.xjd(-301103220))
		{
			if (!string.IsNullOrEmpty(value))
			{
				multiSelection = value;
			}
		}
		else if (name == StringTable.xjd(-301103501) || name == StringTable.xjd(-301266058))
		{
			checkedValue = value;
		}
		else if (name == StringTable.xjd(-301192644) || name == StringTable.xjd(-301103142))
		{
			selectionType = value;
		}
		else if (name == StringTable.xjd(-301339130))
		{
			// The flag is set unless the visibility read from the style hides this comment.
			if (!(visibility == StringTable.xjd(-301208464) && shape.MsoDrawingType == Aspose.Cells.Drawing.MsoDrawingType.Comment))
			{
				commentVisible = true;
			}
		}
		else if (name == StringTable.xjd(-301192658))
		{
			shape.TextBody.ceqr(true);
		}
		else if (name == StringTable.xjd(-301383558))
		{
			shape.TextBody.cequ(true);
		}
		else if (name == StringTable.xjd(-301406516) || name == StringTable.xjd(-301377636))
		{
			minValue = value;
		}
		else if (name == StringTable.xjd(-301406506) || name == StringTable.xjd(-301377626))
		{
			maxValue = value;
		}
		else if (name == StringTable.xjd(-301192680) || name == StringTable.xjd(-301103210))
		{
			incrementValue = value;
		}
		else if (name == StringTable.xjd(-301192682) || name == StringTable.xjd(-301377566) || name == StringTable.xjd(-301366828) || name == StringTable.xjd(-301358120))
		{
			currentValue = value;
		}
		else if (name == StringTable.xjd(-301192692) || name == StringTable.xjd(-301103188))
		{
			selectedValue = value;
		}
		else if (name == StringTable.xjd(-301293872) || name == StringTable.xjd(-301306619))
		{
			pageValue = value;
		}
		else if (name == StringTable.xjd(-301192582))
		{
			shape.TextBody.ceqt(true);
		}
		else if (name == StringTable.xjd(-301192585) || name == StringTable.xjd(-301103206))
		{
			isHorizontal = true;
		}
		else if (name == StringTable.xjd(-301192605) || name == StringTable.xjd(-301103179))
		{
			widthValue = value;
		}
	}

	/// <summary>
	/// Reads the control's own data when its descriptor has it (cehp set, ygi() true and ygg
	/// non-null). Attributes of a matching root are passed to ApplyClientProperty as if they were
	/// client-data elements, and item elements under the list child are appended to listItems.
	/// </summary>
	private void ParseControlData(Aspose.Cells.Drawing.Shape shape)
	{
		if (shape.cehp == null || !shape.cehp.ygi() || shape.cehp.ygg == null)
		{
			return;
		}
		XmlTokenReader controlReader = StreamHelper.OpenReader(new System.IO.MemoryStream(shape.cehp.ygg));
		controlReader.MoveToContent();
		if (controlReader.GetQualifiedName() == StringTable.xjd(-301103462) && controlReader.HasAttributes())
		{
			while (controlReader.MoveToNextAttribute())
			{
				ApplyClientProperty(shape, controlReader.GetQualifiedName(), controlReader.GetValue());
			}
			controlReader.ResetToRoot();
		}
		if (controlReader.IsEmptyElement())
		{
			return;
		}
		controlReader.Read();
		if (controlReader.IsEmptyElement())
		{
			return;
		}
		// Only the node reached by the first Read is compared with the list name; each of its item
		// children adds one attribute value, and items without that attribute are ignored.
		if (controlReader.GetQualifiedName() == StringTable.xjd(-301192614))
		{
			controlReader.Read();
			while (DocumentHelpers.AdvanceToStart(controlReader))
			{
				if (controlReader.GetQualifiedName() == StringTable.xjd(-301425545))
				{
					string item = controlReader.GetAttributeValue(StringTable.xjd(-301377566), null);
					if (item != null)
					{
						if (listItems == null)
						{
							listItems = new System.Collections.ArrayList();
						}
						listItems.Add(item);
					}
				}
				controlReader.SkipElementContent();
			}
		}
		controlReader.Close();
	}

	/// <summary>
	/// Resets every client-data field, feeds each child element's trimmed serialized text to
	/// ApplyClientProperty, adds the control data, and then converts the gathered values for the
	/// shape's type. The placement type comes last and is applied together with the anchor when one
	/// was given.
	/// </summary>
	private void ApplyClientData(NamedValueNode element, Aspose.Cells.Drawing.Shape shape)
	{
		moveWithCells = true;
		sizeWithCells = true;
		autoSize = false;
		controlFlag = true;
		checkedValue = null;
		minValue = null;
		maxValue = null;
		incrementValue = null;
		pageValue = null;
		widthValue = null;
		isHorizontal = false;
		currentValue = null;
		selectedValue = null;
		dropLines = null;
		listItems = null;
		multiSelection = null;
		selectionType = null;
		anchor = null;
		Aspose.Cells.Drawing.MsoDrawingType drawingType = shape.MsoDrawingType;
		if (drawingType == Aspose.Cells.Drawing.MsoDrawingType.Picture || drawingType == Aspose.Cells.Drawing.MsoDrawingType.OleObject)
		{
			controlFlag = false;
		}
		else if (drawingType == Aspose.Cells.Drawing.MsoDrawingType.Comment)
		{
			// A comment starts from its current visibility, so the client data can only keep it or
			// turn it on.
			commentVisible = ((Aspose.Cells.Drawing.CommentShape)shape).cdji().IsVisible;
		}
		for (Node node = element.bcpq(); node != null; node = node.bcps())
		{
			if (!(node is NamedValueNode))
			{
				continue;
			}
			NamedValueNode child = (NamedValueNode)node;
			string name = child.bcpg;
			string value = DocumentHelpers.Serialize(child).Trim();
			ApplyClientProperty(shape, name, value);
		}
		// Control data is read after the client data, so it overwrites values of the same fields
		// and its list items follow the client-data ones.
		ParseControlData(shape);
		// cejq receives the flag only after the control data has had its chance to clear it.
		shape.cejq(controlFlag);
		switch (shape.MsoDrawingType)
		{
		case Aspose.Cells.Drawing.MsoDrawingType.Comment:
			((Aspose.Cells.Drawing.CommentShape)shape).cdji().IsVisible = commentVisible;
			break;
		case Aspose.Cells.Drawing.MsoDrawingType.OleObject:
			((Aspose.Cells.Drawing.OleObject)shape).IsAutoSize = autoSize;
			break;
		case Aspose.Cells.Drawing.MsoDrawingType.RadioButton:
		{
			Aspose.Cells.Drawing.RadioButton radioButton = (Aspose.Cells.Drawing.RadioButton)shape;
			string state = checkedValue;
			// One state value checks the button, another leaves it as it is, a third clears it,
			// and anything else, including null, goes through ParseBoolFlag with false as the
			// default.
			if (state == StringTable.xjd(-301103501))
			{
				radioButton.ceel = true;
			}
			else if (state == StringTable.xjd(-301103507))
			{
			}
			else if (state == StringTable.xjd(-301192620))
			{
				radioButton.ceel = false;
			}
			else
			{
				radioButton.ceel = EnumStringConverter.ParseBoolFlag(checkedValue, false);
			}
			break;
		}
		case Aspose.Cells.Drawing.MsoDrawingType.CheckBox:
		{
			Aspose.Cells.Drawing.CheckBox checkBox = (Aspose.Cells.Drawing.CheckBox)shape;
			// Without a state the check box is untouched; two values mean Checked, two mean Mixed,
			// and any other value means UnChecked.
			if (checkedValue == null)
			{
				break;
			}
			Aspose.Cells.Drawing.CheckValueType checkValue = Aspose.Cells.Drawing.CheckValueType.UnChecked;
			string state = checkedValue;
			if (state == StringTable.xjd(-301362082) || state == StringTable.xjd(-301103501))
			{
				checkValue = Aspose.Cells.Drawing.CheckValueType.Checked;
			}
			else if (state == StringTable.xjd(-301377800) || state == StringTable.xjd(-301103507))
			{
				checkValue = Aspose.Cells.Drawing.CheckValueType.Mixed;
			}
			checkBox.cdip(checkValue);
			break;
		}
		case Aspose.Cells.Drawing.MsoDrawingType.ScrollBar:
		{
			Aspose.Cells.Drawing.ScrollBar scrollBar = (Aspose.Cells.Drawing.ScrollBar)shape;
			if (incrementValue != null)
			{
				scrollBar.IncrementalChange = EnumStringConverter.adbk(incrementValue);
			}
			if (pageValue != null)
			{
				scrollBar.PageChange = EnumStringConverter.adbk(pageValue);
			}
			// IsHorizontal is always written, so a scroll bar without the horizontal name becomes
			// vertical.
			scrollBar.IsHorizontal = isHorizontal;
			if (maxValue != null)
			{
				scrollBar.Max = EnumStringConverter.adbk(maxValue);
			}
			if (minValue != null)
			{
				scrollBar.Min = EnumStringConverter.adbk(minValue);
			}
			if (currentValue != null)
			{
				scrollBar.CurrentValue = EnumStringConverter.adbk(currentValue);
			}
			if (widthValue != null)
			{
				scrollBar.cegb = EnumStringConverter.adbk(widthValue);
			}
			break;
		}
		case Aspose.Cells.Drawing.MsoDrawingType.Spinner:
		{
			Aspose.Cells.Drawing.Spinner spinner = (Aspose.Cells.Drawing.Spinner)shape;
			if (currentValue != null)
			{
				spinner.cepd(EnumStringConverter.adbk(currentValue));
			}
			if (minValue != null)
			{
				spinner.Min = EnumStringConverter.adbk(minValue);
			}
			if (maxValue != null)
			{
				spinner.Max = EnumStringConverter.adbk(maxValue);
			}
			if (incrementValue != null)
			{
				spinner.IncrementalChange = EnumStringConverter.adbk(incrementValue);
			}
			if (pageValue != null)
			{
				spinner.cepe(EnumStringConverter.adbk(pageValue));
			}
			if (widthValue != null)
			{
				spinner.cepc = EnumStringConverter.adbk(widthValue);
			}
			break;
		}
		case Aspose.Cells.Drawing.MsoDrawingType.ComboBox:
		{
			Aspose.Cells.Drawing.ComboBox comboBox = (Aspose.Cells.Drawing.ComboBox)shape;
			if (selectedValue != null)
			{
				int selected = EnumStringConverter.adbk(selectedValue);
				// The stored selection is 1-based: 3 selects index 2, and 0 or a negative number
				// selects nothing.
				if (selected > 0)
				{
					comboBox.cdjb(selected - 1);
				}
			}
			if (dropLines != null)
			{
				comboBox.DropDownLines = EnumStringConverter.adbk(dropLines);
			}
			if (listItems == null)
			{
				break;
			}
			int count = listItems.Count;
			if (count > 0)
			{
				comboBox.cdiw = new string[count];
				for (int j = 0; j < count; j++)
				{
					string item = (string)listItems[j];
					comboBox.cdiw[j] = item;
				}
			}
			break;
		}
		case Aspose.Cells.Drawing.MsoDrawingType.ListBox:
		{
			Aspose.Cells.Drawing.ListBox listBox = (Aspose.Cells.Drawing.ListBox)shape;
			int selected = -1;
			if (currentValue != null)
			{
				listBox.cdup(EnumStringConverter.adbk(currentValue));
			}
			if (minValue != null)
			{
				listBox.cduq(EnumStringConverter.adbk(minValue));
			}
			if (maxValue != null)
			{
				listBox.cdur(EnumStringConverter.adbk(maxValue));
			}
			if (incrementValue != null)
			{
				listBox.cduo(EnumStringConverter.adbk(incrementValue));
			}
			if (pageValue != null)
			{
				listBox.PageChange = EnumStringConverter.adbk(pageValue);
			}
			if (selectedValue != null)
			{
				selected = EnumStringConverter.adbk(selectedValue);
			}
			if (selectionType != null)
			{
				listBox.SelectionType = EnumStringConverter.ParseSelectionType(selectionType);
			}
			if (widthValue != null)
			{
				listBox.cdum = EnumStringConverter.adbk(widthValue);
			}
			// Selections are applied only when cehl is set; the range and size values above are
			// applied regardless.
			if (listBox.cehl == null)
			{
				break;
			}
			switch (listBox.SelectionType)
			{
			case Aspose.Cells.Drawing.SelectionType.Single:
				if (selected > 0)
				{
					listBox.cdun(selected - 1);
				}
				break;
			case Aspose.Cells.Drawing.SelectionType.Multi:
			{
				if (multiSelection == null)
				{
					break;
				}
				// The multi-selection list is 1-based, so "1,3" becomes indexes 0 and 2;
				// ushort.Parse throws for non-numeric or out-of-range parts, and nothing here
				// catches it.
				string[] parts = multiSelection.Split(',');
				System.Collections.ArrayList indexes = new System.Collections.ArrayList(parts.Length);
				for (int k = 0; k < parts.Length; k++)
				{
					indexes.Add((ushort)(ushort.Parse(parts[k].Trim(), System.Globalization.CultureInfo.InvariantCulture) - 1));
				}
				listBox.cdun(indexes);
				break;
			}
			case Aspose.Cells.Drawing.SelectionType.Extend:
			{
				if (selected > 0)
				{
					listBox.SelectedIndex = selected - 1;
				}
				if (multiSelection == null)
				{
					break;
				}
				string[] parts = multiSelection.Split(',');
				System.Collections.ArrayList indexes = new System.Collections.ArrayList(parts.Length);
				for (int k = 0; k < parts.Length; k++)
				{
					indexes.Add((ushort)(ushort.Parse(parts[k].Trim(), System.Globalization.CultureInfo.InvariantCulture) - 1));
				}
				listBox.cdun(indexes);
				break;
			}
			}
			break;
		}
		}
		// Both flags give MoveAndSize, moving only gives Move, and every other combination,
		// including size without move, gives FreeFloating.
		Aspose.Cells.Drawing.PlacementType placementType = Aspose.Cells.Drawing.PlacementType.MoveAndSize;
		if (moveWithCells && sizeWithCells)
		{
			placementType = Aspose.Cells.Drawing.PlacementType.MoveAndSize;
		}
		else if (moveWithCells && !sizeWithCells)
		{
			placementType = Aspose.Cells.Drawing.PlacementType.Move;
		}
		else
		{
			placementType = Aspose.Cells.Drawing.PlacementType.FreeFloating;
		}
		if (shape.MsoDrawingType == Aspose.Cells.Drawing.MsoDrawingType.Comment)
		{
			if (anchor != null)
			{
				// The eight anchor values are passed in the order 2, 3, 0, 1, 6, 7, 4, 5, with the
				// odd-indexed ones as doubles; anchor "1,15,0,2,3,15,4,10" passes 0, 2.0, 1, 15.0,
				// 4, 10.0, 3, 15.0.
				shape.ceia(placementType, EnumStringConverter.adbk(anchor[2]), (double)EnumStringConverter.adbk(anchor[3]), EnumStringConverter.adbk(anchor[0]), (double)EnumStringConverter.adbk(anchor[1]), EnumStringConverter.adbk(anchor[6]), (double)EnumStringConverter.adbk(anchor[7]), EnumStringConverter.adbk(anchor[4]), (double)EnumStringConverter.adbk(anchor[5]));
			}
			else
			{
				shape.ceif(placementType);
			}
		}
		else if (currentShapeInfo != null)
		{
			shape.ceif(placementType);
		}
		else if (anchor == null)
		{
			// Without an anchor, only a shape for which cejd() holds receives the placement, and
			// only when it differs from the default value.
			if (shape.cejd() && placementType != default(Aspose.Cells.Drawing.PlacementType))
			{
				shape.ceif(placementType);
			}
		}
		else
		{
			shape.ceia(placementType, EnumStringConverter.adbk(anchor[2]), (double)EnumStringConverter.adbk(anchor[3]), EnumStringConverter.adbk(anchor[0]), (double)EnumStringConverter.adbk(anchor[1]), EnumStringConverter.adbk(anchor[6]), (double)EnumStringConverter.adbk(anchor[7]), EnumStringConverter.adbk(anchor[4]), (double)EnumStringConverter.adbk(anchor[5]));
		}
	}

	/// <summary>
	/// Any attribute whose bcpo() name matches locks the aspect ratio; its value is not read.
	/// </summary>
	private void ApplyLock(NamedValueNode element, Aspose.Cells.Drawing.Shape shape)
	{
		foreach (TextAttribute attribute in element.Attributes())
		{
			if (attribute.bcpo() == StringTable.xjd(-301133692))
			{
				shape.IsLockAspectRatio = true;
			}
		}
	}

	/// <summary>
	/// Collects dash, line style, arrowhead and end-cap attributes first, because the dash choice
	/// depends on the end cap whatever order they appear in. Nothing is applied when cdua() is
	/// false for the shape's line format.
	/// </summary>
	private void ApplyStroke(NamedValueNode element, Aspose.Cells.Drawing.Shape shape)
	{
		string dashStyle = null;
		string lineStyle = null;
		string endArrow = null;
		string startArrow = null;
		string endCap = null;
		foreach (TextAttribute attribute in element.Attributes())
		{
			string name = attribute.bcpg;
			if (name == StringTable.xjd(-301167350))
			{
				dashStyle = attribute.bcph;
			}
			else if (name == StringTable.xjd(-301167261))
			{
				lineStyle = attribute.bcph;
			}
			else if (name == StringTable.xjd(-301192636))
			{
				endArrow = attribute.bcph;
			}
			else if (name == StringTable.xjd(-301192267))
			{
				startArrow = attribute.bcph;
			}
			else if (name == StringTable.xjd(-301167248))
			{
				endCap = attribute.bcph;
			}
		}
		Aspose.Cells.Drawing.LineFormat lineFormat = shape.ceih().bhng();
		if (!lineFormat.cdua())
		{
			return;
		}
		if (lineStyle != null)
		{
			lineFormat.CompoundType = EnumStringConverter.ParseMsoLineStyle(lineStyle);
		}
		if (dashStyle != null)
		{
			// A single-word dash name goes through ParseLineDashStyle. Of the names containing
			// spaces only two are recognised: one gives style 5 or 7 depending on the end cap, the
			// other RoundDot.
			if (dashStyle.IndexOf(' ') == -1)
			{
				lineFormat.DashStyle = EnumStringConverter.ParseLineDashStyle(dashStyle);
			}
			else if (dashStyle == StringTable.xjd(-301167238))
			{
				lineFormat.DashStyle = (Aspose.Cells.Drawing.MsoLineDashStyle)((endCap == StringTable.xjd(-301321971)) ? 5 : 7);
			}
			else if (dashStyle == StringTable.xjd(-301192284))
			{
				lineFormat.DashStyle = Aspose.Cells.Drawing.MsoLineDashStyle.RoundDot;
			}
		}
		if (endArrow != null)
		{
			lineFormat.EndArrowheadStyle = EnumText.awft(endArrow);
		}
		if (startArrow != null)
		{
			lineFormat.BeginArrowheadStyle = EnumText.awft(startArrow);
		}
	}

	/// <summary>
	/// Accepts a bracketed palette index (used only when worksheets is given), a # hex value, or
	/// one of sixteen colour names compared after lower-casing. A four-character # value has each
	/// of its three digits written twice, as in 1a3 becoming 11aa33. Unknown names and any
	/// exception, such as the one an empty string raises at text[0], give Color.Empty, which
	/// callers test with IsEmpty.
	/// </summary>
	private System.Drawing.Color ParseColor(string text, Aspose.Cells.WorksheetCollection worksheets)
	{
		System.Drawing.Color result = System.Drawing.Color.Empty;
		try
		{
			int start = text.IndexOf('[');
			int end = text.IndexOf(']');
			if (start != -1 && end != -1 && worksheets != null)
			{
				int colorIndex = EnumStringConverter.adbk(text.Substring(start + 1, end - start - 1));
				result = worksheets.cjes().bulo(colorIndex);
			}
			else if (text[0] == '#')
			{
				if (text.Length == 4)
				{
					string[] parts = new string[7]
					{
						StringTable.xjd(-301351107),
						text[1].ToString(),
						text[1].ToString(),
						text[2].ToString(),
						text[2].ToString(),
						text[3].ToString(),
						text[3].ToString()
					};
					text = string.Concat(parts);
				}
				result = EnumStringConverter.adbo(text.Substring(1));
			}
			else
			{
				string name = text.ToLower();
				if (name == StringTable.xjd(-301283886))
				{
					return System.Drawing.Color.Black;
				}
				if (name == StringTable.xjd(-301192306))
				{
					return System.Drawing.Color.Silver;
				}
				if (name == StringTable.xjd(-301252822))
				{
					return System.Drawing.Color.Gray;
				}
				if (name == StringTable.xjd(-301286133))
				{
					return System.Drawing.Color.White;
				}
				if (name == StringTable.xjd(-301192199))
				{
					return System.Drawing.Color.Maroon;
				}
				if (name == StringTable.xjd(-301284082))
				{
					return System.Drawing.Color.Red;
				}
				if (name == StringTable.xjd(-301284077))
				{
					return System.Drawing.Color.Purple;
				}
				if (name == StringTable.xjd(-301192256))
				{
					return System.Drawing.Color.Fuchsia;
				}
				if (name == StringTable.xjd(-301283890))
				{
					return System.Drawing.Color.Green;
				}
				if (name == StringTable.xjd(-301192204))
				{
					return System.Drawing.Color.Lime;
				}
				if (name == StringTable.xjd(-301192302))
				{
					return System.Drawing.Color.Olive;
				}
				if (name == StringTable.xjd(-301284064))
				{
					return System.Drawing.Color.Yellow;
				}
				if (name == StringTable.xjd(-301192223))
				{
					return System.Drawing.Color.Navy;
				}
				if (name == StringTable.xjd(-301284092))
				{
					return System.Drawing.Color.Blue;
				}
				if (name == StringTable.xjd(-301192226))
				{
					return System.Drawing.Color.Teal;
				}
				if (name == StringTable.xjd(-301192245))
				{
					return System.Drawing.Color.Aqua;
				}
				return System.Drawing.Color.Empty;
			}
		}
		catch
		{
		}
		return result;
	}

	/// <summary>
	/// Splits a path string into ExportNode commands, with bolg holding the command letters and
	/// bolh its argument strings. Letters from the command set start or extend a command, spaces
	/// and commas end a value, an empty slot between commas becomes a placeholder argument, and
	/// tabs and line breaks are ignored. For "m0,0l10,0x" the result is m [0, 0], l [10, 0] and x
	/// with no argument list.
	/// </summary>
	public static System.Collections.ArrayList TokenizePath(string path)
	{
		string value = string.Empty;
		string command = string.Empty;
		System.Collections.ArrayList arguments = null;
		System.Collections.ArrayList commands = new System.Collections.ArrayList();
		char previous = ' ';
		for (int i = 0; i < path.Length; i++)
		{
			char current = path[i];
			switch (current)
			{
			case 'a':
			case 'b':
			case 'c':
			case 'e':
			case 'f':
			case 'l':
			case 'm':
			case 'n':
			case 'q':
			case 'r':
			case 's':
			case 't':
			case 'v':
			case 'w':
			case 'x':
			case 'y':
			{
				// A letter ends any value in progress, and a letter straight after a comma records
				// an empty argument first.
				if (value != string.Empty)
				{
					arguments.Add(value);
					value = string.Empty;
				}
				else if (previous == ',')
				{
					arguments.Add(StringTable.xjd(-301355666));
				}
				if (command == string.Empty)
				{
					command += current;
					arguments = new System.Collections.ArrayList();
				}
				else if (arguments.Count != 0)
				{
					ExportNode node = new ExportNode();
					node.bolg = command;
					node.bolh = arguments;
					commands.Add(node);
					command = current.ToString();
					arguments = new System.Collections.ArrayList();
				}
				else if (command == StringTable.xjd(-301208323) || command == StringTable.xjd(-301416139))
				{
					ExportNode node = new ExportNode();
					node.bolg = command;
					commands.Add(node);
					command = current.ToString();
					arguments = new System.Collections.ArrayList();
				}
				else
				{
					command += current;
				}
				break;
			}
			case '@':
				// '@' starts a new value and closes any value in progress, so two such values
				// written back to back stay separate.
				if (value != string.Empty)
				{
					arguments.Add(value);
					value = current.ToString();
				}
				else
				{
					value += current;
				}
				break;
			case ' ':
				if (value != string.Empty)
				{
					arguments.Add(value);
					value = string.Empty;
				}
				break;
			case ',':
				if (value != string.Empty)
				{
					arguments.Add(value);
					value = string.Empty;
				}
				else
				{
					arguments.Add(StringTable.xjd(-301355666));
				}
				break;
			case '\t':
			case '\n':
			case '\r':
				break;
			default:
				value += current;
				break;
			}
			previous = current;
		}
		// Only the last pending command is emitted here, and only when the final character is x or
		// e; it is stored without an argument list.
		if (previous == 'x' || previous == 'e')
		{
			ExportNode node = new ExportNode();
			node.bolg = command;
			commands.Add(node);
		}
		return commands;
	}

	/// <summary>
	/// Turns the tokenized path into one ShapePath whose size is the coordinate size from pathData.
	/// Only one-letter commands are used: m with exactly two arguments moves, l adds one LineTo per
	/// coordinate pair, x closes and e ends, and everything else is skipped. Coordinates may be
	/// numbers or guide references resolved by ParseIndexed.
	/// </summary>
	private void BuildPath(Aspose.Cells.Drawing.CustomGeometry geometry, PageSetupData pathData, int[] guideValues)
	{
		System.Collections.ArrayList commands = TokenizePath(pathData.FooterText);
		Aspose.Cells.Drawing.ShapePath shapePath = new Aspose.Cells.Drawing.ShapePath();
		shapePath.cels = pathData.HorizontalResolution;
		shapePath.celr = pathData.VerticalResolution;
		geometry.Paths.cemc(shapePath);
		Aspose.Cells.Drawing.ShapeSegmentPath segment = null;
		Aspose.Cells.Drawing.ShapePathPoint point = new Aspose.Cells.Drawing.ShapePathPoint();
		foreach (ExportNode command in commands)
		{
			System.Collections.ArrayList arguments = command.bolh;
			int argumentCount = ((arguments != null) ? arguments.Count : 0);
			string name = command.bolg;
			if (name == null || name.Length != 1)
			{
				continue;
			}
			switch (name[0])
			{
			case 'm':
				if (argumentCount == 2)
				{
					segment = new Aspose.Cells.Drawing.ShapeSegmentPath(Aspose.Cells.Drawing.ShapePathType.MoveTo);
					int x = ParseIndexed((string)arguments[0], guideValues);
					int y = ParseIndexed((string)arguments[1], guideValues);
					point = new Aspose.Cells.Drawing.ShapePathPoint((long)x, (long)y);
					segment.Points.cemm(point);
					shapePath.celv(segment);
				}
				break;
			case 'l':
				if (argumentCount != 0)
				{
					if (argumentCount % 2 != 0)
					{
						arguments.Add(StringTable.xjd(-301355666));
					}
					int pairCount = argumentCount / 2;
					for (int j = 0; j < pairCount; j++)
					{
						// Each LineTo segment holds the previous point and the new one, so the pen
						// position carries over from m or the last l; with no earlier m the first
						// segment starts from a default ShapePathPoint.
						segment = new Aspose.Cells.Drawing.ShapeSegmentPath(Aspose.Cells.Drawing.ShapePathType.LineTo);
						segment.Points.cemm(point);
						int x = ParseIndexed((string)arguments[j * 2], guideValues);
						int y = ParseIndexed((string)arguments[j * 2 + 1], guideValues);
						point = new Aspose.Cells.Drawing.ShapePathPoint((long)x, (long)y);
						segment.Points.cemm(point);
						shapePath.celv(segment);
					}
				}
				break;
			case 'x':
				segment = new Aspose.Cells.Drawing.ShapeSegmentPath(Aspose.Cells.Drawing.ShapePathType.Close);
				shapePath.celv(segment);
				break;
			case 'e':
				segment = new Aspose.Cells.Drawing.ShapeSegmentPath(Aspose.Cells.Drawing.ShapePathType.End);
				shapePath.celv(segment);
				break;
			}
		}
	}

	/// <summary>
	/// Evaluates the guides in order into one array, so a guide can use the results of earlier
	/// guides by index while later ones still read 0.
	/// </summary>
	private int[] EvaluateGuides(Aspose.Cells.Drawing.Shape shape, int[] adjustValues, PageSetupData pathData)
	{
		int[] values = new int[pathData.Items.Count];
		for (int i = 0; i < pathData.Items.Count; i++)
		{
			Aspose.Cells.Drawing.VmlShapeGuide guide = (Aspose.Cells.Drawing.VmlShapeGuide)pathData.Items[i];
			values[i] = EvaluateGuide(shape, guide, adjustValues, values, pathData);
		}
		return values;
	}

	/// <summary>
	/// Splits the formula on single spaces: the first word is the operation and up to three
	/// operands follow, and a formula with any other word count evaluates with all operands 0. With
	/// two words a numeric operand is read directly and anything else goes through EvaluateOperand.
	/// The result is floored to an int.
	/// </summary>
	private int EvaluateGuide(Aspose.Cells.Drawing.Shape shape, Aspose.Cells.Drawing.VmlShapeGuide guide, int[] adjustValues, int[] guideValues, PageSetupData pathData)
	{
		double result = 0.0;
		if (guide.cdic() != null)
		{
			string[] parts = guide.cdic().Split(' ');
			double first = 0.0;
			double second = 0.0;
			double third = 0.0;
			switch (parts.Length)
			{
			case 2:
				if (DoubleFormatter.stv(parts[1]))
				{
					first = EnumStringConverter.adbd(parts[1]);
				}
				else
				{
					first = EvaluateOperand(shape, adjustValues, guideValues, parts[1], pathData);
				}
				break;
			case 3:
				first = EvaluateOperand(shape, adjustValues, guideValues, parts[1], pathData);
				second = EvaluateOperand(shape, adjustValues, guideValues, parts[2], pathData);
				break;
			case 4:
				first = EvaluateOperand(shape, adjustValues, guideValues, parts[1], pathData);
				second = EvaluateOperand(shape, adjustValues, guideValues, parts[2], pathData);
				third = EvaluateOperand(shape, adjustValues, guideValues, parts[3], pathData);
				break;
			}
			string operation = parts[0];
			if (operation == StringTable.xjd(-301096481))
			{
				// Operands 10, 20 and 5 give 25 here; in the next operation 3, 5 and 2 give
				// 3*5/2+0.5 = 8.0, floored to 8.
				result = first + second - third;
			}
			else if (operation == StringTable.xjd(-301096467))
			{
				result = first * second / third + 0.5;
			}
			else if (operation == StringTable.xjd(-301192342))
			{
				result = (first + second) / 2.0;
				// Negative averages are raised to the next integer before the final floor, so -3
				// and 0 give -1 while 3 and 0 give 1; halves round toward zero in both directions.
				if (result < 0.0)
				{
					result = System.Math.Ceiling(result);
				}
			}
			else if (operation == StringTable.xjd(-301377980))
			{
				result = System.Math.Abs(first);
			}
			else if (operation == StringTable.xjd(-301377636))
			{
				result = System.Math.Min(first, second);
			}
			else if (operation == StringTable.xjd(-301377626))
			{
				result = System.Math.Max(first, second);
			}
			else if (operation == StringTable.xjd(-301320939))
			{
				result = ((first > 0.0) ? second : third);
			}
			else if (operation == StringTable.xjd(-301377654))
			{
				result = System.Math.Sqrt(first * first + second * second + third * third);
			}
			else if (operation == StringTable.xjd(-301320935))
			{
				// The arctangent result is converted to degrees, while the sine, cosine and
				// tangent operations below use their second operand as radians directly.
				result = System.Math.Atan(second / first) * 180.0 / System.Math.PI;
			}
			else if (operation == StringTable.xjd(-301377538))
			{
				result = first * System.Math.Sin(second);
			}
			else if (operation == StringTable.xjd(-301377624))
			{
				result = first * System.Math.Cos(second);
			}
			else if (operation == StringTable.xjd(-301192352))
			{
				result = first * System.Math.Cos(System.Math.Atan(third / second));
			}
			else if (operation == StringTable.xjd(-301192367))
			{
				result = first * System.Math.Sin(System.Math.Atan(third / second));
			}
			else if (operation == StringTable.xjd(-301377598))
			{
				result = System.Math.Sqrt(first);
			}
			else if (operation == StringTable.xjd(-301192382))
			{
				// The second and third operands are scaled by 65536 before being added and
				// subtracted.
				result = first + second * 65536.0 - third * 65536.0;
			}
			else if (operation == StringTable.xjd(-301244156))
			{
				result = third * System.Math.Sqrt(1.0 - first / second * (first / second));
			}
			else if (operation == StringTable.xjd(-301377548))
			{
				result = first * System.Math.Tan(second);
			}
			else if (operation == StringTable.xjd(-301377566))
			{
				result = first;
			}
		}
		return (int)System.Math.Floor(result);
	}

	/// <summary>
	/// Resolves one operand, lower-cased first. Prefixed operands index the adjust values or the
	/// guide results. Named operands read the coordinate size, the line weight, the shape's width
	/// or height (swapped when ceiq() is true), or whether the line has a fill, as 1 or 0. Ten
	/// fixed names give 0, a numeric literal is parsed, and anything else gives 0.
	/// </summary>
	private double EvaluateOperand(Aspose.Cells.Drawing.Shape shape, int[] adjustValues, int[] guideValues, string operand, PageSetupData pathData)
	{
		double result = 0.0;
		operand = operand.ToLower();
		if (operand.StartsWith(StringTable.xjd(-301351107)))
		{
			result = ParseIndexed(operand, adjustValues);
		}
		else if (operand.StartsWith(StringTable.xjd(-301409993)))
		{
			result = ParseIndexed(operand, guideValues);
		}
		else if (operand == StringTable.xjd(-301208695))
		{
			result = pathData.HorizontalResolution;
		}
		else if (operand == StringTable.xjd(-301208699))
		{
			result = pathData.VerticalResolution;
		}
		else if (operand == StringTable.xjd(-301193001))
		{
			result = shape.Line.Weight;
		}
		else if (operand == StringTable.xjd(-301193158))
		{
			if (shape.ceiq())
			{
				result = shape.Height;
			}
			else
			{
				result = shape.Width;
			}
		}
		else if (operand == StringTable.xjd(-301193192))
		{
			if (shape.ceiq())
			{
				result = shape.Width;
			}
			else
			{
				result = shape.Height;
			}
		}
		else if (operand == StringTable.xjd(-301192985))
		{
			result = ((shape.Line.FillType != Aspose.Cells.Drawing.FillType.None) ? 1 : 0);
		}
		else
		{
			bool isFixedOperand = operand == StringTable.xjd(-301193037) || operand == StringTable.xjd(-301193041) || operand == StringTable.xjd(-301193061) || operand == StringTable.xjd(-301193067) || operand == StringTable.xjd(-301331786) || operand == StringTable.xjd(-301320874) || operand == StringTable.xjd(-301193081) || operand == StringTable.xjd(-301192969) || operand == StringTable.xjd(-301193175) || operand == StringTable.xjd(-301193202);
			if (!isFixedOperand && DoubleFormatter.stv(operand))
			{
				result = EnumStringConverter.adbd(operand);
			}
		}
		return result;
	}

	/// <summary>
	/// Returns the number itself for numeric text. Otherwise it drops one leading character when
	/// the text starts with either prefix and looks the index up in values. A null array, a
	/// negative or too-large index, or text that is neither gives 0, so index 5 into a
	/// three-element array resolves to 0.
	/// </summary>
	private int ParseIndexed(string text, int[] values)
	{
		int result = 0;
		if (DoubleFormatter.stv(text))
		{
			result = EnumStringConverter.adbk(text);
		}
		else
		{
			string indexText = string.Empty;
			if (text.StartsWith(StringTable.xjd(-301351107)))
			{
				indexText = text.Substring(1).Trim();
			}
			else if (text.StartsWith(StringTable.xjd(-301409993)))
			{
				indexText = text.Substring(1).Trim();
			}
			if (DoubleFormatter.stv(indexText))
			{
				int index = EnumStringConverter.adbk(indexText);
				if (values != null && index >= 0 && index < values.Length)
				{
					result = values[index];
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Decides fill and stroke from pathData after all attributes are read. The fill and stroke
	/// flags default to true through ParseBoolFlag; pictures and OLE objects turn both off when
	/// absent, and check boxes and radio buttons turn the fill on when absent. Gradient and pattern
	/// fills keep their type.
	/// </summary>
	private void ApplyFillAndLine(Aspose.Cells.Drawing.Shape shape, PageSetupData pathData)
	{
		bool filled = EnumStringConverter.ParseBoolFlag(pathData.SheetName, true);
		bool stroked = EnumStringConverter.ParseBoolFlag(pathData.Author, true);
		switch (shape.MsoDrawingType)
		{
		case Aspose.Cells.Drawing.MsoDrawingType.Picture:
		case Aspose.Cells.Drawing.MsoDrawingType.OleObject:
			if (pathData.SheetName == null)
			{
				filled = false;
			}
			if (pathData.Author == null)
			{
				stroked = false;
			}
			break;
		case Aspose.Cells.Drawing.MsoDrawingType.CheckBox:
		case Aspose.Cells.Drawing.MsoDrawingType.RadioButton:
			if (pathData.SheetName == null)
			{
				filled = true;
			}
			break;
		}
		if (shape.Fill.FillType != Aspose.Cells.Drawing.FillType.Gradient && shape.Fill.FillType != Aspose.Cells.Drawing.FillType.Pattern)
		{
			if (!filled)
			{
				shape.IsFilled = false;
			}
			else
			{
				bool colorSet = false;
				// A fill colour containing the marker string is not parsed; when no colour is
				// applied and the fill type is None, the fill becomes Automatic.
				if (pathData.Title != null && pathData.Title.IndexOf(StringTable.xjd(-301074995)) == -1)
				{
					System.Drawing.Color color = ParseColor(pathData.Title, loadContext.SourceWorkbook.Worksheets);
					if (!color.IsEmpty)
					{
						shape.Fill.FillType = Aspose.Cells.Drawing.FillType.Solid;
						shape.Fill.SolidFill.Color = color;
						colorSet = true;
					}
				}
				if (!colorSet && shape.Fill.FillType == Aspose.Cells.Drawing.FillType.None)
				{
					shape.Fill.FillType = Aspose.Cells.Drawing.FillType.Automatic;
				}
			}
		}
		// Stroke off sets the line fill to None and ends the method before colour or weight are
		// read.
		if (!stroked)
		{
			shape.ceih().bhng().FillType = Aspose.Cells.Drawing.FillType.None;
			return;
		}
		bool lineColorSet = false;
		if (pathData.Subject != null && pathData.Subject.IndexOf(StringTable.xjd(-301074995)) == -1)
		{
			System.Drawing.Color lineColor = ParseColor(pathData.Subject, loadContext.SourceWorkbook.Worksheets);
			if (!lineColor.IsEmpty)
			{
				shape.ceih().bhng().FillType = Aspose.Cells.Drawing.FillType.Solid;
				shape.ceih().bhng().SolidFill.Color = lineColor;
				lineColorSet = true;
			}
		}
		// Without a parsed colour, a line whose fill type is None is switched to Solid and keeps
		// whatever colour it has.
		if (!lineColorSet && shape.ceih().bhng().FillType == Aspose.Cells.Drawing.FillType.None)
		{
			shape.ceih().bhng().FillType = Aspose.Cells.Drawing.FillType.Solid;
		}
		// A weight containing a comma is ignored; otherwise it is converted with ParseLength using
		// the dpi field.
		if (pathData.Keywords != null && pathData.Keywords.IndexOf(',') == -1)
		{
			shape.ceih().bhng().Weight = UnitConverter3.ParseLength(pathData.Keywords, StringTable.xjd(-301412079), dpi);
		}
	}
}
