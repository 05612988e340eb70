/// <summary>
/// Writes a picture shape from a RenderItem's image bytes into a DocumentSession's style table.
/// WriteShape visits a format marker, then WriteShapeRecords adds a positioned frame to the blip
/// index and stores the image as a blip. It also fills in page and document state records, creating
/// each shared structure on first use and updating counters on later calls. Sequence numbers come
/// from the instance's shapeCounter, so shapes written through one instance get distinct,
/// increasing numbers.
/// </summary>
internal sealed class ShapeWriter
{
	/// <summary>
	/// Advanced by 1 before and by 3 after each shape, so the first shape is written with 3, the
	/// second with 7 and the third with 11.
	/// </summary>
	private int shapeCounter = 2;

	/// <summary>
	/// Sends the writer a TextFormat named "GraphicsPath" with italic set, ahead of the shape
	/// records.
	/// </summary>
	private static void WriteShapeFormat(DocWriter clientData)
	{
		TextFormat obj = new TextFormat();
		obj.SetName("GraphicsPath");
		obj.SetItalic(true);
		clientData.Visit(obj);
	}

	public void WriteShape(RenderItem graphicsPath, AlignMode2 imageData, DocWriter clientData)
	{
		shapeCounter++;
		WriteShapeFormat(clientData);
		WriteShapeRecords(graphicsPath, clientData.GetDocument());
		shapeCounter += 3;
	}

	/// <summary>
	/// Stores imgData as a blip typed by its signature: bytes FF D8 mark JPEG and the eight-byte
	/// PNG signature marks PNG. Anything else, or data of 2 bytes or fewer, stays MsoblipError. The
	/// blip goes into the collection and also under the page state's binary handler, created on
	/// first use. The returned child count is the blip's 1-based position.
	/// </summary>
	private static int AddBlip(byte[] imgData, BlipCollection shapeContainer)
	{
		BlipType blipType = BlipType.MsoblipError;
		if (imgData.Length > 2)
		{
			if (imgData[0] == byte.MaxValue && imgData[1] == 216)
			{
				blipType = BlipType.MsoblipJpeg;
			}
			else if (imgData.Length > 8 && imgData[0] == 137 && imgData[1] == 80 && imgData[2] == 78 && imgData[3] == 71 && imgData[4] == 13 && imgData[5] == 10 && imgData[6] == 26 && imgData[7] == 10)
			{
				blipType = BlipType.MsoblipPng;
			}
		}
		KeyedPacket obj = new KeyedPacket();
		obj.SenderKey(blipType);
		obj.RecipientKey(blipType);
		obj.Offset(1L);
		obj.Extension(null);
		obj.Data(imgData);
		obj.Nonce(new byte[16]);
		obj.Size(imgData.Length);
		obj.Flags(255);
		shapeContainer.GetBlips().Add(obj);
		if (shapeContainer.eawd.GetPageState().dssa() == null)
		{
			shapeContainer.eawd.GetPageState().dssb(new BinaryFormatHandler());
		}
		BlockReader obj2 = new BlockReader();
		obj2.SetChild(obj);
		shapeContainer.eawd.GetPageState().dssa().GetChildren().Add(obj2);
		return shapeContainer.eawd.GetPageState().dssa().GetChildren().Count;
	}

	/// <summary>
	/// Keeps the blip index offsets ending with the string table's current ckkf() value. The first
	/// call stores ckkf()-1 and ckkf(), while later calls overwrite the last offset with ckkf()-1
	/// and append ckkf(). For example, 40 then 55 give 39, 40 and then 39, 54, 55.
	/// </summary>
	private static void AddFrame(RenderItem graphicsPath, int shapeId, DocumentSession office)
	{
		if (office.GetStyleTable().BlipIndex == null)
		{
			EntryTable15 entryTable = new EntryTable15();
			office.GetStyleTable().BlipIndex = entryTable;
			entryTable.GetOffsets().Add(office.GetStringTable().ckkf() - 1);
		}
		else
		{
			office.GetStyleTable().BlipIndex.GetOffsets()[office.GetStyleTable().BlipIndex.GetOffsets().Count - 1] = office.GetStringTable().ckkf() - 1;
		}
		office.GetStyleTable().BlipIndex.GetOffsets().Add(office.GetStringTable().ckkf());
		PageFrameRecord obj = new PageFrameRecord();
		obj.SetAlignX(0);
		obj.SetAlignY(0);
		obj.SetIsHidden(true);
		obj.SetSpanCount(3);
		if (obj.GetSpanCount() == 3)
		{
			obj.SetIsLocked(false);
		}
		obj.SetIndentLevel(0);
		obj.SetSequenceNumber(shapeId);
		// Bounds are in twips, with each part rounded separately: a shape at X 10pt with width
		// 20pt gets left 200 and right 600.
		obj.GetBounds().SetBottom(UnitConversion.PointsToRoundedTwips(graphicsPath.GetPosition().Y) + UnitConversion.PointsToRoundedTwips(graphicsPath.GetSize().Height));
		obj.GetBounds().SetLeft(UnitConversion.PointsToRoundedTwips(graphicsPath.GetPosition().X));
		obj.GetBounds().SetRight(UnitConversion.PointsToRoundedTwips(graphicsPath.GetPosition().X) + UnitConversion.PointsToRoundedTwips(graphicsPath.GetSize().Width));
		obj.GetBounds().SetTop(UnitConversion.PointsToRoundedTwips(graphicsPath.GetPosition().Y));
		office.GetStyleTable().BlipIndex.GetEntries().Add(obj);
	}

	/// <summary>
	/// Writes the frame, the blip and the state records for one shape, in that order. num is the
	/// new blip's 1-based position, which later goes into the shape's attribute list.
	/// </summary>
	private void WriteShapeRecords(RenderItem graphicsPath, DocumentSession office)
	{
		AddFrame(graphicsPath, shapeCounter, office);
		// The undo history holding page and document state is created lazily on the first shape.
		if (office.GetStyleTable().eawd == null)
		{
			office.GetStyleTable().eawd = new UndoHistory();
		}
		int num = AddBlip(graphicsPath.GetData(), office.GetStyleTable());
		// On the first shape this creates the serializer, bumps its secondary table values (using
		// 2 and 3 where they were zero) and adds four SpriteHeader entries. Later shapes only
		// reset the fourth value and set the third to one past the blip count.
		if (office.GetStyleTable().eawd.GetPageState().dsse() == null)
		{
			office.GetStyleTable().eawd.GetPageState().dssf(new TripleStreamSerializer());
			office.GetStyleTable().eawd.GetPageState().dsse().GetSecondaryTable().SetFirstValue(office.GetStyleTable().eawd.GetPageState().dsse().GetSecondaryTable().GetFirstValue() + 1);
			office.GetStyleTable().eawd.GetPageState().dsse().GetSecondaryTable().SetSecondValue((office.GetStyleTable().eawd.GetPageState().dsse().GetSecondaryTable().GetSecondValue() == 0) ? 2L : (office.GetStyleTable().eawd.GetPageState().dsse().GetSecondaryTable().GetSecondValue() + 1));
			office.GetStyleTable().eawd.GetPageState().dsse().GetSecondaryTable().SetThirdValue((office.GetStyleTable().eawd.GetPageState().dsse().GetSecondaryTable().GetThirdValue() == 0) ? 3L : (office.GetStyleTable().eawd.GetPageState().dsse().GetSecondaryTable().GetThirdValue() + 1));
			office.GetStyleTable().eawd.GetPageState().dsse().GetSecondaryTable().SetFourthValue(67098622L);
			office.GetStyleTable().eawd.GetPageState().dsse().GetPrimaryTable().cqxl(1L);
			office.GetStyleTable().eawd.GetPageState().dsse().GetPrimaryTable().cqxj(4L);
			office.GetStyleTable().eawd.GetPageState().dssn(new SerializedTable());
			office.GetStyleTable().eawd.GetPageState().dssm().GetRecords().Add(new SpriteHeader(byte.MaxValue, byte.MaxValue, 0, false));
			office.GetStyleTable().eawd.GetPageState().dssm().GetRecords().Add(new SpriteHeader(0, 0, byte.MaxValue, false));
			office.GetStyleTable().eawd.GetPageState().dssm().GetRecords().Add(new SpriteHeader(128, 128, 128, false));
			office.GetStyleTable().eawd.GetPageState().dssm().GetRecords().Add(new SpriteHeader(247, 0, 0, false));
		}
		else
		{
			office.GetStyleTable().eawd.GetPageState().dsse().GetSecondaryTable().SetFourthValue(67098622L);
			office.GetStyleTable().eawd.GetPageState().dsse().GetSecondaryTable().SetThirdValue(num + 1);
		}
		if (office.GetStyleTable().eawd.GetDocumentState().amol() == null)
		{
			office.GetStyleTable().eawd.GetDocumentState().amom(new DataBlock3());
		}
		if (office.GetStyleTable().eawd.GetDocumentState().amol().layout == null)
		{
			office.GetStyleTable().eawd.GetDocumentState().amol().layout = new ChunkRecord2();
		}
		// Layout position grows by one per shape, while size, flags and header mid are reset to
		// fixed values on every call.
		office.GetStyleTable().eawd.GetDocumentState().amol().layout.SetPosition(office.GetStyleTable().eawd.GetDocumentState().amol().layout.GetPosition() + 1);
		office.GetStyleTable().eawd.GetDocumentState().amol().layout.SetSize(1025L);
		office.GetStyleTable().eawd.GetDocumentState().amol().layout.SetFlags(1);
		office.GetStyleTable().eawd.GetDocumentState().amol().layout.GetHeader().SetMid(1);
		// The byuy file record and its attribute list are built once per document state.
		if (office.GetStyleTable().eawd.GetDocumentState().amol().byuy == null)
		{
			office.GetStyleTable().eawd.GetDocumentState().amol().byuy = new FileRecord();
			office.GetStyleTable().eawd.GetDocumentState().amol().byuy.GetMetadata().SetFlagBit1024(true);
			office.GetStyleTable().eawd.GetDocumentState().amol().byuy.GetMetadata().SetFlagBit512(true);
			office.GetStyleTable().eawd.GetDocumentState().amol().byuy.GetMetadata().SetFlagBit2048(true);
			office.GetStyleTable().eawd.GetDocumentState().amol().byuy.SetNotes(new RecordSerializer2());
			office.GetStyleTable().eawd.GetDocumentState().amol().byuy.GetNotes().payload = RecordSerializer2.CreateHeader().Build();
			office.GetStyleTable().eawd.GetDocumentState().amol().byuy.SetKeys(new HeaderSection());
			office.GetStyleTable().eawd.GetDocumentState().amol().byuy.GetKeys().HeaderData = HeaderSection.CreateDefaultHeader().Build();
			office.GetStyleTable().eawd.GetDocumentState().amol().byuy.SetAttributes(new Attributes());
			office.GetStyleTable().eawd.GetDocumentState().amol().byuy.GetAttributes().SetHeader(new RecordBlock());
			office.GetStyleTable().eawd.GetDocumentState().amol().byuy.GetAttributes().GetHeader().GetRecords().Add(new TimedRecord(1048576L, 447, false, false));
			office.GetStyleTable().eawd.GetDocumentState().amol().byuy.GetAttributes().GetHeader().GetRecords().Add(new TimedRecord(0L, 459, false, false));
			office.GetStyleTable().eawd.GetDocumentState().amol().byuy.GetAttributes().GetHeader().GetRecords().Add(new TimedRecord(524288L, 511, false, false));
			office.GetStyleTable().eawd.GetDocumentState().amol().byuy.GetAttributes().GetHeader().GetRecords().Add(new TimedRecord(9L, 772, false, false));
			office.GetStyleTable().eawd.GetDocumentState().amol().byuy.GetAttributes().GetHeader().GetRecords().Add(new TimedRecord(65537L, 831, false, false));
		}
		if (office.GetStyleTable().eawd.GetDocumentState().amol().glyphs == null)
		{
			office.GetStyleTable().eawd.GetDocumentState().amol().glyphs = new BinaryFormat();
		}
		// A leading picture-frame record numbered shapeCounter - 1 is added only while the glyph
		// list is empty, so it appears once, ahead of all shape records.
		if (office.GetStyleTable().eawd.GetDocumentState().amol().glyphs.GetChildren().Count == 0)
		{
			RecordParser obj = new RecordParser();
			FileRecord obj2 = new FileRecord();
			obj2.SetDigest(new DefaultPenProvider());
			obj2.GetMetadata().ResetFlags();
			obj2.GetMetadata().SetFlagBit1(true);
			obj2.GetMetadata().SetFlagBit4(true);
			obj2.GetMetadata().SetTicks(shapeCounter - 1);
			obj2.GetMetadata().SetKind(StateRecord.RecordKind.PictureFrame);
			obj.SetChild(obj2);
			office.GetStyleTable().eawd.GetDocumentState().amol().glyphs.GetChildren().Add(obj);
		}
		// Each call appends one picture-frame record numbered shapeCounter. Its labels and
		// attributes are fixed except the 260 entry, which carries num, the blip position returned
		// by AddBlip.
		RecordParser obj3 = new RecordParser();
		FileRecord obj4 = new FileRecord();
		obj4.SetNotes(new RecordSerializer2());
		obj4.GetNotes().payload = RecordSerializer2.CreateHeader().Build();
		obj4.SetKeys(new HeaderSection());
		obj4.GetKeys().HeaderData = HeaderSection.CreateDefaultHeader().Build();
		obj4.SetLabels(new Labels());
		obj4.GetLabels().bwly().SetExtra(0L);
		obj4.GetLabels().bwly().SetHigh(61730);
		obj4.GetLabels().bwly().SetMid(7);
		obj4.GetLabels().bwly().SetLow(3);
		obj4.GetLabels().bwlx(new RecordBlock());
		obj4.GetLabels().bwlw().GetRecords()
			.Add(new TimedRecord(6291456L, 447, false, false));
		obj4.GetLabels().bwlw().GetRecords()
			.Add(new TimedRecord(0L, 911, false, false));
		obj4.GetLabels().bwlw().GetRecords()
			.Add(new TimedRecord(1L, 912, false, false));
		obj4.GetLabels().bwlw().GetRecords()
			.Add(new TimedRecord(0L, 913, false, false));
		obj4.GetLabels().bwlw().GetRecords()
			.Add(new TimedRecord(1L, 914, false, false));
		obj4.GetLabels().bwlw().GetRecords()
			.Add(new TimedRecord(0L, 938, false, false));
		obj4.GetLabels().bwlw().GetRecords()
			.Add(new TimedRecord(65536L, 1343, false, false));
		obj4.GetMetadata().ResetFlags();
		obj4.GetMetadata().SetFlagBit512(true);
		obj4.GetMetadata().SetFlagBit2048(true);
		obj4.GetMetadata().SetKind(StateRecord.RecordKind.PictureFrame);
		obj4.GetMetadata().SetTicks(shapeCounter);
		obj4.SetAttributes(new Attributes());
		obj4.GetAttributes().SetHeader(new RecordBlock());
		obj4.GetAttributes().GetHeader().GetRecords()
			.Add(new TimedRecord(num, 260, true, false));
		obj4.GetAttributes().GetHeader().GetRecords()
			.Add(new TimedRecord(0L, 267, false, false));
		obj4.GetAttributes().GetHeader().GetRecords()
			.Add(new TimedRecord(393216L, 319, false, false));
		obj4.GetAttributes().GetHeader().GetRecords()
			.Add(new TimedRecord(65536L, 386, false, false));
		obj4.GetAttributes().GetHeader().GetRecords()
			.Add(new TimedRecord(65536L, 388, false, false));
		obj4.GetAttributes().GetHeader().GetRecords()
			.Add(new TimedRecord(1048576L, 447, false, false));
		obj4.GetAttributes().GetHeader().GetRecords()
			.Add(new TimedRecord(524288L, 511, false, false));
		obj4.GetAttributes().GetHeader().GetRecords()
			.Add(new TimedRecord(0L, 769, false, false));
		obj4.GetAttributes().GetHeader().GetRecords()
			.Add(new TimedRecord(0L, 904, false, false));
		obj4.GetAttributes().GetHeader().GetRecords()
			.Add(new TimedRecord(2228256L, 959, false, false));
		obj3.SetChild(obj4);
		office.GetStyleTable().eawd.GetDocumentState().amol().glyphs.GetChildren().Add(obj3);
	}
}
