/*
 * Fills a page sheet from the page's list of binary records. Execute2 walks the records in order
 * and sends each one, by its section kind, to a Load method. Most of these hand the record to a
 * FormulaRecordReader, which writes either into an existing section of the page sheet or into a
 * new section object that is then added to one of the page sheet's collections. The format number
 * from context.wcf() picks the byte layout: up to 5, shape lists and child records come as packed
 * sub-record tables, while later versions use fixed offsets. Shape ids are resolved through
 * shapeLookup and appended to shapes, and string-reference records are routed by the record before
 * them, so record order matters.
 */
using System;

using Aspose.Diagram;

class PageLoader : ExecutableStep
{
	private Aspose.Diagram.Diagram diagram;
	private Aspose.Diagram.PageSheet pageSheet;
	private Aspose.Diagram.ShapeCollection shapes;
	/// <summary>
	/// The page's records in file order. Execute2 indexes it, LoadStringRefs looks back through it,
	/// and LoadShapes and LoadLayers filter it by kind.
	/// </summary>
	private ShapeList4 records;
	private DocumentContext2 context;
	private ShapeCollection4 shapeLookup;
	/// <summary>
	/// Receives shape-level string references. Page-level ones go to pageStrings, which the
	/// constructor builds from the result of shapeStrings.GetStringTable().
	/// </summary>
	private StyleCollection2 shapeStrings;
	private StyleCollection2 pageStrings;
	/// <summary>
	/// Passed to the Scratch, Connection, Act, Layer, User, Prop, Hyperlink and SmartTagDef
	/// readers.
	/// </summary>
	private LocalizedNameCollection localizedNames;

	/// <summary>
	/// The base step and every new section object below receive pageSheet.aesq(). Shapes found
	/// later are added to the collection that pageSheet.aest() returns here.
	/// </summary>
	public PageLoader(Aspose.Diagram.Diagram diagram, Aspose.Diagram.PageSheet pageSheet, ShapeList4 records, DocumentContext2 context, ShapeCollection4 shapeLookup, StyleCollection2 shapeStrings) : base(pageSheet.aesq())
	{
		this.diagram = diagram;
		this.pageSheet = pageSheet;
		this.shapes = pageSheet.aest();
		this.records = records;
		this.context = context;
		this.shapeLookup = shapeLookup;
		this.shapeStrings = shapeStrings;
		this.pageStrings = new StyleCollection2(shapeStrings.GetStringTable());
		this.localizedNames = new LocalizedNameCollection(this.records, context.wcf());
	}

	protected ShapeCollection4 GetContext2()
	{
		return this.shapeLookup;
	}

	protected Aspose.Diagram.ShapeCollection GetShapes()
	{
		return this.shapes;
	}

	protected Aspose.Diagram.PageSheet GetPageSheet()
	{
		return this.pageSheet;
	}

	/// <summary>
	/// Nothing to prepare; all work happens in Execute2.
	/// </summary>
	protected override void Initialize()
	{
	}

	protected override void Execute2()
	{
		// Kinds without a case are ignored. The index is passed to LoadStringRefs because that
		// method inspects earlier records.
		for (int i = 0; i < this.records.Count; i++)
		{
			BlockSegment record = this.records[i];
			switch (record.GetChunkObject())
			{
				case VisioSectionType.StringRefs:
				{
					this.LoadStringRefs(record, i);
					break;
				}
				case VisioSectionType.PageSheet:
				{
					this.LoadStyles(record);
					break;
				}
				case VisioSectionType.Guid:
				{
					this.LoadUniqueId(record);
					break;
				}
				case VisioSectionType.XForm:
				{
					this.LoadXForm(record);
					break;
				}
				case VisioSectionType.PageProps:
				{
					this.LoadPageProps(record);
					break;
				}
				case VisioSectionType.RulerGrid:
				{
					this.LoadRulerGrid(record);
					break;
				}
				case VisioSectionType.PageLayout:
				{
					this.LoadPageLayout(record);
					break;
				}
				case VisioSectionType.PrintProps:
				{
					this.LoadPrintProps(record);
					break;
				}
				case VisioSectionType.Scratch:
				{
					this.LoadScratch(record);
					break;
				}
				case VisioSectionType.Connection:
				{
					this.LoadConnection(record);
					break;
				}
				case VisioSectionType.ConnectionWithName:
				{
					this.LoadConnectionWithName(record);
					break;
				}
				case VisioSectionType.Act:
				{
					this.LoadAct(record);
					break;
				}
				case VisioSectionType.Layers:
				{
					this.LoadLayers(record);
					break;
				}
				case VisioSectionType.User:
				{
					this.LoadUser(record);
					break;
				}
				case VisioSectionType.Prop:
				{
					this.LoadProp(record);
					break;
				}
				case VisioSectionType.Hyperlink:
				{
					this.LoadHyperlink(record);
					break;
				}
				case VisioSectionType.SmartTagDef:
				{
					this.LoadSmartTagDef(record);
					break;
				}
				case VisioSectionType.Foreign:
				{
					this.LoadForeign(record);
					break;
				}
				case VisioSectionType.ForeignData:
				{
					this.LoadForeignData(record);
					break;
				}
				case VisioSectionType.Shapes:
				{
					this.LoadShapes(record);
					break;
				}

				case VisioSectionType.VersionFour:
				{
					this.LoadChildRecords(record);
					break;
				}

			}
		}
	}

	/// <summary>
	/// Reads a packed table at the end of the record: an int16 entry count at length - 4, an int16
	/// end limit at length - 2, and 4-byte entries (int16 kind, int16 start offset) stored
	/// backwards from length - 8. Only entries of kind 131 are used; the first int16 of their bytes
	/// is a shape id, which is found or created and then added to shapes.
	/// </summary>
	public virtual void IterateArray(BlockSegment record)
	{
		int length = record.GetData().Length;
		int index;
		Int16 count = BinaryConverter.ReadInt16(record.GetData(), length - 4);
		int end;
		Int16 limit = BinaryConverter.ReadInt16(record.GetData(), length - 2);
		if (count == 0)
		{
			return;
		}
		// The tail needs 4 bytes plus 4 per entry. For example, count 2 needs at least 12 bytes,
		// with entry 0 at length - 8 and entry 1 at length - 12.
		int minLength = 4 + (count * 4);
		if (length < minLength)
		{
			return;
		}
		for (index = 0; index < count; index++)
		{
			int entryOffset = length - 4 - ((index + 1) * 4);
			int kind = BinaryConverter.ReadInt16(record.GetData(), entryOffset);
			int start = BinaryConverter.ReadInt16(record.GetData(), entryOffset + 2);
			// Start offsets are rounded up to a multiple of 4: 10 becomes 12, and 12 stays 12.
			int padding = start % 4;
			if (padding != 0)
			{
				start = start + (4 - padding);
			}
			// An entry ends where the next entry starts, using that entry's raw start before
			// rounding; the last entry ends at the limit.
			if (index == (count - 1))
			{
				end = limit;
			}
			else
			{
				int nextOffset = length - 4 - ((index + 2) * 4);
				end = BinaryConverter.ReadInt16(record.GetData(), nextOffset + 2);
			}
			// The first entry whose range is empty or out of bounds ends the whole walk, so later
			// entries are not read.
			if (start > limit || start >= end || end > length)
			{
				return;
			}
			int size = end - start;
			byte[] chunk = new byte[size];
			Array.Copy(record.GetData(), start, chunk, 0, size);
			if (kind == 131)
			{
				int shapeId = BinaryConverter.ReadInt16(chunk, 0);
				Shape shape = this.GetContext2().FindOrAddShape(shapeId);
				this.GetShapes().Add(shape);
			}
		}
	}

	/// <summary>
	/// Reads an int32 shape id from the start of a ShapeID record, finds or creates that shape, and
	/// adds it to shapes.
	/// </summary>
	public virtual void UpdateShapeIdCount(BlockSegment record)
	{
		int shapeId = BinaryConverter.ReadInt32(record.GetData(), 0);
		Shape shape = this.GetContext2().FindOrAddShape(shapeId);
		this.GetShapes().Add(shape);
	}

	public void LoadShapes(BlockSegment record)
	{
		byte[] data = record.GetData();
		int offset;
		int version = context.wcf();
		// When the header flag is set, the record's extension bytes are appended after its data,
		// so the offsets below run over the combined buffer.
		if(record.GetHeader().__n95b02220f6c27221f32fbf3c())
		{
			data = new byte[record.GetData().Length + record.GetExtension().kvd().Length];
			Array.Copy(record.GetData(), data, record.GetData().Length);
			Array.Copy(record.GetExtension().kvd(), 0, data, record.GetData().Length, record.GetExtension().kvd().Length);
		}
		// Versions 3 to 5 keep the shape list as a packed table, which IterateArray reads from the
		// record itself.
		if(version == 3 || version == 4 || version == 5)
		{
			this.IterateArray(record);
			return;
		}
		// Anything of fewer than 24 bytes is too short to hold the count at offset 20, so nothing is
		// loaded.
		if(data.Length < 24)
		{
			return;
		}
		int index;
		int count = 0;
		offset = 0;
		// Newer layouts keep the id count at offset 20 and the int32 ids from offset 32. A count
		// of 3 means ids at 32, 36 and 40, which needs 44 bytes.
		count = BinaryConverter.ReadInt32(data, 20);
		offset = 32;
		// Filtered once, then scanned for each id. An id is skipped when no ShapeID record has a
		// header vba() equal to it.
		ShapeList4 shapeIdRecords = records.SelectShapesOfKind(VisioSectionType.ShapeID);
		for(index = 0; index < count; index++)
		{
			// Stops early if the declared count runs past the buffer. The offset check tests the
			// whole 4-byte id, so an id is read only when it fits inside the data.
			if(offset + 4 > data.Length)
			{
				return;
			}
			int shapeId = BinaryConverter.ReadInt32(data, offset);
			foreach(BlockSegment shapeIdRecord in shapeIdRecords)
			{
				if(shapeIdRecord.GetHeader().vba() == shapeId)
				{
					this.UpdateShapeIdCount(shapeIdRecord);
					break;
				}
			}
			offset += 4;
		}
	}

	public void LoadStyles(BlockSegment record)
	{
		// Style references are read only from version 6 on; earlier versions leave the page
		// sheet's styles untouched.
		if(context.wcf() < 6)
		{
			return;
		}
		// Line, fill and text style ids are int32 values at offsets 42, 34 and 50, each resolved
		// through the diagram's style sheets.
		int lineStyleId = BinaryConverter.ReadInt32(record.GetData(), 42);
		int fillStyleId = BinaryConverter.ReadInt32(record.GetData(), 34);
		int textStyleId = BinaryConverter.ReadInt32(record.GetData(), 50);
		this.GetPageSheet().LineStyle = this.diagram.StyleSheets.GetStyleSheet(lineStyleId);
		this.GetPageSheet().FillStyle = this.diagram.StyleSheets.GetStyleSheet(fillStyleId);
		this.GetPageSheet().TextStyle = this.diagram.StyleSheets.GetStyleSheet(textStyleId);
	}

	public void LoadUniqueId(BlockSegment record)
	{
		// The GUID bytes start at offset 0 of the record.
		this.GetPageSheet().UniqueID = new System.Guid(BinaryConverter.ReadGuid(record.GetData(), 0));
	}

	public void LoadXForm(BlockSegment record)
	{
		// Fills the page sheet's existing XForm section in place, and nothing is added to a
		// collection. PageProps, RulerGrid, PageLayout, PrintProps and Foreign load the same way.
		FormulaRecordReader reader = new XFormRecord(this.context, this.GetPageSheet().XForm, record);
		reader.Execute();
	}

	public void LoadPageProps(BlockSegment record)
	{
		FormulaRecordReader reader = new PagePropsWriter(this.context, this.GetPageSheet().PageProps, record);
		reader.Execute();
	}

	public void LoadPageProps2(BlockSegment record)
	{
		FormulaRecordReader reader = new btd(this.context, this.GetPageSheet().PageProps, record);
		reader.Execute();
	}

	public void LoadRulerGrid(BlockSegment record)
	{
		FormulaRecordReader reader = new RulerGridRecord(this.context, this.GetPageSheet().RulerGrid, record);
		reader.Execute();
	}

	public void LoadPageLayout(BlockSegment record)
	{
		FormulaRecordReader reader = new PageLayoutReader(context, this.GetPageSheet().PageLayout, record);
		reader.Execute();
	}

	public void LoadPrintProps(BlockSegment record)
	{
		FormulaRecordReader reader = new PrintPropsWriter(this.context, this.GetPageSheet().PrintProps, record);
		reader.Execute();
	}

	public void LoadScratch(BlockSegment record)
	{
		// Each Scratch record makes a new row that is appended to the page sheet, so several
		// records give several rows.
		Scratch scratch = new Aspose.Diagram.Scratch(this.GetPageSheet().aesq());
		FormulaRecordReader reader = new ScratchReader(this.context, scratch, record, this.localizedNames);
		reader.Execute();
		this.GetPageSheet().Scratchs.Add(scratch);
	}

	public void LoadConnection(BlockSegment record)
	{
		Aspose.Diagram.Connection connection = new Aspose.Diagram.Connection(this.GetPageSheet().aesq());
		FormulaRecordReader reader = new ConnectionSheet(this.context, connection, record, this.localizedNames);
		reader.Execute();
		this.GetPageSheet().Connections.Add(connection);
	}

	public void LoadConnectionWithName(BlockSegment record)
	{
		Aspose.Diagram.Connection connection = new Aspose.Diagram.Connection(this.GetPageSheet().aesq());
		// Works like LoadConnection, except that the reader also gets pageStrings.
		FormulaRecordReader reader = new ConnectionBuilder(this.context, connection, record, this.pageStrings, this.localizedNames);
		reader.Execute();
		this.GetPageSheet().Connections.Add(connection);
	}

	public void LoadAct(BlockSegment record)
	{
		Aspose.Diagram.Act act = new Aspose.Diagram.Act(this.GetPageSheet().aesq());
		FormulaRecordReader reader = new MenuActRecord(this.context, act, record, this.localizedNames, this.pageStrings);
		reader.Execute();
		this.GetPageSheet().Acts.Add(act);
	}

	public void LoadLayers(BlockSegment record)
	{
		// The Layers record itself does not become a layer. RecordPruner is given it and every
		// Layer-kind record on the page, and fills keptRecords; only those records become Layer
		// objects, in keptRecords order.
		ShapeList4 layerRecords = records.SelectShapesOfKind(VisioSectionType.Layer);
		ShapeList4 keptRecords = new ShapeList4();
		RecordPruner pruner = new RecordPruner(this.pageSheet.aesq(), record, layerRecords, keptRecords);
		pruner.Execute();
		foreach(BlockSegment layerRecord in keptRecords)
		{
			this.LoadLayer(layerRecord);
		}
	}

	public void LoadLayer(BlockSegment record)
	{
		Layer layer = new Aspose.Diagram.Layer(this.GetPageSheet().aesq());
		FormulaRecordReader reader = new LayerRecord(this.context, layer, record, this.localizedNames);
		reader.Execute();
		this.GetPageSheet().Layers.Add(layer);
	}

	public void LoadUser(BlockSegment record)
	{
		Aspose.Diagram.User user = new Aspose.Diagram.User(this.GetPageSheet().aesq());
		FormulaRecordReader reader;
		// Versions up to 5 and later versions use different reader types, but both paths add
		// exactly one User.
		if(context.wcf() <= 5)
		{
			reader = new ActiveXUserSection(this.context, user, record, this.localizedNames, this.pageStrings);
			reader.Execute();
		}
		else
		{
			reader = new UserSectionWriter2(this.context, user, record, this.localizedNames, this.pageStrings);
			reader.Execute();
		}
		this.GetPageSheet().Users.Add(user);
	}

	public void LoadProp(BlockSegment record)
	{
		Prop prop = new Aspose.Diagram.Prop(this.GetPageSheet().aesq());
		FormulaRecordReader reader;
		// As in LoadUser, the reader type depends on the version, and one Prop is added either
		// way.
		if(context.wcf() <= 5)
		{
			reader = new ShapeDataPropWriter(this.context, prop, record, this.localizedNames, this.pageStrings);
			reader.Execute();
		}
		else
		{
			reader = new PropReader(this.context, prop, record, this.localizedNames, this.pageStrings);
			reader.Execute();
		}
		this.GetPageSheet().Props.Add(prop);
	}

	public void LoadHyperlink(BlockSegment record)
	{
		Hyperlink hyperlink = new Aspose.Diagram.Hyperlink(this.GetPageSheet().aesq());
		FormulaRecordReader reader = new HyperlinkSection(this.context, hyperlink, record, this.localizedNames, this.pageStrings);
		reader.Execute();
		this.GetPageSheet().Hyperlinks.Add(hyperlink);
	}

	public void LoadSmartTagDef(BlockSegment record)
	{
		Aspose.Diagram.SmartTagDef smartTag = new Aspose.Diagram.SmartTagDef(this.GetPageSheet().aesq());
		FormulaRecordReader reader = new SmartTagRecord(this.context, smartTag, record, this.localizedNames, this.pageStrings);
		reader.Execute();
		this.GetPageSheet().SmartTagDefs.Add(smartTag);
	}

	public void LoadForeign(BlockSegment record)
	{
		FormulaRecordReader reader = new ForeignImageWriter2(this.context, this.GetPageSheet().Foreign, record);
		reader.Execute();
	}

	public void LoadForeignData(BlockSegment record)
	{
		// Unlike the other readers, this one gets no context but does get the page's whole record
		// list.
		FormulaRecordReader reader = new ForeignDataReader(this.GetPageSheet().ForeignData, record, records);
		reader.Execute();
	}

	/// <summary>
	/// Sends a string-reference record to shapeStrings when it belongs to a shape and to
	/// pageStrings otherwise. It reads the record before it, so index must be at least 1.
	/// </summary>
	public void LoadStringRefs(BlockSegment record, int index)
	{
		bool afterShapeId = false;
		VisioSectionType previous = records[index - 1].GetChunkObject();
		// After a Layer or User record, a ShapeID or ChildShapeID anywhere among the records
		// before that one marks the strings as shape-owned. For example, ShapeID, Layer,
		// StringRefs goes to shapeStrings, while PageSheet, User, StringRefs goes to pageStrings.
		if(previous == VisioSectionType.Layer || previous == VisioSectionType.User)
		{
			for(int i = 0; i < index - 1; i++)
			{
				VisioSectionType kind = records[i].GetChunkObject();
				if(kind == VisioSectionType.ShapeID || kind == VisioSectionType.ChildShapeID)
				{
					afterShapeId = true;
					break;
				}
			}
		}
		if(previous == VisioSectionType.ShapeID || previous == VisioSectionType.ChildShapeID || afterShapeId)
		{
			this.shapeStrings.Load(record, this.context.wcf());
		}
		else
		{
			// Page-level strings are loaded through LoadReplacing with its flag set, not through
			// Load.
			this.pageStrings.LoadReplacing(record, true, this.context.wcf());
		}
	}

	/// <summary>
	/// Works only for versions up to 5; later versions ignore this record. The table layout and
	/// bounds checks match IterateArray, but every entry's bytes go to DispatchRecord, not just
	/// kind 131.
	/// </summary>
	public void LoadChildRecords(BlockSegment record)
	{
		if(context.wcf() <= 5)
		{
			int start;
			int length = record.GetData().Length;
			int index;
			Int16 count = BinaryConverter.ReadInt16(record.GetData(), length - 4);
			int end;
			Int16 limit = BinaryConverter.ReadInt16(record.GetData(), length - 2);
			if(count == 0)
			{
				return;
			}
			int entryOffset;
			int padding;
			int size;
			byte[] chunk;
			int minLength = 4 + (count * 4);
			if(length < minLength)
			{
				return;
			}
			for(index = 0; index < count; index++)
			{
				entryOffset = length - 4 - ((index + 1) * 4);
				Int16 kind = BinaryConverter.ReadInt16(record.GetData(), entryOffset);
				start = BinaryConverter.ReadInt16(record.GetData(), entryOffset + 2);
				padding = (start % 4);
				if(padding != 0)
				{
					start = start + (4 - padding);
				}
				if(index == (count - 1))
				{
					end = limit;
				}
				else
				{
					int nextOffset = length - 4 - ((index + 2) * 4);
					end = BinaryConverter.ReadInt16(record.GetData(), nextOffset + 2);
				}
				if(start > limit || start >= end || end > length)
				{
					return;
				}
				size = end - start;
				chunk = new byte[size];
				Array.Copy(record.GetData(), start, chunk, 0, size);
				this.DispatchRecord(kind, chunk);
			}
		}
	}

	public void DispatchRecord(int kind, byte[] data)
	{
		// Only kinds 146 and 155 are handled; other child kinds are dropped.
		if(kind == 146)
		{
			this.LoadPagePropsData(data);
			return;
		}
		if(kind == 155)
		{
			this.LoadXFormData(data);
			return;
		}
	}

	public void LoadXFormData(byte[] data)
	{
		// Uses the same XFormRecord as LoadXForm, but built from the extracted child bytes instead
		// of a whole record.
		FormulaRecordReader reader = new XFormRecord(this.context, this.GetPageSheet().XForm, data);
		reader.Execute();
	}

	public void LoadPagePropsData(byte[] data)
	{
		// Child-record page properties use PageSetupRecord, not the PagePropsWriter used by
		// LoadPageProps.
		FormulaRecordReader reader = new PageSetupRecord(this.context, this.GetPageSheet().PageProps, data);
		reader.Execute();
	}
}
