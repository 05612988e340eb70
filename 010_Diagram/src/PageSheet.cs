/*
 * Serializes a page sheet to XML and builds binary records by type code, alongside a few small
 * helpers. PageSheetWriter2 writes one element for the sheet: style attributes first, then each
 * property group and each non-empty collection in a fixed order, using the same XmlStreamWriter
 * throughout. RecordReaderFactory reads the record type from the second byte of a buffer, or takes
 * a given type code, and builds the matching record class; every record it creates shares one
 * ShapeSheetLookup. The other types are a label-forwarding wrapper, a placeholder record, a
 * DPI-and-scale converter base, a section header node, a record collection that attaches its
 * schema to each added record, and a holder for two indexes and a flag.
 */
using System;
using System.Collections;
using Aspose.Diagram;

/// <summary>
/// Writes one PageSheet through a shared XmlStreamWriter. Create one instance per sheet and call
/// WriteSheet once; the other methods assume an element opened by WriteSheet is the current one.
/// </summary>
internal sealed class PageSheetWriter2
{
	private PageSheet pageSheet;

	private XmlStreamWriter writer;

	internal PageSheetWriter2(PageSheet sheet, XmlStreamWriter xmlWriter)
		: base()
	{
		pageSheet = sheet;
		writer = xmlWriter;
	}

	/// <summary>
	/// The calls below set the order of child elements in the output. WriteStyleAttributes must run
	/// straight after StartElement, before any child is written, so the attributes land on the
	/// sheet element. Only the collection sections and the ruler grid can be skipped here; the
	/// other groups are always passed to their writers.
	/// </summary>
	internal void WriteSheet()
	{
		writer.StartElement(StringTable.GetString2(-231364675));
		WriteStyleAttributes(pageSheet);
		WriteXForm();
		WritePageProps();
		WriteTheme();
		WriteRulerGrid();
		WritePageLayout();
		WritePrintProps();
		WriteScratches();
		WriteConnections();
		WriteConnectionABCDs();
		WriteActs();
		WriteLayers();
		WriteUsers();
		WriteProps();
		WriteHyperlinks();
		WriteSmartTagDefs();
		WriteAnnotations();
		WriteForeignData();
		writer.EndEmptyOrFullElement();
	}

	/// <summary>
	/// The UniqueID attribute is always written. Each style ID is written only when that style is
	/// set, so a sheet with no styles gets only the ID attribute. The null checks read the field
	/// pageSheet, while the values come from the parameter; WriteSheet passes that same field, so
	/// both refer to one object.
	/// </summary>
	private void WriteStyleAttributes(PageSheet sheet)
	{
		writer.WriteAttribute(StringTable.GetString2(-231424819), sheet.UniqueID);
		if (pageSheet.FillStyle != null)
		{
			writer.WriteAttribute(StringTable.GetString2(-231424804), sheet.FillStyle.ID);
		}
		if (pageSheet.LineStyle != null)
		{
			writer.WriteAttribute(StringTable.GetString2(-231424852), sheet.LineStyle.ID);
		}
		if (pageSheet.TextStyle != null)
		{
			writer.WriteAttribute(StringTable.GetString2(-231424836), sheet.TextStyle.ID);
		}
	}

	/// <summary>
	/// Always delegates; any decision to skip empty page properties lies inside PagePropertyWriter.
	/// </summary>
	private void WritePageProps()
	{
		PagePropertyWriter propertyWriter = new PagePropertyWriter(pageSheet.PageProps, writer);
		propertyWriter.WriteAll();
	}

	private void WriteXForm()
	{
		ValsaVoFormWriter xFormWriter = new ValsaVoFormWriter(pageSheet.XForm, writer);
		xFormWriter.WriteAll();
	}

	/// <summary>
	/// When RulerGrid.afer() returns true, no ruler grid content is written at all.
	/// </summary>
	private void WriteRulerGrid()
	{
		if (pageSheet.RulerGrid.afer())
		{
			return;
		}
		RulerGridWriter gridWriter = new RulerGridWriter(pageSheet.RulerGrid, writer);
		gridWriter.WriteAll();
	}

	/// <summary>
	/// Layout output is produced by the writer's flm method, not by a WriteAll call like the
	/// neighbouring groups.
	/// </summary>
	private void WritePageLayout()
	{
		PageLayoutWriter3 layoutWriter = new PageLayoutWriter3(pageSheet.PageLayout, writer);
		layoutWriter.flm();
	}

	private void WritePrintProps()
	{
		PrintPropsWriter2 printWriter = new PrintPropsWriter2(pageSheet.PrintProps, writer);
		printWriter.WriteAll();
	}

	/// <summary>
	/// This pattern repeats in each collection section below. An empty collection returns early, so
	/// no empty wrapper element is emitted. Otherwise one wrapper element is opened, and each item
	/// is written by its own writer inside it. All these sections use the same element-name and
	/// attribute-name string IDs and differ only in the attribute value, which is what tells the
	/// sections apart.
	/// </summary>
	private void WriteScratches()
	{
		if (pageSheet.Scratchs.Count == 0)
		{
			return;
		}
		writer.StartElement(StringTable.GetString2(-231419257));
		// WriteNonEmptyAttribute is used here, so an empty resolved value leaves the attribute
		// out.
		writer.WriteNonEmptyAttribute(StringTable.GetString2(-231419542), StringTable.GetString2(-231412837));
		foreach (Scratch scratch in pageSheet.Scratchs)
		{
			ScratchWriter scratchWriter = new ScratchWriter(scratch, writer);
			scratchWriter.WriteScratch();
		}
		// Closes the wrapper; the item writers must not leave elements open, or this would close
		// the wrong one.
		writer.EndEmptyOrFullElement();
	}

	public void WriteConnections()
	{
		if (pageSheet.Connections.Count == 0)
		{
			return;
		}
		writer.StartElement(StringTable.GetString2(-231419257));
		writer.WriteNonEmptyAttribute(StringTable.GetString2(-231419542), StringTable.GetString2(-231413361));
		foreach (Connection connection in pageSheet.Connections)
		{
			ConnectionWriter2 connectionWriter = new ConnectionWriter2(connection, writer);
			connectionWriter.WriteConnection();
		}
		writer.EndEmptyOrFullElement();
	}

	/// <summary>
	/// Uses ConnectionWriter for ConnectionABCD items, while WriteConnections uses
	/// ConnectionWriter2 for Connection items.
	/// </summary>
	public void WriteConnectionABCDs()
	{
		if (pageSheet.ConnectionABCDs.Count == 0)
		{
			return;
		}
		writer.StartElement(StringTable.GetString2(-231419257));
		writer.WriteNonEmptyAttribute(StringTable.GetString2(-231419542), StringTable.GetString2(-231413352));
		foreach (ConnectionABCD connection in pageSheet.ConnectionABCDs)
		{
			ConnectionWriter connectionWriter = new ConnectionWriter(connection, writer);
			connectionWriter.WriteConnection();
		}
		writer.EndEmptyOrFullElement();
	}

	public void WriteActs()
	{
		if (pageSheet.Acts.Count == 0)
		{
			return;
		}
		writer.StartElement(StringTable.GetString2(-231419257));
		writer.WriteNonEmptyAttribute(StringTable.GetString2(-231419542), StringTable.GetString2(-231413153));
		foreach (Act act in pageSheet.Acts)
		{
			MenuActionWriter actionWriter = new MenuActionWriter(act, writer);
			actionWriter.WriteAction();
		}
		writer.EndEmptyOrFullElement();
	}

	public void WriteLayers()
	{
		if (pageSheet.Layers.Count == 0)
		{
			return;
		}
		writer.StartElement(StringTable.GetString2(-231419257));
		writer.WriteNonEmptyAttribute(StringTable.GetString2(-231419542), StringTable.GetString2(-231373231));
		foreach (Layer layer in pageSheet.Layers)
		{
			LayerWriter2 layerWriter = new LayerWriter2(layer, writer);
			layerWriter.Write();
		}
		writer.EndEmptyOrFullElement();
	}

	/// <summary>
	/// Each UserWriter gets null as its third argument.
	/// </summary>
	public void WriteUsers()
	{
		if (pageSheet.Users.Count == 0)
		{
			return;
		}
		writer.StartElement(StringTable.GetString2(-231419257));
		writer.WriteNonEmptyAttribute(StringTable.GetString2(-231419542), StringTable.GetString2(-231413214));
		foreach (User user in pageSheet.Users)
		{
			UserWriter userWriter = new UserWriter(user, writer, null);
			userWriter.WriteUser();
		}
		writer.EndEmptyOrFullElement();
	}

	public void WriteProps()
	{
		if (pageSheet.Props.Count == 0)
		{
			return;
		}
		writer.StartElement(StringTable.GetString2(-231419257));
		writer.WriteNonEmptyAttribute(StringTable.GetString2(-231419542), StringTable.GetString2(-231439610));
		foreach (Prop prop in pageSheet.Props)
		{
			// Like the user writer, each property writer gets null as its third argument.
			ShapeSheetPropWriter propWriter = new ShapeSheetPropWriter(prop, writer, null);
			propWriter.WriteProperty();
		}
		writer.EndEmptyOrFullElement();
	}

	public void WriteHyperlinks()
	{
		if (pageSheet.Hyperlinks.Count == 0)
		{
			return;
		}
		writer.StartElement(StringTable.GetString2(-231419257));
		writer.WriteNonEmptyAttribute(StringTable.GetString2(-231419542), StringTable.GetString2(-231413240));
		foreach (Hyperlink hyperlink in pageSheet.Hyperlinks)
		{
			HyperlinkWriter hyperlinkWriter = new HyperlinkWriter(hyperlink, writer);
			hyperlinkWriter.WriteHyperlink();
		}
		writer.EndEmptyOrFullElement();
	}

	/// <summary>
	/// The theme object comes from pageSheet.aesu() and is passed straight to ThemeXmlWriter.
	/// </summary>
	private void WriteTheme()
	{
		ThemeXmlWriter themeWriter = new ThemeXmlWriter(pageSheet.aesu(), writer);
		themeWriter.WriteAll();
	}

	public void WriteSmartTagDefs()
	{
		if (pageSheet.SmartTagDefs.Count == 0)
		{
			return;
		}
		writer.StartElement(StringTable.GetString2(-231419257));
		writer.WriteNonEmptyAttribute(StringTable.GetString2(-231419542), StringTable.GetString2(-231388713));
		foreach (SmartTagDef smartTagDef in pageSheet.SmartTagDefs)
		{
			SmartTagDefWriter smartTagWriter = new SmartTagDefWriter(smartTagDef, writer);
			// Smart tag definitions are written through the writer's glx method.
			smartTagWriter.glx();
		}
		writer.EndEmptyOrFullElement();
	}

	public void WriteAnnotations()
	{
		if (pageSheet.Annotations.Count == 0)
		{
			return;
		}
		writer.StartElement(StringTable.GetString2(-231419257));
		writer.WriteNonEmptyAttribute(StringTable.GetString2(-231419542), StringTable.GetString2(-231420028));
		foreach (Annotation annotation in pageSheet.Annotations)
		{
			AnnotationWriter annotationWriter = new AnnotationWriter(annotation, writer);
			annotationWriter.WriteAnnotation();
		}
		writer.EndEmptyOrFullElement();
	}

	private void WriteForeignData()
	{
		// Written last, just before the sheet element closes.
		ForeignDataWriter foreignDataWriter = new ForeignDataWriter(pageSheet.ForeignData, writer);
		foreignDataWriter.WriteForeignData();
	}
}

/// <summary>
/// Delegates GetLabel to a NameDecorator built around the given provider with a null first
/// argument, so each label passes through that decorator.
/// </summary>
internal sealed class NameForwarder : ILabelProvider
{
	private ILabelProvider inner;

	public NameForwarder(ILabelProvider provider)
		: base()
	{
		inner = new NameDecorator(null, provider);
	}

	public string GetLabel()
	{
		return inner.GetLabel();
	}
}

/// <summary>
/// Maps record type codes to record classes. There are 22 codes: 1–6, 8–13, 15–18 and 20–25. The
/// codes 7, 14 and 19 are absent from supportedTypes and from both switches. Every record gets the
/// single lookup created in the constructor.
/// </summary>
internal sealed class RecordReaderFactory : RecordFactory2
{
	private ShapeSheetLookup lookup;

	private ConversionContext context;

	/// <summary>
	/// Only the keys matter; IsSupported checks key presence, and every value is an empty string.
	/// This key set must stay in step with both switch statements.
	/// </summary>
	private Hashtable supportedTypes = new Hashtable();

	public RecordReaderFactory()
		: base()
	{
		lookup = new ShapeSheetLookup();
		supportedTypes.Add(1, string.Empty);
		supportedTypes.Add(2, string.Empty);
		supportedTypes.Add(3, string.Empty);
		supportedTypes.Add(4, string.Empty);
		supportedTypes.Add(5, string.Empty);
		supportedTypes.Add(6, string.Empty);
		supportedTypes.Add(8, string.Empty);
		supportedTypes.Add(9, string.Empty);
		supportedTypes.Add(10, string.Empty);
		supportedTypes.Add(11, string.Empty);
		supportedTypes.Add(12, string.Empty);
		supportedTypes.Add(13, string.Empty);
		supportedTypes.Add(15, string.Empty);
		supportedTypes.Add(16, string.Empty);
		supportedTypes.Add(17, string.Empty);
		supportedTypes.Add(18, string.Empty);
		supportedTypes.Add(20, string.Empty);
		supportedTypes.Add(21, string.Empty);
		supportedTypes.Add(22, string.Empty);
		supportedTypes.Add(23, string.Empty);
		supportedTypes.Add(24, string.Empty);
		supportedTypes.Add(25, string.Empty);
	}

	/// <summary>
	/// Returns the context stored by WriteRecord. It is null until WriteRecord has been called.
	/// </summary>
	public override ConversionContext CreateRecord()
	{
		return context;
	}

	public ShapeSheetLookup GetRecordTable()
	{
		return lookup;
	}

	public override RecordBase ReadRecord(byte[] data, int offset)
	{
		return ReadRecordForShape(data, offset, null);
	}

	/// <summary>
	/// Takes the type from the byte at offset + 1, so offset + 1 must lie inside data. For example,
	/// if data[offset + 1] is 10, the result is a BlockRecord built from data at offset; if it is
	/// 7, the result is null.
	/// </summary>
	public override RecordBase ReadRecordForShape(byte[] data, int offset, Shape shape)
	{
		byte b = data[offset + 1];
		return ReadRecordByType(b, data, offset, shape);
	}

	/// <summary>
	/// Builds a record from a type and code rather than from bytes. A type outside the 22 supported
	/// codes leaves result null, and null is returned.
	/// </summary>
	public RecordBase CreateRecordFromCode(int type, int code)
	{
		RecordBase result = null;
		int num = type;
		switch (num)
		{
		case 1:
			result = CreateRecordType1(code);
			break;
		case 2:
			result = CreateRecordType2(code);
			break;
		case 3:
			result = CreateRecordType3(code);
			break;
		case 4:
			result = CreateRecordType4(code);
			break;
		case 5:
			result = CreateRecordType5(code);
			break;
		case 6:
			result = CreateRecordType6(code);
			break;
		case 8:
			result = CreateRecordType8(code);
			break;
		case 9:
			result = CreateRecordType9(code);
			break;
		case 10:
			result = CreateRecordType10(code);
			break;
		case 11:
			result = CreateRecordType11(code);
			break;
		case 12:
			result = CreateRecordType12(code);
			break;
		case 13:
			result = CreateRecordType13(code);
			break;
		case 15:
			result = CreateRecordType15(code);
			break;
		case 16:
			result = CreateRecordType16(code);
			break;
		case 17:
			result = CreateRecordType17(code);
			break;
		case 18:
			result = CreateRecordType18(code);
			break;
		case 20:
			result = CreateRecordType20(code);
			break;
		case 21:
			result = CreateRecordType21(code);
			break;
		case 22:
			result = CreateRecordType22(code);
			break;
		case 23:
			result = CreateRecordType23(code);
			break;
		case 24:
			result = CreateRecordType24(code);
			break;
		case 25:
			result = CreateRecordType25(code);
			break;
		}
		return result;
	}

	/// <summary>
	/// Stores the context for CreateRecord and passes it to the shared lookup. Call this before
	/// reading records if they rely on the lookup knowing the diagram.
	/// </summary>
	public override void WriteRecord(ConversionContext conversionContext)
	{
		context = conversionContext;
		lookup.SetDiagram(conversionContext);
	}

	public override bool IsSupported(int type)
	{
		return supportedTypes.ContainsKey(type);
	}

	/// <summary>
	/// Returns null for an unknown type through the default branch. Any exception thrown by a
	/// record constructor, such as one caused by a short buffer, is thrown again to the caller.
	/// </summary>
	[ConditionalWrite(true)]
	private RecordBase ReadRecordByType(int type, byte[] data, int offset, Shape shape)
	{
		RecordBase result;
		try
		{
			int num = type;
			switch (num)
			{
			default:
				return null;
			case 1:
				result = CreateRecordType1(data, offset);
				break;
			case 2:
				result = CreateRecordType2(data, offset);
				break;
			case 3:
				result = CreateRecordType3(data, offset);
				break;
			case 4:
				result = CreateRecordType4(data, offset);
				break;
			case 5:
				result = CreateRecordType5(data, offset);
				break;
			case 6:
				result = CreateRecordType6(data, offset);
				break;
			case 8:
				result = CreateRecordType8(data, offset);
				break;
			case 9:
				result = CreateRecordType9(data, offset);
				break;
			case 10:
				result = CreateRecordType10(data, offset);
				break;
			case 11:
				result = CreateRecordType11(data, offset);
				break;
			case 12:
				result = CreateRecordType12(data, offset);
				break;
			case 13:
				result = CreateRecordType13(data, offset);
				break;
			case 15:
				result = CreateRecordType15(data, offset);
				break;
			case 16:
				result = CreateRecordType16(data, offset);
				break;
			case 17:
				result = CreateRecordType17(data, offset);
				break;
			case 18:
				result = CreateRecordType18(data, offset);
				break;
			case 20:
				result = CreateRecordType20(data, offset);
				break;
			case 21:
				result = CreateRecordType21(data, offset);
				break;
			case 22:
				result = CreateRecordType22(data, offset);
				break;
			case 23:
				result = CreateRecordType23(data, offset);
				break;
			case 24:
				result = CreateRecordType24(data, offset);
				break;
			case 25:
				result = CreateRecordType25(data, offset);
				break;
			}
		}
		catch (Exception ex)
		{
			throw ex;
		}
		return result;
	}

	/// <summary>
	/// Each type code below has two overloads: one parses from data at offset, the other builds
	/// from a code. Both give the record the shared lookup.
	/// </summary>
	public RecordBase CreateRecordType1(byte[] data, int offset)
	{
		return new ShapeLinkRecord(data, offset, lookup);
	}

	public RecordBase CreateRecordType1(int code)
	{
		return new ShapeLinkRecord(code, lookup);
	}

	public RecordBase CreateRecordType2(byte[] data, int offset)
	{
		return new RecordType2(data, offset, lookup);
	}

	public RecordBase CreateRecordType2(int code)
	{
		return new RecordType2(code, lookup);
	}

	public RecordBase CreateRecordType3(byte[] data, int offset)
	{
		return new RecordType3(data, offset, lookup);
	}

	public RecordBase CreateRecordType3(int code)
	{
		return new RecordType3(code, lookup);
	}

	public RecordBase CreateRecordType4(byte[] data, int offset)
	{
		return new FixedSizeRecord(data, offset, lookup);
	}

	public RecordBase CreateRecordType4(int code)
	{
		return new FixedSizeRecord(code, lookup);
	}

	public RecordBase CreateRecordType5(byte[] data, int offset)
	{
		return new ExtendedRecord3(data, offset, lookup);
	}

	public RecordBase CreateRecordType5(int code)
	{
		return new ExtendedRecord3(code, lookup);
	}

	public RecordBase CreateRecordType6(byte[] data, int offset)
	{
		return new SectionRecord4(data, offset, lookup);
	}

	public RecordBase CreateRecordType6(int code)
	{
		return new SectionRecord4(code, lookup);
	}

	public RecordBase CreateRecordType8(byte[] data, int offset)
	{
		return new RecordEntry(data, offset, lookup);
	}

	public RecordBase CreateRecordType8(int code)
	{
		return new RecordEntry(code, lookup);
	}

	public RecordBase CreateRecordType9(byte[] data, int offset)
	{
		return new RecordType9(data, offset, lookup);
	}

	public RecordBase CreateRecordType9(int code)
	{
		return new RecordType9(code, lookup);
	}

	public RecordBase CreateRecordType10(byte[] data, int offset)
	{
		return new BlockRecord(data, offset, lookup);
	}

	public RecordBase CreateRecordType10(int code)
	{
		return new BlockRecord(code, lookup);
	}

	public RecordBase CreateRecordType11(byte[] data, int offset)
	{
		return new TypeRecord(data, offset, lookup);
	}

	public RecordBase CreateRecordType11(int code)
	{
		return new TypeRecord(code, lookup);
	}

	public RecordBase CreateRecordType12(byte[] data, int offset)
	{
		return new RecordType12(data, offset, lookup);
	}

	public RecordBase CreateRecordType12(int code)
	{
		return new RecordType12(code, lookup);
	}

	public RecordBase CreateRecordType13(byte[] data, int offset)
	{
		return new ControlRecord(data, offset, lookup);
	}

	public RecordBase CreateRecordType13(int code)
	{
		return new ControlRecord(code, lookup);
	}

	public RecordBase CreateRecordType15(byte[] data, int offset)
	{
		return new FixedLengthRecord(data, offset, lookup);
	}

	public RecordBase CreateRecordType15(int code)
	{
		return new FixedLengthRecord(code, lookup);
	}

	public RecordBase CreateRecordType16(byte[] data, int offset)
	{
		return new TagRecord(data, offset, lookup);
	}

	public RecordBase CreateRecordType16(int code)
	{
		return new TagRecord(code, lookup);
	}

	public RecordBase CreateRecordType17(byte[] data, int offset)
	{
		return new DataRecord(data, offset, lookup);
	}

	public RecordBase CreateRecordType17(int code)
	{
		return new DataRecord(code, lookup);
	}

	public RecordBase CreateRecordType18(byte[] data, int offset)
	{
		return new SizedRecord(data, offset, lookup);
	}

	public RecordBase CreateRecordType18(int code)
	{
		return new SizedRecord(code, lookup);
	}

	public RecordBase CreateRecordType20(byte[] data, int offset)
	{
		return new PriorityRecord(data, offset, lookup);
	}

	public RecordBase CreateRecordType20(int code)
	{
		return new PriorityRecord(code, lookup);
	}

	public RecordBase CreateRecordType21(byte[] data, int offset)
	{
		return new TypedBinaryRecord(data, offset, lookup);
	}

	public RecordBase CreateRecordType21(int code)
	{
		return new TypedBinaryRecord(code, lookup);
	}

	public RecordBase CreateRecordType22(byte[] data, int offset)
	{
		return new RecordType22(data, offset, lookup);
	}

	public RecordBase CreateRecordType22(int code)
	{
		return new RecordType22(code, lookup);
	}

	public RecordBase CreateRecordType23(byte[] data, int offset)
	{
		return new RecordType23(data, offset, lookup);
	}

	public RecordBase CreateRecordType23(int code)
	{
		return new RecordType23(code, lookup);
	}

	public RecordBase CreateRecordType24(byte[] data, int offset)
	{
		return new RecordType24(data, offset, lookup);
	}

	public RecordBase CreateRecordType24(int code)
	{
		return new RecordType24(code, lookup);
	}

	public RecordBase CreateRecordType25(byte[] data, int offset)
	{
		return new TypedRecord(data, offset, lookup);
	}

	public RecordBase CreateRecordType25(int code)
	{
		return new TypedRecord(code, lookup);
	}
}

/// <summary>
/// Fixed record created with the base arguments 5 and 1. Its text and byte output are defined
/// below.
/// </summary>
internal sealed class PlaceholderRecord : RecordBase
{
	public PlaceholderRecord()
		: base(5, 1)
	{
	}

	/// <summary>
	/// Fills the table string's format placeholders from args. string.Format throws if the format
	/// refers to more arguments than are supplied.
	/// </summary>
	public override string FormatText(params string[] args)
	{
		return string.Format(StringTable.GetString2(-231457779), args);
	}

	/// <summary>
	/// Returns GetLength() bytes, all zero except the first, which is 144. GetLength() must be at
	/// least 1, or the assignment to index 0 throws.
	/// </summary>
	public override byte[] SerializeBytes()
	{
		byte[] array = new byte[GetLength()];
		array[0] = 144;
		return array;
	}
}

/// <summary>
/// Base for conversions that depend on a DPI and a scale factor. The field initializers 96 and 1
/// never survive, because the only constructor overwrites both.
/// </summary>
internal abstract class UnitConverter
{
	private float dpi = 96f;

	protected double scale = 1d;

	public UnitConverter(float dotsPerInch, double scaleFactor)
		: base()
	{
		dpi = dotsPerInch;
		scale = scaleFactor;
	}

	protected float GetDpi()
	{
		return dpi;
	}

	/// <summary>
	/// Scales the helper's result and narrows it to float. For example, with scale 2 and a helper
	/// result of 7.5, it returns 15f.
	/// </summary>
	protected float ToScaledLength(double value)
	{
		return (float)(scale * UnitConverter2.PixelsToPointsScaled(value, dpi));
	}

	/// <summary>
	/// Same shape as ToScaledLength, but uses the PixelsToInchesAtDpi helper.
	/// </summary>
	protected float ToScaledOffset(double value)
	{
		return (float)(scale * UnitConverter2.PixelsToInchesAtDpi(value, dpi));
	}
}

/// <summary>
/// Header node built from fixed base arguments: 1, a table string, and 16399.
/// </summary>
internal sealed class ShapeSectionHeader : TextNodeBase
{
	public ShapeSectionHeader()
		: base(1, StringTable.GetString2(-231418597), 16399)
	{
	}
}

/// <summary>
/// Before each record is stored, its source is linked to this collection's schema, and the schema's
/// parent is the context given at construction.
/// </summary>
internal sealed class RecordCollection : Collection<RenderState>
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private ParentContext schema;

	internal RecordCollection(ParentContext parent)
		: base()
	{
		schema = new RecordCollectionSchema(this, parent);
	}

	internal ParentContext GetSchema()
	{
		return schema;
	}

	internal string GetRecordName()
	{
		return StringTable.GetString2(-231466523);
	}

	/// <summary>
	/// Calls wok on the record's source before adding it, so a stored record is always linked to
	/// the schema. Returns the new item's index, which is 0 for the first record added to an empty
	/// collection.
	/// </summary>
	public int AddRecord(RenderState record)
	{
		record.GetSource().wok(GetSchema());
		InnerList.Add(record);
		int num = InnerList.Count - 1;
		return num;
	}

	/// <summary>
	/// Removes the record from the list only; the link made through wok in AddRecord is not undone
	/// here.
	/// </summary>
	public void RemoveRecord(RenderState record)
	{
		InnerList.Remove(record);
	}

	/// <summary>
	/// Schema node named by the owning collection's GetRecordName, placed under the given parent,
	/// or under null when the one-argument constructor is used.
	/// </summary>
	internal sealed class RecordCollectionSchema : ParentContext
	{
		private RecordCollection owner;

		internal RecordCollectionSchema(RecordCollection collection, ParentContext parent)
			: base(collection.GetRecordName(), parent)
		{
			owner = collection;
		}

		internal RecordCollectionSchema(RecordCollection collection)
			: this(collection, null)
		{
		}
	}
}

/// <summary>
/// Plain mutable holder for two indexes and a flag. A new instance starts with both indexes at 0
/// and the flag false, and the setters do no range checks.
/// </summary>
internal sealed class PositionState
{
	private int primaryIndex;

	private int secondaryIndex;

	private bool flagged;

	public PositionState()
		: base()
	{
	}

	public int GetPrimaryIndex()
	{
		return primaryIndex;
	}

	public void SetPrimaryIndex(int value)
	{
		primaryIndex = value;
	}

	public int GetSecondaryIndex()
	{
		return secondaryIndex;
	}

	public void SetSecondaryIndex(int value)
	{
		secondaryIndex = value;
	}

	public bool IsFlagged()
	{
		return flagged;
	}

	public void SetFlagged(bool value)
	{
		flagged = value;
	}
}
