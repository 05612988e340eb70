/*
 * Builds the shapes, controls, charts and comments of a worksheet or chart from binary drawing
 * records read off a BinaryStreamReader. Load walks the drawing records and joins each shape's
 * bytes with their continuation records. When an object record follows, it calls CreateShape,
 * which picks a shape class from the object kind and lets ReadShape parse the drawing containers;
 * type-specific readers then pull control values from object sub-records, and ReadText reads text
 * records. The fields recordType, recordData, groupStack and textReplaced carry state between
 * calls, so each step expects the reader to sit just after what the previous step consumed.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;

/// <exclude />
internal sealed class ShapeRecordLoader
{
  /// <summary>
  /// Supplies the load filter, the record reading used by ReadRecord, the compound file for control
  /// streams, and the chart-skipping call.
  /// </summary>
  [FieldFlag]
  private readonly SheetRecordLoader2 sheetLoader;
  [FieldFlag]
  private readonly BinaryStreamReader reader;
  [FieldFlag]
  private readonly Aspose.Cells.WorksheetCollection worksheets;
  /// <summary>
  /// Two-byte scratch buffer passed to every ReadUInt16 call on the reader, shared by all methods
  /// of the instance.
  /// </summary>
  private readonly byte[] headerBuffer;
  /// <summary>
  /// Computed once from the load filter. When false, most CreateShape branches leave the shape
  /// null, so ReadShape, ReadObjRecord and ReadText run in skip mode and only advance the stream.
  /// </summary>
  private readonly bool loadShapes;
  [FieldFlag]
  private readonly Aspose.Cells.Worksheet worksheet;
  [FieldFlag]
  private readonly object parent;
  /// <summary>
  /// Type of the last record header read. It is overwritten by nearly every method, so it only
  /// describes the most recent read.
  /// </summary>
  private ushort recordType;
  /// <summary>
  /// Payload of the last record read through ReadRecord. ReadShape and ReadObjSubRecords take it as
  /// the object record of the shape being built. ReadPictures points it at a fixed template array
  /// instead.
  /// </summary>
  private byte[] recordData;
  /// <summary>
  /// Collection that new shapes are added to. Load replaces it when a drawing container starts a
  /// new collection, and otherwise falls back to the worksheet's ShapesInternal.
  /// </summary>
  private Aspose.Cells.Drawing.ShapeCollection shapes;
  private bool hasAutoFilter;
  /// <summary>
  /// Area of the worksheet's autofilter, captured in Load. The ComboBox branch of CreateShape uses
  /// it to drop the filter's dropdown controls.
  /// </summary>
  private Aspose.Cells.Range autoFilterRange;
  /// <summary>
  /// Stack of open group shapes, innermost last. ReadShape pushes groups and charges child sizes to
  /// them, and AddToGroup attaches shapes and pops groups whose remaining size reaches zero.
  /// </summary>
  private ArrayList groupStack;
  /// <summary>
  /// Reset at the start of each Load. Counts combo boxes that CreateShape dropped because they sit
  /// on the autofilter header.
  /// </summary>
  internal int skippedComboBoxCount;
  /// <summary>
  /// Set by ReadShape when embedded XML replaced the shape or its text. ReadText reads it to route
  /// text into AlternateTextBody and to ignore the text record's linked cell.
  /// </summary>
  private bool textReplaced;

  /// <summary>
  /// Only stores the context. loadShapes is taken from the sheet loader's filter here, so a change
  /// to the filter after construction has no effect on this loader.
  /// </summary>
  internal ShapeRecordLoader(SheetRecordLoader2 sheetLoader, BinaryStreamReader reader, Aspose.Cells.WorksheetCollection worksheets, Aspose.Cells.Worksheet worksheet, object parent)
  {
    this.sheetLoader = sheetLoader;
    this.reader = reader;
    this.worksheet = worksheet;
    this.worksheets = worksheets;
    this.parent = parent;
    loadShapes = !Aspose.Cells.Drawing.ShapeCollection.IsShapeLoadingSkipped(sheetLoader.LoadFilter);
    headerBuffer = new byte[2];
  }

  internal bool IsChart()
  {
    return parent is Aspose.Cells.Charts.Chart;
  }

  /// <summary>
  /// Reads drawing records from the current position until a record of another type appears. Each
  /// record is either a drawing-container start, a shape with an object record, a trailing block of
  /// pictures, or connector data. Each shape is added to the collection, placed in its group and
  /// formatted in that order. The ReadPictures branch and the connector branch end the loop by
  /// returning early; the other exit rewinds so the caller sees the next record's type.
  /// </summary>
  internal void Load()
  {
    if (groupStack == null)
      groupStack = new ArrayList();
    skippedComboBoxCount = 0;
    // Rewinds two bytes so the first iteration re-reads the type word at the current position; the
    // caller has already read that word.
    reader.SeekRelative(-2);
    hasAutoFilter = false;
    autoFilterRange = (Aspose.Cells.Range) null;
    // Chart sheets have no autofilter. For a worksheet, the filter area is kept so the ComboBox
    // branch can recognise the filter's dropdown controls.
    if (!IsChart() && worksheet.HasAutofilter)
    {
      Aspose.Cells.AutoFilter autoFilter = worksheet.AutoFilter;
      autoFilterRange = new Aspose.Cells.Range(autoFilter.FilterArea, worksheet.Cells);
      hasAutoFilter = true;
    }
    int length = 0;
    while (true)
    {
      recordType = reader.ReadUInt16(headerBuffer);
      // Type 127 records are skipped whole. The int at offset 4 is the total size, and the bytes
      // not already inside this record are skipped header by header. For example, a total of 1000
      // in a 204-byte record leaves 1000 - 200 = 800 bytes. Headers are then read and their sizes
      // skipped until the count drops to zero or below.
      if (recordType == 127)
      {
        length = ReadRecord();
        int remaining = BitConverter.ToInt32(recordData, 4) - (length - 4);
        while (remaining > 0)
        {
          recordType = reader.ReadUInt16(headerBuffer);
          int size = reader.ReadUInt16(headerBuffer);
          reader.SeekRelative(size);
          remaining -= size;
        }
        continue;
      }
      if (recordType != 60 && recordType != 236)
        break;
      length = ReadRecord();
      int offset = 0;
      // Bytes 2 and 3 hold the type word 61442 (0xF002) of a container that opens a new drawing. A
      // fresh ShapeCollection is created with the drawing id taken from the upper 12 bits of the
      // word at offset 8.
      if (recordData[2] == 2 && recordData[3] == 240)
      {
        int drawingId = BitConverter.ToInt16(recordData, offset + 8) >> 4;
        shapes = new Aspose.Cells.Drawing.ShapeCollection(worksheets, worksheet, worksheets.GetWorkbookDrawing(), parent, drawingId);
        // Keeps the workbook-wide maximum drawing id at least as large as every id read, so ids
        // handed out later do not collide.
        if (drawingId > worksheets.GetWorkbookDrawing().GetDrawingGroup().GetMaxDrawingId())
          worksheets.GetWorkbookDrawing().GetDrawingGroup().SetMaxDrawingId((ushort) drawingId);
        SetShapes(shapes);
        // Steps over the two 8-byte headers to reach the shape count and last shape id. It then
        // moves past those 8 bytes to the first child record.
        offset += 16;
        shapes.GetDrawingContainer().GetDrawingRecord().SetShapeCount(BitConverter.ToInt32(recordData, offset));
        shapes.GetDrawingContainer().GetDrawingRecord().SetLastShapeId(BitConverter.ToInt32(recordData, offset + 4));
        offset += 8;
        ushort childType = 0;
        bool scanning = true;
        // Walks the container's children. Type 61720 is skipped, and type 61728 is kept whole,
        // header included, as regroup data. Type 61443 moves past its own 8-byte header and past
        // its first child, then stops, leaving offset at the first shape inside the group. Any
        // other type sets offset to length, so nothing more is parsed from this record.
        while (scanning)
        {
          childType = BitConverter.ToUInt16(recordData, offset + 2);
          switch (childType)
          {
            case 61720:
              offset += 8 + BitConverter.ToInt32(recordData, offset + 4);
              break;
            case 61728:
              byte[] regroupData = new byte[8 + BitConverter.ToInt32(recordData, offset + 4)];
              Array.Copy((Array) recordData, offset, (Array) regroupData, 0, regroupData.Length);
              shapes.GetDrawingContainer().GetRegroupRecord().RegroupData = regroupData;
              offset += regroupData.Length;
              break;
            case 61443:
              offset += 8;
              offset += 8 + BitConverter.ToInt32(recordData, offset + 4);
              break;
            default:
              offset = length;
              scanning = false;
              break;
          }
          if (childType == 61443 || offset >= length)
            break;
        }
      }
      // Bytes left in the record belong to a shape, or to connector data, that starts at offset.
      if (offset < length)
      {
        // A record without a container start reuses the collection from an earlier record in this
        // Load, or else the worksheet's existing collection.
        if (shapes == null)
          shapes = worksheet.ShapesInternal;
        // Type 61445 (0xF005) holds connector data. Its total size, with the 8-byte header, is
        // copied through CopyRecordData because it may run into continuation records.
        // ReadConnectors then links connectors to already loaded shapes, and Load returns without
        // rewinding.
        if (recordData[offset + 2] == 5 && recordData[offset + 3] == 240)
        {
          int solverSize = BitConverter.ToInt32(recordData, offset + 4) + 8;
          if (solverSize != 0)
          {
            byte[] solverData = new byte[solverSize];
            CopyRecordData(0, offset, solverData, 0, solverSize, length);
            ReadConnectors(solverData);
          }
          return;
        }
        // Copies the shape's bytes out of recordData, then appends every following 60 or 236
        // record. This keeps one shape's data contiguous even when it is split over several
        // records.
        byte[] drawingData = new byte[length - offset];
        Array.Copy((Array) recordData, offset, (Array) drawingData, 0, length - offset);
        recordType = reader.ReadUInt16(headerBuffer);
        while (recordType == 60 || recordType == 236)
        {
          length = ReadRecord();
          byte[] combined = new byte[drawingData.Length + length];
          Array.Copy((Array) drawingData, 0, (Array) combined, 0, drawingData.Length);
          Array.Copy((Array) recordData, 0, (Array) combined, drawingData.Length, length);
          drawingData = combined;
          recordType = reader.ReadUInt16(headerBuffer);
        }
        // No object record follows, so the joined data can only hold pictures. Data longer than 16
        // bytes is handed to ReadPictures, and the two-byte rewind leaves the non-drawing record
        // for the caller.
        if (recordType != 93)
        {
          if (drawingData.Length > 16)
            ReadPictures(drawingData);
          reader.SeekRelative(-2);
          return;
        }
        // Reads the object record into recordData; CreateShape and ReadShape use it implicitly.
        // The byte at index 4 is the object kind, which GetDrawingType maps. A null result means
        // the shape was filtered or skipped and is not added.
        length = ReadRecord();
        Aspose.Cells.Drawing.Shape shape = CreateShape(drawingData, 0, GetDrawingType(recordData[4]));
        if (shape != null)
        {
          shapes.AddShape(shape, (Stream) null);
          AddToGroup(shape);
          ApplyFormatting(shape);
        }
      }
    }
    reader.SeekRelative(-2);
  }

  /// <summary>
  /// Turns shape containers of type 61444 with instance 75 into pictures; these carry no object
  /// record of their own. recordData is pointed at a fixed template object record before each
  /// CreateShape call, so ReadObjRecord has something to parse. The loop needs more than 16 bytes
  /// left and stops early if a record claims more bytes than the whole data.
  /// </summary>
  private void ReadPictures(byte[] data)
  {
    int offset = 0;
    Aspose.Cells.Drawing.Shape shape;
    byte[] objRecord = new byte[] { 21, 0, 18, 0, 8, 0, 1, 0, 17, 96, 0, 0, 0, 0, 140, 13, 57, 5, 0, 0, 0, 0, 7, 0, 2, 0, 255, 255, 8, 0, 2, 0, 1, 0, 0, 0, 0, 0 };
    recordData = objRecord;
    int pictureCount = 0;
    while (offset + 16 < data.Length)
    {
      int type = BitConverter.ToUInt16(data, offset + 2);
      int recordLength = BitConverter.ToInt32(data, offset + 4);
      if (recordLength > data.Length)
        return;
      int instance = BitConverter.ToUInt16(data, offset + 8) >> 4;
      int size = 8 + recordLength;
      if (type != 61444 || instance != 75)
      {
        offset += 8 + recordLength;
      }
      else
      {
        pictureCount++;
        // Writes the low two bytes of the running count at template offset 6, where ReadObjRecord
        // reads the object id. The first picture gets id 1, the second id 2, and so on.
        Buffer.BlockCopy((Array) BitConverter.GetBytes(pictureCount), 0, (Array) objRecord, 6, 2);
        byte[] shapeData = new byte[size];
        Buffer.BlockCopy((Array) data, offset, (Array) shapeData, 0, size);
        offset += size;
        shape = CreateShape(shapeData, 0, Aspose.Cells.Drawing.MsoDrawingType.Picture);
        if (shape != null)
        {
          shapes.AddShape(shape, (Stream) null);
          AddToGroup(shape);
          ApplyFormatting(shape);
        }
      }
    }
  }

  /// <summary>
  /// Turns connector entries into ConnectionInfo on connector shapes. shapeIndexes maps each loaded
  /// shape's id to its collection index. The walk starts at 8 to pass the container header; each
  /// child is a 32-bit header word plus a 32-bit length.
  /// </summary>
  private void ReadConnectors(byte[] data)
  {
    Hashtable shapeIndexes = new Hashtable();
    for (int index = 0; index < shapes.Count; ++index)
      shapeIndexes[(object) shapes[index].GetDrawingInfo().GetShapeRecord().GetShapeId()] = (object) index;
    int offset = 8;
    while (offset < data.Length)
    {
      uint header = BitConverter.ToUInt32(data, offset);
      int recordLength = BitConverter.ToInt32(data, offset + 4);
      offset += 8;
      // Only entries whose whole header word equals 4027711489 (0xF0120001) are read. Payload
      // offsets 4, 8 and 12 hold the start shape, end shape and connector ids, and offsets 16 and
      // 20 hold the connection sites.
      if (header == 4027711489u)
      {
        int startShape = BitConverter.ToInt32(data, offset + 4);
        int endShape = BitConverter.ToInt32(data, offset + 8);
        int connector = BitConverter.ToInt32(data, offset + 12);
        int startSite = BitConverter.ToInt32(data, offset + 16);
        int endSite = BitConverter.ToInt32(data, offset + 20);
        // A link is kept only when both sites are set (not -1) and all three ids belong to loaded
        // shapes; Hashtable returns null for a missing key. For example, connector 1027 at index 5
        // joining 1025 (index 3, site 2) to 1026 (index 4, site 0) gets BoundingBox(3, 2, 4, 0).
        if (startSite != -1 && endSite != -1 && shapeIndexes[(object) startShape] != null && shapeIndexes[(object) endShape] != null && shapeIndexes[(object) connector] != null)
        {
          startShape = (int) shapeIndexes[(object) startShape];
          endShape = (int) shapeIndexes[(object) endShape];
          connector = (int) shapeIndexes[(object) connector];
          shapes[connector].ConnectionInfo = new BoundingBox(startShape, startSite, endShape, endSite);
        }
      }
      offset += recordLength;
    }
  }

  /// <summary>
  /// Chooses a concrete shape class by drawingType. ReadShape parses the drawing bytes and the
  /// object record in recordData, and may return a different object. Kind-specific data is then
  /// read from the stream or the sub-records. Most classes are created only when loadShapes is
  /// true; otherwise null goes to ReadShape so the bytes are consumed without building anything. A
  /// null return tells Load to add nothing.
  /// </summary>
  private Aspose.Cells.Drawing.Shape CreateShape(byte[] drawingData, int index, Aspose.Cells.Drawing.MsoDrawingType drawingType)
  {
    Aspose.Cells.Drawing.Shape shape = (Aspose.Cells.Drawing.Shape) null;
    switch (drawingType)
    {
      case Aspose.Cells.Drawing.MsoDrawingType.Group:
        {
          if (loadShapes)
            shape = (Aspose.Cells.Drawing.Shape) new Aspose.Cells.Drawing.GroupShape(shapes);
          int size;
          shape = ReadShape(out size, shape, drawingData, 0, recordData);
          break;
        }
      case Aspose.Cells.Drawing.MsoDrawingType.Chart:
        {
          // With charts filtered out, the reader is handed to sheetLoader.ReadScenarioSection and
          // null is returned, so nothing is added for this object.
          if ((sheetLoader.LoadFilter & Aspose.Cells.LoadDataFilterOptions.Chart) == 0)
          {
            sheetLoader.ReadScenarioSection(reader);
            return (Aspose.Cells.Drawing.Shape) null;
          }
          Aspose.Cells.Charts.Chart chart;
          // A chart inside a chart becomes a child chart. A chart on a worksheet is created for
          // that sheet and registered in its chart list before parsing.
          if (parent is Aspose.Cells.Charts.Chart)
          {
            chart = ((Aspose.Cells.Charts.Chart) parent).CreateChildChart(true);
          }
          else
          {
            chart = new Aspose.Cells.Charts.Chart(worksheets[worksheet.Index], shapes);
            worksheet.ChartsInternal.AddChart(chart);
          }
          shape = (Aspose.Cells.Drawing.Shape) chart.ChartObject;
          int size;
          shape = ReadShape(out size, shape, drawingData, 0, recordData);
          // ChartReaderV8 runs after ReadShape, which may have consumed continuation records after
          // the object record, so the chart reader starts at the records that follow.
          ChartReaderV8 chartReader = new ChartReaderV8(sheetLoader, reader, worksheets, worksheet, chart);
          chartReader.Read();
          break;
        }
      case Aspose.Cells.Drawing.MsoDrawingType.Comment:
        {
          Aspose.Cells.Drawing.Texts.FontSettingCollection commentText = (Aspose.Cells.Drawing.Texts.FontSettingCollection) null;
          // The comment object is created against the worksheet's comment list, and its text body
          // receives the text that ReadText reads next.
          if (loadShapes)
          {
            Aspose.Cells.Comment comment = new Aspose.Cells.Comment(worksheet.CommentsInternal);
            shape = (Aspose.Cells.Drawing.Shape) comment.CommentShape;
            commentText = comment.GetTextBody();
          }
          int size;
          shape = ReadShape(out size, shape, drawingData, 0, recordData);
          ReadText(shape, commentText, true);
          break;
        }
      case Aspose.Cells.Drawing.MsoDrawingType.TextBox:
        {
          Aspose.Cells.Drawing.Texts.FontSettingCollection textBody = (Aspose.Cells.Drawing.Texts.FontSettingCollection) null;
          if (loadShapes)
          {
            shape = (Aspose.Cells.Drawing.Shape) new Aspose.Cells.Drawing.TextBox(shapes);
            textBody = shape.TextBody;
          }
          int size = 0;
          shape = ReadShape(out size, shape, drawingData, 0, recordData);
          // size is what remained of the shape container's declared length when the joined bytes
          // ran out. A nonzero value means more of the container follows in the stream, and
          // ReadText skips that record before the text record. Equation shapes skip text reading.
          if (size > 0 && !shape.IsEquation)
            ReadText(shape, textBody, true);
          // Only a shape that is still a TextBox after ReadShape goes into the worksheet's text
          // box list; embedded XML can replace the object.
          if (loadShapes && !IsChart() && shape.MsoDrawingType == Aspose.Cells.Drawing.MsoDrawingType.TextBox)
            worksheet.GetTextBoxCollection().AddTextBox((Aspose.Cells.Drawing.TextBox) shape);
          break;
        }
      case Aspose.Cells.Drawing.MsoDrawingType.CheckBox:
        {
          Aspose.Cells.Drawing.CheckBox checkBox = (Aspose.Cells.Drawing.CheckBox) null;
          Aspose.Cells.Drawing.Texts.FontSettingCollection textBody = (Aspose.Cells.Drawing.Texts.FontSettingCollection) null;
          if (loadShapes)
          {
            checkBox = new Aspose.Cells.Drawing.CheckBox(shapes);
            shape = (Aspose.Cells.Drawing.Shape) checkBox;
            textBody = shape.TextBody;
          }
          int size = 0;
          shape = ReadShape(out size, shape, drawingData, 0, recordData);
          ReadText(shape, textBody, true);
          if (loadShapes)
          {
            // ReadShape may return a replacement object. The replacement is used only if it is
            // also a CheckBox; otherwise the originally created checkBox is read and registered.
            if (shape.MsoDrawingType == Aspose.Cells.Drawing.MsoDrawingType.CheckBox)
              checkBox = (Aspose.Cells.Drawing.CheckBox) shape;
            ReadCheckBox(checkBox);
            if (!IsChart())
              worksheet.GetCheckBoxCollection().AddCheckBox(checkBox);
          }
          break;
        }
      case Aspose.Cells.Drawing.MsoDrawingType.Picture:
        {
          int size = 0;
          // Picture is created even when loadShapes is false, so picture bytes are always parsed
          // and the filter is applied afterwards.
          Aspose.Cells.Drawing.Picture picture = new Aspose.Cells.Drawing.Picture(shapes);
          shape = (Aspose.Cells.Drawing.Shape) picture;
          shape = ReadShape(out size, shape, drawingData, 0, recordData);
          if (shape is Aspose.Cells.Drawing.Picture)
          {
            picture = (Aspose.Cells.Drawing.Picture) shape;
            ReadPictureData(picture);
            // An OLE object is kept only when the OleObject filter is on. Its data is copied from
            // the parsed picture into a new OleObject carrying the same object id, and the result
            // is null when the filter is off.
            if (IsOleObject(shape))
            {
              if ((sheetLoader.LoadFilter & Aspose.Cells.LoadDataFilterOptions.OleObject) != 0)
              {
                Aspose.Cells.Drawing.OleObject oleObject = new Aspose.Cells.Drawing.OleObject(shapes);
                Aspose.Cells.CopyOptions copyOptions = new Aspose.Cells.CopyOptions(CopyMode.Default, worksheets.GetSettings(), worksheets.GetSettings());
                copyOptions.IsLoading = true;
                oleObject.CopyFrom(shape, copyOptions);
                oleObject.SetObjectId(shape.GetObjectId());
                if (ReadOleObject(oleObject))
                {
                  shape = (Aspose.Cells.Drawing.Shape) oleObject;
                  if (!IsChart())
                    worksheet.GetOleObjectCollection().AddOleObject(oleObject);
                  oleObject.SetIsLoaded(true);
                }
                else if (!IsChart())
                  worksheet.GetPictureCollection().AddPicture(picture);
              }
              else
                shape = (Aspose.Cells.Drawing.Shape) null;
            }
            else if (shape.MsoDrawingType == Aspose.Cells.Drawing.MsoDrawingType.Picture)
            {
              // Plain pictures are kept when the Picture filter is on, or when shapes are loaded
              // and the picture is a control. Any other kind returned by ReadShape is dropped when
              // shapes are not loaded.
              if ((sheetLoader.LoadFilter & Aspose.Cells.LoadDataFilterOptions.Picture) != 0 || loadShapes && ((Aspose.Cells.Drawing.Picture) shape).IsControl())
              {
                if (!IsChart())
                  worksheet.GetPictureCollection().AddPicture(picture);
              }
              else
                shape = (Aspose.Cells.Drawing.Shape) null;
            }
            else if (!loadShapes)
              shape = (Aspose.Cells.Drawing.Shape) null;
          }
          break;
        }
      case Aspose.Cells.Drawing.MsoDrawingType.Button:
        {
          Aspose.Cells.Drawing.Texts.FontSettingCollection textBody = (Aspose.Cells.Drawing.Texts.FontSettingCollection) null;
          if (loadShapes)
          {
            shape = (Aspose.Cells.Drawing.Shape) new Aspose.Cells.Drawing.Button(shapes);
            textBody = shape.TextBody;
          }
          int size = 0;
          shape = ReadShape(out size, shape, drawingData, 0, recordData);
          ReadText(shape, textBody, true);
          break;
        }
      case Aspose.Cells.Drawing.MsoDrawingType.ComboBox:
        {
          Aspose.Cells.Drawing.ComboBox comboBox = (Aspose.Cells.Drawing.ComboBox) null;
          if (loadShapes)
          {
            comboBox = new Aspose.Cells.Drawing.ComboBox(shapes);
            shape = (Aspose.Cells.Drawing.Shape) comboBox;
          }
          int size = 0;
          shape = ReadShape(out size, shape, drawingData, 0, recordData);
          if (loadShapes)
          {
            // Only top-level combo boxes (empty group stack) on a worksheet with a filter are
            // tested. A position with from-column 255 and from-row 0 is treated as from-row 256
            // before the comparison with the filter area. A match is counted and null is returned,
            // so the dropdown is not added as a shape.
            if (autoFilterRange != null && hasAutoFilter && groupStack.Count == 0)
            {
              DrawingObjectPosition position = shape.GetDrawingInfo().GetPosition();
              int fromColumn = position.GetFromColumn();
              int fromRow = position.GetFromRow();
              if (fromColumn == (int) byte.MaxValue && fromRow == 0)
                fromRow = 256;
              if (position.GetToColumn() == autoFilterRange.GetCellArea().StartRow && position.GetToRow() == autoFilterRange.GetCellArea().StartRow + 1 && fromRow - fromColumn >= 1 && fromRow <= autoFilterRange.GetCellArea().EndColumn + 1 && fromColumn >= autoFilterRange.GetCellArea().StartColumn)
              {
                ++skippedComboBoxCount;
                return (Aspose.Cells.Drawing.Shape) null;
              }
            }
            // A combo box that is not dropped has its selection, list items and links read from
            // its object sub-records.
            ReadComboBox(comboBox);
          }
          break;
        }
      case Aspose.Cells.Drawing.MsoDrawingType.RadioButton:
        {
          Aspose.Cells.Drawing.RadioButton radioButton = (Aspose.Cells.Drawing.RadioButton) null;
          Aspose.Cells.Drawing.Texts.FontSettingCollection textBody = (Aspose.Cells.Drawing.Texts.FontSettingCollection) null;
          if (loadShapes)
          {
            radioButton = new Aspose.Cells.Drawing.RadioButton(shapes);
            shape = (Aspose.Cells.Drawing.Shape) radioButton;
            textBody = shape.TextBody;
          }
          int size = 0;
          shape = ReadShape(out size, shape, drawingData, 0, recordData);
          ReadText(shape, textBody, true);
          if (loadShapes)
            ReadRadioButton(radioButton);
          break;
        }
      case Aspose.Cells.Drawing.MsoDrawingType.ListBox:
        {
          Aspose.Cells.Drawing.ListBox listBox = (Aspose.Cells.Drawing.ListBox) null;
          if (loadShapes)
          {
            listBox = new Aspose.Cells.Drawing.ListBox(shapes);
            shape = (Aspose.Cells.Drawing.Shape) listBox;
          }
          int size = 0;
          shape = ReadShape(out size, shape, drawingData, 0, recordData);
          if (loadShapes)
            ReadListBox(listBox);
          break;
        }
      case Aspose.Cells.Drawing.MsoDrawingType.Label:
        {
          // Label is created whether or not shapes are loaded, so its text is read into a real
          // text body in both cases.
          Aspose.Cells.Drawing.Label label = new Aspose.Cells.Drawing.Label(shapes);
          shape = (Aspose.Cells.Drawing.Shape) label;
          int size = 0;
          shape = ReadShape(out size, shape, drawingData, 0, recordData);
          ReadText(shape, label.TextBody, true);
          break;
        }
      case Aspose.Cells.Drawing.MsoDrawingType.GroupBox:
        {
          Aspose.Cells.Drawing.Texts.FontSettingCollection textBody = (Aspose.Cells.Drawing.Texts.FontSettingCollection) null;
          if (loadShapes)
          {
            shape = (Aspose.Cells.Drawing.Shape) new Aspose.Cells.Drawing.GroupBox(shapes);
            textBody = shape.TextBody;
          }
          int size = 0;
          shape = ReadShape(out size, shape, drawingData, 0, recordData);
          ReadText(shape, textBody, true);
          break;
        }
      case Aspose.Cells.Drawing.MsoDrawingType.ScrollBar:
        {
          int size = 0;
          // Without loadShapes the null shape still goes through ReadShape, so the object record
          // and drawing bytes are consumed in skip mode.
          if (!loadShapes)
          {
            ReadShape(out size, shape, drawingData, 0, recordData);
          }
          else
          {
            Aspose.Cells.Drawing.ScrollBar scrollBar = new Aspose.Cells.Drawing.ScrollBar(shapes);
            shape = (Aspose.Cells.Drawing.Shape) scrollBar;
            shape = ReadShape(out size, shape, drawingData, 0, recordData);
            ReadScrollBar(scrollBar);
          }
          break;
        }
      case Aspose.Cells.Drawing.MsoDrawingType.Spinner:
        {
          int size = 0;
          if (!loadShapes)
          {
            ReadShape(out size, shape, drawingData, 0, recordData);
          }
          else
          {
            Aspose.Cells.Drawing.Spinner spinner = new Aspose.Cells.Drawing.Spinner(shapes);
            shape = (Aspose.Cells.Drawing.Shape) spinner;
            shape = ReadShape(out size, shape, drawingData, 0, recordData);
            ReadSpinner(spinner);
          }
          break;
        }
      case Aspose.Cells.Drawing.MsoDrawingType.CellsDrawing:
        {
          if (loadShapes)
            shape = (Aspose.Cells.Drawing.Shape) new Aspose.Cells.Drawing.CellsDrawing(shapes);
          int size;
          shape = ReadShape(out size, shape, drawingData, 0, recordData);
          // A nonzero size means the container continues in the next drawing record.
          // ReadTrailingRecords reads that record for text, connectors, tertiary properties or the
          // next shape.
          if (size != 0)
            ReadTrailingRecords(shape);
          break;
        }
      case Aspose.Cells.Drawing.MsoDrawingType.Oval:
        {
          if (loadShapes)
            shape = (Aspose.Cells.Drawing.Shape) new Aspose.Cells.Drawing.Oval(shapes);
          int size;
          shape = ReadShape(out size, shape, drawingData, 0, recordData);
          if (size != 0)
            ReadTrailingRecords(shape);
          break;
        }
      case Aspose.Cells.Drawing.MsoDrawingType.Rectangle:
        {
          Aspose.Cells.Drawing.Texts.FontSettingCollection textBody = (Aspose.Cells.Drawing.Texts.FontSettingCollection) null;
          if (loadShapes)
          {
            shape = (Aspose.Cells.Drawing.Shape) new Aspose.Cells.Drawing.RectangleShape(shapes);
            textBody = shape.TextBody;
          }
          int size;
          shape = ReadShape(out size, shape, drawingData, 0, recordData);
          // Text for rectangles and arcs is read only when the container continues past the joined
          // bytes, as with the text box branch.
          if (size != 0)
            ReadText(shape, textBody, true);
          break;
        }
      case Aspose.Cells.Drawing.MsoDrawingType.Arc:
        {
          Aspose.Cells.Drawing.Texts.FontSettingCollection textBody = (Aspose.Cells.Drawing.Texts.FontSettingCollection) null;
          if (loadShapes)
          {
            shape = (Aspose.Cells.Drawing.Shape) new Aspose.Cells.Drawing.ArcShape(shapes);
            textBody = shape.TextBody;
          }
          int size;
          shape = ReadShape(out size, shape, drawingData, 0, recordData);
          if (size != 0)
            ReadText(shape, textBody, true);
          break;
        }
      case Aspose.Cells.Drawing.MsoDrawingType.Line:
        {
          if (loadShapes)
            shape = (Aspose.Cells.Drawing.Shape) new Aspose.Cells.Drawing.LineShape(shapes);
          int size;
          shape = ReadShape(out size, shape, drawingData, 0, recordData);
          break;
        }
      case Aspose.Cells.Drawing.MsoDrawingType.Polygon:
        {
          if (loadShapes)
            shape = (Aspose.Cells.Drawing.Shape) new FreeformShape(shapes);
          int size;
          shape = ReadShape(out size, shape, drawingData, 0, recordData);
          break;
        }
      case Aspose.Cells.Drawing.MsoDrawingType.DialogBox:
        {
          if (loadShapes)
            shape = (Aspose.Cells.Drawing.Shape) new Aspose.Cells.Drawing.DialogBox(shapes);
          int size;
          shape = ReadShape(out size, shape, drawingData, 0, recordData);
          if (size != 0)
            ReadTrailingRecords(shape);
          break;
        }
      // Kinds without a case get a generic Shape of that kind, built without parsing drawingData
      // or the object record; the result is null when shapes are not loaded.
      default:
        if (loadShapes)
          shape = new Aspose.Cells.Drawing.Shape(shapes, drawingType, (object) shapes);
        break;
    }
    return shape;
  }

  private void ApplyFormatting(Aspose.Cells.Drawing.Shape shape)
  {
    // A shape without a fixed layout is marked for layout and formatted right away. Load and
    // ReadPictures call this after AddToGroup, so group membership is already set.
    shape.NeedsLayout = !shape.HasFixedLayout();
    if (shape.NeedsLayout)
    {
      ShapeFormatter formatter = new ShapeFormatter(shape);
      formatter.Format();
    }
  }

  /// <summary>
  /// Attaches a shape to the innermost open group and closes every group whose remaining size has
  /// reached zero. A group shape was pushed by ReadShape itself, so it is attached to the group
  /// below it. The closing scan then starts below it, so a just-opened group is never closed here.
  /// For example, with the stack [G1, G2] a leaf joins G2; a new group G3 on [G1, G2, G3] joins G2.
  /// </summary>
  private void AddToGroup(Aspose.Cells.Drawing.Shape shape)
  {
    if (groupStack.Count == 0)
      return;
    int count = groupStack.Count;
    if (shape.MsoDrawingType == Aspose.Cells.Drawing.MsoDrawingType.Group)
    {
      count--;
      if (count > 0)
        ((Aspose.Cells.Drawing.GroupShape) groupStack[count - 1]).AddChild(shape);
    }
    else
      ((Aspose.Cells.Drawing.GroupShape) groupStack[count - 1]).AddChild(shape);
    // Closes groups from innermost outward and stops at the first one still expecting bytes,
    // because an open inner group keeps its ancestors open as well.
    for (int index = count - 1; index >= 0; index--)
    {
      if (((Aspose.Cells.Drawing.GroupShape) groupStack[index]).GetRemainingSize() != 0)
        break;
      Aspose.Cells.Drawing.GroupShape groupShape = (Aspose.Cells.Drawing.GroupShape) groupStack[index];
      ArrayList children = groupShape.GetChildren();
      bool resized = false;
      double widthScale = 1.0;
      double heightScale = 1.0;
      bool hasFixedChild = false;
      for (int childIndex = 0; childIndex < children.Count; childIndex++)
      {
        if (((Aspose.Cells.Drawing.Shape) children[childIndex]).HasFixedLayout())
        {
          hasFixedChild = true;
          break;
        }
      }
      // Only a top-level group with nonzero size and no fixed-layout child is grown to cover its
      // children. Child edges are rounded to whole units, and growth happens only when a child
      // passes the group bounds by more than 5. For example, left 0, width 100 and a child right
      // edge of 120.4 give 120 > 105, so widthScale is 1.2 and the bounds width becomes 120.
      if (!hasFixedChild && !groupShape.IsInGroup && groupShape.Width != 0 && groupShape.Height != 0)
      {
        double right = groupShape.GetGroupBounds().Width + groupShape.GetGroupBounds().Left;
        double bottom = groupShape.GetGroupBounds().Height + groupShape.GetGroupBounds().Top;
        for (int childIndex = 0; childIndex < children.Count; childIndex++)
        {
          double[] bounds = ((Aspose.Cells.Drawing.Shape) children[childIndex]).GetBounds(false);
          int childRight = (int) (bounds[0] + bounds[2] + 0.5);
          if (childRight > right)
            right = childRight;
          int childBottom = (int) (bounds[1] + bounds[3] + 0.5);
          if (childBottom > bottom)
            bottom = childBottom;
        }
        resized = right > groupShape.GetGroupBounds().Width + groupShape.GetGroupBounds().Left + 5.0 || bottom > groupShape.GetGroupBounds().Height + groupShape.GetGroupBounds().Top + 5.0;
        if (resized)
        {
          widthScale = (right - groupShape.GetGroupBounds().Left) / groupShape.GetGroupBounds().Width;
          heightScale = (bottom - groupShape.GetGroupBounds().Top) / groupShape.GetGroupBounds().Height;
          groupShape.GetGroupBounds().Width = right - groupShape.GetGroupBounds().Left;
          groupShape.GetGroupBounds().Height = bottom - groupShape.GetGroupBounds().Top;
        }
      }
      // The scale goes to the anchor's extended properties when they exist. Otherwise the group's
      // own size is scaled and truncated, for example a width of 200 becomes 240.
      if (resized && !groupShape.IsInGroup)
      {
        if (groupShape.GetDrawingInfo().GetPosition().GetExtendedProperties() != null)
        {
          groupShape.GetDrawingInfo().GetPosition().GetExtendedProperties().WidthScale = widthScale;
          groupShape.GetDrawingInfo().GetPosition().GetExtendedProperties().HeightScale = heightScale;
        }
        else
        {
          groupShape.Width = (int) (groupShape.Width * widthScale);
          groupShape.Height = (int) (groupShape.Height * heightScale);
        }
      }
      groupStack.RemoveAt(index);
    }
  }

  /// <summary>
  /// Maps the object-kind byte of an object record to a drawing type. Codes 2 and 24 both give
  /// Rectangle, and 6 and 13 both give TextBox. Codes 10, 21 to 23, 26 to 28 and anything above 30
  /// throw ArgumentException, which ends Load.
  /// </summary>
  internal Aspose.Cells.Drawing.MsoDrawingType GetDrawingType(byte val)
  {
    switch (val)
    {
      case 0:
        return Aspose.Cells.Drawing.MsoDrawingType.Group;
      case 1:
        return Aspose.Cells.Drawing.MsoDrawingType.Line;
      case 2:
      case 24:
        return Aspose.Cells.Drawing.MsoDrawingType.Rectangle;
      case 3:
        return Aspose.Cells.Drawing.MsoDrawingType.Oval;
      case 4:
        return Aspose.Cells.Drawing.MsoDrawingType.Arc;
      case 5:
        return Aspose.Cells.Drawing.MsoDrawingType.Chart;
      case 6:
      case 13:
        return Aspose.Cells.Drawing.MsoDrawingType.TextBox;
      case 7:
        return Aspose.Cells.Drawing.MsoDrawingType.Button;
      case 8:
        return Aspose.Cells.Drawing.MsoDrawingType.Picture;
      case 9:
        return Aspose.Cells.Drawing.MsoDrawingType.Polygon;
      case 11:
        return Aspose.Cells.Drawing.MsoDrawingType.CheckBox;
      case 12:
        return Aspose.Cells.Drawing.MsoDrawingType.RadioButton;
      case 14:
        return Aspose.Cells.Drawing.MsoDrawingType.Label;
      case 15:
        return Aspose.Cells.Drawing.MsoDrawingType.DialogBox;
      case 16:
        return Aspose.Cells.Drawing.MsoDrawingType.Spinner;
      case 17:
        return Aspose.Cells.Drawing.MsoDrawingType.ScrollBar;
      case 18:
        return Aspose.Cells.Drawing.MsoDrawingType.ListBox;
      case 19:
        return Aspose.Cells.Drawing.MsoDrawingType.GroupBox;
      case 20:
        return Aspose.Cells.Drawing.MsoDrawingType.ComboBox;
      case 25:
        return Aspose.Cells.Drawing.MsoDrawingType.Comment;
      case 29:
        return Aspose.Cells.Drawing.MsoDrawingType.Unknown;
      case 30:
        return Aspose.Cells.Drawing.MsoDrawingType.CellsDrawing;
      default:
        throw new ArgumentException(StringTable.GetString(-301927582));
    }
  }

  /// <summary>
  /// Splits an object record's sub-records into separate arrays, each holding a 2-byte type, a
  /// 2-byte size and the payload. The first 22 bytes hold the fields ReadObjRecord reads directly,
  /// so splitting starts at 22. Sub-records of type 4 go to MacroRecord instead of the list. A null
  /// record only walks the data and consumes any continuation records, so the stream position is
  /// the same as when loading.
  /// </summary>
  private void ReadObjSubRecords(DrawingRecord record, byte[] buffer)
  {
    int index = 22;
    ArrayList subRecords;
    bool skip;
    if (record == null)
    {
      skip = true;
      subRecords = (ArrayList) null;
    }
    else
    {
      skip = false;
      subRecords = new ArrayList();
    }
    while (index < buffer.Length)
    {
      // A type 19 sub-record is taken as running to the end of the buffer. If its declared size
      // ends exactly one byte before the buffer end, following type 60 records are appended as its
      // continuation. Reading stops at a record that opens a drawing container (bytes 15, 0, then
      // 2 or 4, then 240); the rewind of length + 4 leaves that record for the caller.
      if (buffer[index] == 19)
      {
        int size = BitConverter.ToUInt16(buffer, index + 2);
        int total = buffer.Length - index;
        if (size != 0 && size + 4 < total && size + index + 4 == buffer.Length - 1)
        {
          ArrayList continuations = skip ? (ArrayList) null : new ArrayList();
          while (true)
          {
            recordType = reader.ReadUInt16(headerBuffer);
            if (recordType != 60)
            {
              reader.SeekRelative(-2);
              break;
            }
            int length = ReadRecord();
            if (length > 4 && recordData[0] == 15 && recordData[1] == 0 && (recordData[2] == 4 || recordData[2] == 2) && recordData[3] == 240)
            {
              reader.SeekRelative(-(length + 4));
              break;
            }
            if (!skip)
              continuations.Add((object) recordData);
            total += length;
          }
          if (!skip)
          {
            byte[] combined = new byte[total];
            Array.Copy((Array) buffer, index, (Array) combined, 0, buffer.Length - index);
            int position = buffer.Length - index;
            for (int continuationIndex = 0; continuationIndex < continuations.Count; ++continuationIndex)
            {
              byte[] continuation = (byte[]) continuations[continuationIndex];
              Array.Copy((Array) continuation, 0, (Array) combined, position, continuation.Length);
              position += continuation.Length;
            }
            if (combined[0] == 4)
            {
              if (record != null)
                record.MacroRecord = combined;
            }
            else
              subRecords.Add((object) combined);
          }
        }
        else if (!skip)
        {
          byte[] rest = new byte[buffer.Length - index];
          Array.Copy((Array) buffer, index, (Array) rest, 0, rest.Length);
          if (rest[0] == 4)
          {
            if (record != null)
              record.MacroRecord = rest;
          }
          else
            subRecords.Add((object) rest);
        }
        break;
      }
      // Stops when no full header is left, or when a sub-record would reach the end of the buffer.
      // For example, with a 40-byte buffer, index 22 and size 14, 22 + 2 + 14 = 38 < 40, so 18
      // bytes are copied and the next index is 40.
      if (index + 2 >= buffer.Length)
        break;
      int subRecordSize = BitConverter.ToUInt16(buffer, index + 2);
      if (index + 2 + subRecordSize >= buffer.Length)
        break;
      if (!skip)
      {
        byte[] subRecord = new byte[subRecordSize + 4];
        Array.Copy((Array) buffer, index, (Array) subRecord, 0, subRecord.Length);
        if (subRecord[0] == 4)
        {
          if (record != null)
            record.MacroRecord = subRecord;
        }
        else
          subRecords.Add((object) subRecord);
      }
      // A type 0 sub-record marks the end; it is still copied before the loop stops.
      if (buffer[index] == 0)
        break;
      index += subRecordSize + 4;
    }
    if (record != null)
      record.SubRecords = subRecords;
  }

  /// <summary>
  /// Scans the sub-records in order. A type 8 entry records whether bit 1 of its byte 4 is set. At
  /// the first type 9 entry, a size exceeding its formula length plus 2 by exactly 4 returns true;
  /// otherwise the stored bit is returned. For example, size 30 with formula length 24 gives 30 -
  /// 26 = 4, so true. Without a type 9 entry the result is false.
  /// </summary>
  internal bool IsOleObject(Aspose.Cells.Drawing.Shape shape)
  {
    ArrayList subRecords = shape.GetObjectRecord().SubRecords;
    bool flag = false;
    if (subRecords == null || subRecords.Count == 0)
      return false;
    for (int index = 0; index < subRecords.Count; ++index)
    {
      byte[] numArray = (byte[]) subRecords[index];
      if (numArray[0] == 9)
      {
        ushort num1 = BitConverter.ToUInt16(numArray, 2);
        int num2 = BitConverter.ToUInt16(numArray, 4) + 2;
        if (num1 - num2 == 4)
          return true;
        return flag;
      }
      if (numArray[0] == 8 && numArray.Length > 4)
        flag = (numArray[4] & 2) != 0;
    }
    return false;
  }

  /// <summary>
  /// Takes the OLE details out of the sub-records and keeps the rest. Types 0 and 7 are dropped,
  /// and type 8 sets the picture flags. Type 9 gives either the link target or the ProgID and
  /// storage id. Every shown path returns true.
  /// </summary>
  internal bool ReadOleObject(Aspose.Cells.Drawing.OleObject oleObject)
  {
    ArrayList subRecords = oleObject.GetObjectRecord().SubRecords;
    if (subRecords == null || subRecords.Count == 0)
      return true;
    ArrayList arrayList = new ArrayList();
    byte[] buffer = (byte[]) null;
    int index1 = 0;
    for (int index2 = 0; index2 < subRecords.Count; ++index2)
    {
      buffer = (byte[]) subRecords[index2];
      switch (buffer[0])
      {
        case 0:
          continue;
        case 7:
          continue;
        case 8:
          oleObject.SetPictureFlags(buffer[4]);
          continue;
        case 9:
          index1 = 2;
          int num1 = BitConverter.ToUInt16(buffer, index1);
          // For a link, a size equal to formula length plus 2 means a sheet and name reference.
          // The sheet index at 13 and the 1-based name index at 15 are stored, and the method
          // returns at once, leaving SubRecords as they were. Any size other than formula length
          // plus 6 also returns at once.
          if (oleObject.IsLink)
          {
            int num2 = BitConverter.ToUInt16(buffer, index1 + 2);
            if (num2 + 2 == num1)
            {
              int sheetIndex = BitConverter.ToInt16(buffer, 13);
              int nameIndex = BitConverter.ToInt32(buffer, 15) - 1;
              oleObject.SetLinkSheetIndex(sheetIndex);
              oleObject.SetLinkNameIndex(nameIndex);
              return true;
            }
            if (num2 + 6 != num1)
              return true;
            ushort index3 = BitConverter.ToUInt16(buffer, index1 + 2);
            index1 = 18;
            // The ProgID length sits at offset 18: one byte here, a 16-bit value in the embedded
            // branch below. Byte 20 selects one byte per character when 0 and UTF-16 otherwise,
            // and characters start at 21. The 32-bit stream id is read at the formula length plus
            // 6.
            int index4 = buffer[index1];
            if (buffer[index1 + 2] == 0)
              oleObject.ProgID = StringCodec.ReadCompressedString(buffer, index1 + 3, index4);
            else
              oleObject.ProgID = Encoding.Unicode.GetString(buffer, index1 + 3, index4 * 2);
            index1 = index3 + 6;
            oleObject.SetStreamId(BitConverter.ToInt32(buffer, index1));
            continue;
          }
          ushort num5 = BitConverter.ToUInt16(buffer, index1 + 2);
          index1 = 18;
          int num6 = BitConverter.ToUInt16(buffer, index1);
          if (buffer[index1 + 2] == 0)
            oleObject.ProgID = StringCodec.ReadCompressedString(buffer, index1 + 3, num6);
          else
            oleObject.ProgID = Encoding.Unicode.GetString(buffer, index1 + 3, num6 * 2);
          index1 = num5 + 6;
          oleObject.SetStreamId(BitConverter.ToInt32(buffer, index1));
          continue;
      }
      arrayList.Add((object) buffer);
    }
    // The unconsumed sub-records replace the originals, or null when none are left.
    if (arrayList.Count > 0)
      oleObject.GetObjectRecord().SubRecords = arrayList;
    else
      oleObject.GetObjectRecord().SubRecords = (ArrayList) null;
    return true;
  }

  /// <summary>
  /// Reads picture options from type 8 sub-records and link data from type 9. A type 9 entry whose
  /// byte 12 is not 2 holds a link formula, copied from 12 onward. Otherwise, for controls, it
  /// holds a stream offset and size after the formula, followed by optional linked-cell and
  /// input-range fields.
  /// </summary>
  internal void ReadPictureData(Aspose.Cells.Drawing.Picture picture)
  {
    ArrayList subRecords = picture.GetObjectRecord().SubRecords;
    if (subRecords == null || subRecords.Count == 0)
      return;
    byte[] buffer = (byte[]) null;
    for (int index = 0; index < subRecords.Count; ++index)
    {
      buffer = (byte[]) subRecords[index];
      switch (buffer[0])
      {
        case 0:
          break;
        case 7:
          break;
        case 8:
          if (buffer[2] == 2)
            picture.SetPictureOptions(BitConverter.ToInt16(buffer, 4));
          break;
        case 9:
          int formulaSize = BitConverter.ToUInt16(buffer, 4);
          if (formulaSize != 0)
          {
            int size = BitConverter.ToUInt16(buffer, 6);
            if (buffer[12] != 2)
            {
              picture.LinkFormula = new byte[size];
              Array.Copy((Array) buffer, 12, (Array) picture.LinkFormula, 0, size);
              picture.HasControlLink = false;
            }
            else
            {
              try
              {
                if (picture.IsControl())
                {
                  int offset = 6 + formulaSize;
                  int streamOffset = BitConverter.ToInt32(buffer, offset);
                  int streamSize = BitConverter.ToInt32(buffer, offset + 4);
                  offset += 8;
                  ControlShapeInfo control = (ControlShapeInfo) null;
                  // An embedded-storage control is read from a compound-file storage whose name is
                  // a string-table prefix plus the hex stream offset; the whole storage is saved
                  // into a byte array. Other controls take streamSize bytes at streamOffset from
                  // one shared stream. In both cases the bytes are wrapped in an UnknownControl.
                  if (picture.IsEmbeddedStorage())
                  {
                    string storageName = StringTable.GetString(-301428415) + NumberFormatter.FormatHex(streamOffset);
                    CompoundStorage storage = sheetLoader.ReadState.GetCompoundFile().GetStorage(storageName);
                    if (storage != null)
                    {
                      EncryptionContext context = new EncryptionContext(storage);
                      MemoryStream memoryStream = new MemoryStream();
                      context.SaveTo((Stream) memoryStream);
                      control = new ControlShapeInfo(false);
                      control.Control = new Aspose.Cells.Drawing.ActiveXControls.UnknownControl((Aspose.Cells.Drawing.Shape) picture, memoryStream.ToArray(), Aspose.Cells.Drawing.ActiveXControls.ActiveXPersistenceType.Storage);
                    }
                  }
                  else
                  {
                    MemoryStream controlStream = sheetLoader.ReadState.GetCompoundFile().GetStream(StringTable.GetString(-301428396));
                    if (controlStream != null)
                    {
                      controlStream.Seek((long) streamOffset, SeekOrigin.Begin);
                      byte[] controlData = new byte[streamSize];
                      controlStream.Read(controlData, 0, streamSize);
                      control = new ControlShapeInfo(false);
                      control.Control = new Aspose.Cells.Drawing.ActiveXControls.UnknownControl((Aspose.Cells.Drawing.Shape) picture, controlData, Aspose.Cells.Drawing.ActiveXControls.ActiveXPersistenceType.StreamInit);
                    }
                  }
                  if (control != null)
                  {
                    control.Name = picture.Name;
                    control.ShapeIdText = EnumStringConverter.FormatId(picture.GetDrawingInfo().GetShapeRecord().GetShapeId());
                    picture.ControlInfo = control;
                  }
                  // Skips an extra block whose size precedes it. The linked-cell and input-range
                  // fields follow, each starting with a 2-byte field size; when that size is
                  // nonzero, the data length sits at the field start and the data starts 6 bytes
                  // later.
                  int extraSize = BitConverter.ToInt32(buffer, offset);
                  offset += 4 + extraSize;
                  int fieldSize = BitConverter.ToInt16(buffer, offset);
                  offset += 2;
                  if (fieldSize != 0)
                  {
                    int linkedCellSize = BitConverter.ToInt16(buffer, offset);
                    picture.LinkedCellData = new byte[linkedCellSize];
                    Array.Copy((Array) buffer, offset + 6, (Array) picture.LinkedCellData, 0, linkedCellSize);
                    offset += fieldSize;
                  }
                  fieldSize = BitConverter.ToInt16(buffer, offset);
                  offset += 2;
                  if (fieldSize != 0)
                  {
                    int inputRangeSize = BitConverter.ToInt16(buffer, offset);
                    picture.InputRangeData = new byte[inputRangeSize];
                    Array.Copy((Array) buffer, offset + 6, (Array) picture.InputRangeData, 0, inputRangeSize);
                    offset += fieldSize;
                  }
                }
              }
              catch
              {
              }
            }
          }
          break;
      }
    }
  }

  /// <summary>
  /// Walks the sub-records from last to first. Types 10 and 18 give the check state from byte 4: 0
  /// is unchecked, 1 checked, 2 mixed, and other values leave it unchanged. Type 18 also sets
  /// Shadow when bit 0 of byte 10 is clear. Type 20 gives the linked cell: a length byte at 4 and
  /// data from 10. The rest are kept in reverse of their original order.
  /// </summary>
  internal void ReadCheckBox(Aspose.Cells.Drawing.CheckBox checkBox)
  {
    ArrayList subRecords = checkBox.GetObjectRecord().SubRecords;
    if (subRecords == null || subRecords.Count == 0)
      return;
    byte[] buffer = (byte[]) null;
    int index = 0;
    ArrayList arrayList = new ArrayList();
    for (int num1 = subRecords.Count - 1; num1 >= 0; --num1)
    {
      buffer = (byte[]) subRecords[num1];
      switch (buffer[0])
      {
        case 0:
          continue;
        case 10:
        case 18:
          index = 4;
          switch (buffer[index])
          {
            case 0:
              checkBox.SetValue(Aspose.Cells.Drawing.CheckValueType.UnChecked);
              break;
            case 1:
              checkBox.SetValue(Aspose.Cells.Drawing.CheckValueType.Checked);
              break;
            case 2:
              checkBox.SetValue(Aspose.Cells.Drawing.CheckValueType.Mixed);
              break;
          }
          if (buffer[0] != 18)
            continue;
          checkBox.Shadow = (buffer[10] & 1) == 0;
          continue;
        case 20:
          index = 4;
          int num2 = buffer[index];
          index += 6;
          byte[] destinationArray = new byte[num2];
          Array.Copy((Array) buffer, index, (Array) destinationArray, 0, num2);
          checkBox.LinkedCellData = destinationArray;
          continue;
      }
      arrayList.Add((object) buffer);
    }
    if (arrayList.Count > 0)
      checkBox.GetObjectRecord().SubRecords = arrayList;
    else
      checkBox.GetObjectRecord().SubRecords = (ArrayList) null;
  }

  /// <summary>
  /// Same walk as ReadCheckBox. CheckedFlag is true only for the value 1 at byte 4, and types 0, 11
  /// and 17 are dropped.
  /// </summary>
  internal void ReadRadioButton(Aspose.Cells.Drawing.RadioButton radioButton)
  {
    ArrayList subRecords = radioButton.GetObjectRecord().SubRecords;
    if (subRecords == null || subRecords.Count == 0)
      return;
    byte[] buffer = (byte[]) null;
    int index = 0;
    ArrayList arrayList = new ArrayList();
    for (int num1 = subRecords.Count - 1; num1 >= 0; --num1)
    {
      buffer = (byte[]) subRecords[num1];
      switch (buffer[0])
      {
        case 0:
          continue;
        case 11:
          continue;
        case 17:
          continue;
        case 10:
        case 18:
          index = 4;
          radioButton.CheckedFlag = buffer[index] == 1;
          if (buffer[0] != 18)
            continue;
          radioButton.Shadow = (buffer[10] & 1) == 0;
          continue;
        case 20:
          index = 4;
          int num2 = buffer[index];
          index += 6;
          byte[] destinationArray = new byte[num2];
          Array.Copy((Array) buffer, index, (Array) destinationArray, 0, num2);
          radioButton.LinkedCellData = destinationArray;
          continue;
      }
      arrayList.Add((object) buffer);
    }
    if (arrayList.Count > 0)
      radioButton.GetObjectRecord().SubRecords = arrayList;
    else
      radioButton.GetObjectRecord().SubRecords = (ArrayList) null;
  }

  /// <summary>
  /// A locked position, set by ReadShape for placement code 1, stops all sub-record reading for the
  /// combo box.
  /// </summary>
  internal void ReadComboBox(Aspose.Cells.Drawing.ComboBox comboBox)
  {
    if (comboBox.GetDrawingInfo().GetPosition().GetIsLocked())
      return;
    ArrayList subRecords = comboBox.GetObjectRecord().SubRecords;
    if (subRecords == null || subRecords.Count == 0)
      return;
    byte[] buffer = (byte[]) null;
    int index1 = 0;
    int num1 = 0;
    ArrayList arrayList = new ArrayList();
    for (int index2 = subRecords.Count - 1; index2 >= 0; --index2)
    {
      buffer = (byte[]) subRecords[index2];
      switch (buffer[0])
      {
        case 0:
          continue;
        case 12:
          continue;
        // The formula size is at 4 and the byte at 6 is kept in num1; when a formula exists, num1
        // bytes are copied from index 12. A reference starting with byte 35 whose name index is
        // past the workbook's name list is discarded. After this, index1 points at the 1-based
        // selected index: 8 without a formula, 15 with a 7-byte formula. A value of 0 selects
        // nothing.
        case 19:
          index1 = 4;
          int num2 = BitConverter.ToUInt16(buffer, index1);
          num1 = buffer[index1 + 2];
          index1 += 2;
          if (num2 != 0)
          {
            byte[] destinationArray = new byte[num1];
            Array.Copy((Array) buffer, index1 + 6, (Array) destinationArray, 0, num1);
            if (destinationArray[0] == 35 && BitConverter.ToInt16(destinationArray, 1) - 1 >= worksheets.NameList.Count)
              destinationArray = (byte[]) null;
            comboBox.InputRangeData = destinationArray;
            index1 += num2;
          }
          index1 += 2;
          int selectedIndex = BitConverter.ToUInt16(buffer, index1) - 1;
          if (selectedIndex >= 0)
            comboBox.SetSelectedIndex(selectedIndex);
          // In the flags byte two past the selection, bit 3 clear means Shadow, and bit 1 means
          // literal items may follow. For the ComboBox kind, the drop-down line count is read and
          // a Unicode string is stepped over, padded to an even length.
          comboBox.Shadow = (buffer[index1 + 2] & 8) == 0;
          bool flag = (buffer[index1 + 2] & 2) != 0;
          index1 += 6;
          if (comboBox.MsoDrawingType == Aspose.Cells.Drawing.MsoDrawingType.ComboBox)
          {
            comboBox.DropDownLines = BitConverter.ToUInt16(buffer, index1 + 2);
            index1 += 6;
            int start = index1;
            StringCodec.ReadUnicodeString(buffer, ref index1);
            if ((index1 - start) % 2 == 1)
              ++index1;
          }
          // Literal items are read only when flag is set, no input range formula exists, num1 is
          // nonzero and bytes remain. Each item has a 16-bit length, an encoding byte (0 for one
          // byte per character) and the characters; num1 and the buffer end both bound the loop.
          if (!flag || num2 != 0 || num1 == 0 || index1 >= buffer.Length)
            continue;
          ArrayList items = new ArrayList();
          for (int itemIndex = 0; itemIndex < num1 && index1 < buffer.Length; ++itemIndex)
          {
            num2 = BitConverter.ToUInt16(buffer, index1);
            if (buffer[index1 + 2] == 0)
            {
              items.Add((object) Encoding.ASCII.GetString(buffer, index1 + 3, num2));
              index1 += 3 + num2;
            }
            else
            {
              items.Add((object) Encoding.Unicode.GetString(buffer, index1 + 3, num2 * 2));
              index1 += 3 + num2 * 2;
            }
          }
          comboBox.ItemValues = new string[items.Count];
          for (int itemIndex = 0; itemIndex < items.Count; ++itemIndex)
            comboBox.ItemValues[itemIndex] = (string) items[itemIndex];
          continue;
        case 14:
          index1 = 4;
          num1 = BitConverter.ToUInt16(buffer, index1);
          index1 += 6;
          byte[] numArray1 = new byte[num1];
          Array.Copy((Array) buffer, index1, (Array) numArray1, 0, num1);
          comboBox.LinkedCellData = numArray1;
          continue;
      }
      arrayList.Add((object) buffer);
    }
    if (arrayList.Count > 0)
      comboBox.GetObjectRecord().SubRecords = arrayList;
    else
      comboBox.GetObjectRecord().SubRecords = (ArrayList) null;
  }

  /// <summary>
  /// Copies a linked-cell formula whose 16-bit length is at offset 4 and whose bytes start at
  /// offset 10.
  /// </summary>
  private void ReadLinkedCell(Aspose.Cells.Drawing.Shape shape, byte[] buffer)
  {
    int num1 = 4;
    int numBytes = BitConverter.ToUInt16(buffer, num1);
    num1 += 6;
    byte[] numArray = new byte[numBytes];
    Array.Copy((Array) buffer, num1, (Array) numArray, 0, numBytes);
    shape.LinkedCellData = numArray;
  }

  /// <summary>
  /// From last to first: type 4 becomes the macro record and type 14 the linked cell. Type 12 gives
  /// current, min, max, increment and page change as 16-bit values from offset 8, horizontal when
  /// byte 18 is 1, and Shadow when bit 7 of byte 22 is clear. SubRecords is then cleared, so only
  /// these values remain.
  /// </summary>
  internal void ReadSpinner(Aspose.Cells.Drawing.Spinner spinner)
  {
    ArrayList subRecords = spinner.GetObjectRecord().SubRecords;
    if (subRecords == null || subRecords.Count == 0)
      return;
    byte[] buffer = (byte[]) null;
    int num1 = 0;
    ArrayList arrayList = new ArrayList();
    for (int index = subRecords.Count - 1; index >= 0; --index)
    {
      buffer = (byte[]) subRecords[index];
      switch (buffer[0])
      {
        case 0:
          continue;
        case 4:
          spinner.GetObjectRecord().MacroRecord = buffer;
          continue;
        case 14:
          ReadLinkedCell((Aspose.Cells.Drawing.Shape) spinner, buffer);
          continue;
        case 12:
          num1 = 8;
          spinner.CurrentValueRaw = BitConverter.ToUInt16(buffer, num1);
          spinner.MinRaw = BitConverter.ToUInt16(buffer, num1 + 2);
          spinner.MaxRaw = BitConverter.ToUInt16(buffer, num1 + 4);
          spinner.IncrementRaw = BitConverter.ToUInt16(buffer, num1 + 6);
          spinner.PageChangeRaw = BitConverter.ToUInt16(buffer, num1 + 8);
          spinner.IsHorizontal = buffer[num1 + 10] == 1;
          spinner.Shadow = (buffer[num1 + 14] & 128) == 0;
          continue;
      }
      arrayList.Add((object) buffer);
    }
    spinner.GetObjectRecord().SubRecords = (ArrayList) null;
  }

  /// <summary>
  /// Reads the same layout as ReadSpinner into the scroll bar and likewise clears SubRecords
  /// afterwards.
  /// </summary>
  internal void ReadScrollBar(Aspose.Cells.Drawing.ScrollBar scrollBar)
  {
    ArrayList subRecords = scrollBar.GetObjectRecord().SubRecords;
    if (subRecords == null || subRecords.Count == 0)
      return;
    byte[] buffer = (byte[]) null;
    int num1 = 0;
    ArrayList arrayList = new ArrayList();
    for (int index = subRecords.Count - 1; index >= 0; --index)
    {
      buffer = (byte[]) subRecords[index];
      switch (buffer[0])
      {
        case 0:
          continue;
        case 4:
          scrollBar.GetObjectRecord().MacroRecord = buffer;
          continue;
        case 14:
          ReadLinkedCell((Aspose.Cells.Drawing.Shape) scrollBar, buffer);
          continue;
        case 12:
          num1 = 8;
          scrollBar.CurrentValueRaw = BitConverter.ToUInt16(buffer, num1);
          scrollBar.MinRaw = BitConverter.ToUInt16(buffer, num1 + 2);
          scrollBar.MaxRaw = BitConverter.ToUInt16(buffer, num1 + 4);
          scrollBar.IncrementRaw = BitConverter.ToUInt16(buffer, num1 + 6);
          scrollBar.PageChangeRaw = BitConverter.ToUInt16(buffer, num1 + 8);
          scrollBar.IsHorizontal = buffer[num1 + 10] == 1;
          scrollBar.Shadow = (buffer[num1 + 14] & 128) == 0;
          continue;
      }
      arrayList.Add((object) buffer);
    }
    scrollBar.GetObjectRecord().SubRecords = (ArrayList) null;
  }

  /// <summary>
  /// Skipped for locked positions, like ReadComboBox. In type 19, bits 4 and 5 of the flags byte
  /// select Single (0), Multi (16) or Extend (32), and bit 3 clear means Shadow. The 1-based
  /// selected index applies only to Single. For the other types, one byte per item follows 6 bytes
  /// later; for example, with 3 items the bytes 0, 1, 1 select indices 1 and 2.
  /// </summary>
  internal void ReadListBox(Aspose.Cells.Drawing.ListBox listBox)
  {
    if (listBox.GetDrawingInfo().GetPosition().GetIsLocked())
      return;
    ArrayList subRecords = listBox.GetObjectRecord().SubRecords;
    if (subRecords == null || subRecords.Count == 0)
      return;
    byte[] buffer = (byte[]) null;
    int index1 = 0;
    int num1 = 0;
    ArrayList arrayList = new ArrayList();
    for (int index2 = subRecords.Count - 1; index2 >= 0; --index2)
    {
      buffer = (byte[]) subRecords[index2];
      switch (buffer[0])
      {
        case 0:
          continue;
        case 19:
          index1 = 4;
          int num3 = BitConverter.ToUInt16(buffer, index1);
          num1 = buffer[index1 + 2];
          index1 += 2;
          if (num3 != 0)
          {
            byte[] numArray1 = new byte[num1];
            Array.Copy((Array) buffer, index1 + 6, (Array) numArray1, 0, num1);
            listBox.InputRangeData = numArray1;
            index1 += num3;
          }
          index1 += 2;
          listBox.Shadow = (buffer[index1 + 2] & 8) == 0;
          switch (buffer[index1 + 2] & 48)
          {
            case 0:
              listBox.SelectionType = Aspose.Cells.Drawing.SelectionType.Single;
              break;
            case 16:
              listBox.SelectionType = Aspose.Cells.Drawing.SelectionType.Multi;
              break;
            case 32:
              listBox.SelectionType = Aspose.Cells.Drawing.SelectionType.Extend;
              break;
          }
          int selectedIndex = BitConverter.ToUInt16(buffer, index1) - 1;
          if (selectedIndex >= 0 && listBox.SelectionType == Aspose.Cells.Drawing.SelectionType.Single)
            listBox.SelectedIndex = selectedIndex;
          index1 += 6;
          int itemCount = listBox.ItemCount;
          if (listBox.SelectionType == Aspose.Cells.Drawing.SelectionType.Single)
            continue;
          listBox.SetSelectedIndices(new ArrayList());
          for (int itemIndex = 0; itemIndex < itemCount && index1 + itemIndex < buffer.Length; ++itemIndex)
          {
            if (buffer[index1 + itemIndex] != 0)
              listBox.GetSelectedIndices().Add((object) (ushort) itemIndex);
          }
          continue;
        case 14:
          index1 = 4;
          num1 = BitConverter.ToUInt16(buffer, index1);
          index1 += 6;
          byte[] destinationArray = new byte[num1];
          Array.Copy((Array) buffer, index1, (Array) destinationArray, 0, num1);
          listBox.LinkedCellData = destinationArray;
          continue;
        // Type 12 stores the same value layout as in ReadSpinner, but without the horizontal flag.
        case 12:
          index1 = 8;
          listBox.SetCurrentValue((int) BitConverter.ToUInt16(buffer, index1));
          listBox.SetMin((int) BitConverter.ToUInt16(buffer, index1 + 2));
          listBox.SetMax((int) BitConverter.ToUInt16(buffer, index1 + 4));
          listBox.SetIncrement((int) BitConverter.ToUInt16(buffer, index1 + 6));
          listBox.PageChange = BitConverter.ToUInt16(buffer, index1 + 8);
          listBox.Shadow = (buffer[index1 + 14] & 128) == 0;
          continue;
      }
      arrayList.Add((object) buffer);
    }
    if (arrayList.Count > 0)
      listBox.GetObjectRecord().SubRecords = arrayList;
    else
      listBox.GetObjectRecord().SubRecords = (ArrayList) null;
  }

  /// <summary>
  /// In skip mode, only the sub-records, and any continuation records, are consumed so the stream
  /// stays aligned. Otherwise the object id at 6 raises the collection's maximum when larger. The
  /// flag bits of bytes 8 and 9 set visible, enabled, hidden, movable and resizable. Records of 26
  /// bytes or less have no sub-records to split.
  /// </summary>
  private void ReadObjRecord(Aspose.Cells.Drawing.Shape shape, byte[] buffer, bool skip)
  {
    if (skip)
    {
      if (buffer.Length > 26)
        ReadObjSubRecords((DrawingRecord) null, buffer);
      return;
    }
    shape.SetObjectId((int) BitConverter.ToUInt16(buffer, 6));
    if (shape.GetObjectId() > shape.GetParentCollection().GetMaxObjectId())
      shape.GetParentCollection().SetMaxObjectId(shape.GetObjectId());
    shape.ObjectRecord.SetVisible((buffer[8] & 1) != 0);
    shape.ObjectRecord.SetEnabled((buffer[8] & 16) != 0);
    shape.ObjectRecord.SetHidden((buffer[9] & 1) != 0);
    shape.ObjectRecord.SetMovable((buffer[9] & 32) != 0);
    shape.ObjectRecord.SetResizable((buffer[9] & 64) != 0);
    if (buffer.Length > 26)
      ReadObjSubRecords(shape.ObjectRecord, buffer);
  }

  /// <summary>
  /// Parses one shape's drawing records from index and returns the shape, which may differ from the
  /// one passed in. A group container swaps in a GroupShape, embedded XML may substitute another
  /// shape, and a group without group records becomes a Picture. size returns the container bytes
  /// still unread when the data ran out, and 0 when the container completed.
  /// </summary>
  private Aspose.Cells.Drawing.Shape ReadShape(out int size, Aspose.Cells.Drawing.Shape shape, byte[] drawingData, int index, byte[] drawingExtra)
  {
    textReplaced = false;
    int offset = index;
    Aspose.Cells.Drawing.GroupShape groupShape;
    bool skip = shape == null;
    ReadObjRecord(shape, drawingExtra, skip);
    if (!skip)
    {
      // Properties left on a reused object are cleared, so only values from this data remain.
      shape.GetDrawingInfo().GetProperties().Clear();
      shape.GetDrawingInfo().ResetTertiaryProperties();
    }
    groupShape = (Aspose.Cells.Drawing.GroupShape) null;
    int recordSize = 0;
    int remaining = 0;
    bool trackRemaining = true;
    bool hasGroupRecord = false;
    bool inGroup = false;
    while (true)
    {
      ushort type = BitConverter.ToUInt16(drawingData, offset + 2);
      switch (type)
      {
        // A group container charges its whole size to the enclosing group. A GroupShape replaces
        // the passed shape if needed and re-reads the object record, then is pushed with its own
        // size as remaining. offset moves only past the header, so the group's children are parsed
        // next.
        case 61443:
          {
            hasGroupRecord = true;
            int groupSize = BitConverter.ToInt32(drawingData, offset + 4);
            if (groupStack.Count > 0)
            {
              groupShape = (Aspose.Cells.Drawing.GroupShape) groupStack[groupStack.Count - 1];
              groupShape.SetRemainingSize(groupShape.GetRemainingSize() - (8 + groupSize));
              inGroup = true;
            }
            if (!(shape is Aspose.Cells.Drawing.GroupShape))
            {
              shape = loadShapes ? (Aspose.Cells.Drawing.Shape) new Aspose.Cells.Drawing.GroupShape(shapes) : (Aspose.Cells.Drawing.Shape) null;
              ReadObjRecord(shape, drawingExtra, skip);
            }
            if (loadShapes)
            {
              groupShape = (Aspose.Cells.Drawing.GroupShape) shape;
              groupShape.SetRemainingSize(groupSize);
              groupStack.Add((object) groupShape);
            }
            offset += 8;
            break;
          }
        case 61444:
          // The shape container sets remaining to its full size with the header. Each record then
          // subtracts recordSize + 8 and the loop ends at zero. For example, a container with 76
          // payload bytes starts at 84; the header itself leaves 76, a 16-byte shape record leaves
          // 60, a 26-byte property table 34, a 26-byte anchor 8, and 8 bytes of client data 0.
          remaining = BitConverter.ToInt32(drawingData, offset + 4) + 8;
          recordSize = 0;
          if (groupStack.Count > 0)
          {
            groupShape = (Aspose.Cells.Drawing.GroupShape) groupStack[groupStack.Count - 1];
            groupShape.SetRemainingSize(groupShape.GetRemainingSize() - remaining);
            inGroup = true;
          }
          offset += 8;
          break;
        case 61449:
          // Stores the group's coordinate space on the innermost open group, converting right and
          // bottom edges to width and height.
          hasGroupRecord = true;
          offset += 8;
          recordSize = 16;
          if (groupStack.Count > 0)
          {
            groupShape = (Aspose.Cells.Drawing.GroupShape) groupStack[groupStack.Count - 1];
            groupShape.GetGroupBounds().Left = BitConverter.ToInt32(drawingData, offset);
            groupShape.GetGroupBounds().Top = BitConverter.ToInt32(drawingData, offset + 4);
            groupShape.GetGroupBounds().Width = BitConverter.ToInt32(drawingData, offset + 8) - groupShape.GetGroupBounds().Left;
            groupShape.GetGroupBounds().Height = BitConverter.ToInt32(drawingData, offset + 12) - groupShape.GetGroupBounds().Top;
          }
          offset += 16;
          break;
        case 61450:
          if (skip)
          {
            recordSize = 8;
            offset += 16;
          }
          else
          {
            recordSize = 8;
            // The shape type is the upper 12 bits of the record header word. The shape id and
            // flags follow the 8-byte header.
            shape.GetDrawingInfo().GetShapeRecord().SetShapeType((int) (short) (BitConverter.ToUInt16(drawingData, offset) >> 4));
            offset += 8;
            shape.GetDrawingInfo().GetShapeRecord().SetShapeId(BitConverter.ToInt32(drawingData, offset));
            shape.GetDrawingInfo().GetShapeRecord().SetFlags(BitConverter.ToInt32(drawingData, offset + 4));
            offset += 8;
          }
          break;
        case 61451:
          {
            // A property table: the count is in the upper 12 bits of the header, then 6-byte
            // entries (16-bit id, 32-bit value), then the complex data. Id 904 is stepped over. An
            // id with bit 15 set takes value bytes from complexOffset. recordSize is the bytes
            // from the first entry to the end of the complex data.
            int propertyCount = BitConverter.ToInt16(drawingData, offset) >> 4;
            offset += 8;
            int complexOffset = offset + propertyCount * 6;
            int propertiesStart = offset;
            for (int propertyIndex = 0; propertyIndex < propertyCount; ++propertyIndex)
            {
              ushort propertyId = BitConverter.ToUInt16(drawingData, offset);
              int value = BitConverter.ToInt32(drawingData, offset + 2);
              if (propertyId == 904)
              {
                offset += 6;
              }
              else
              {
                if ((propertyId & 32768) != 0)
                {
                  if (value == 0)
                  {
                    offset += 6;
                    continue;
                  }
                  if (PropertyTable.IsArrayProperty(propertyId, value))
                  {
                    // For arrays, an element size of 65520 counts as 4. When the declared length
                    // does not equal count × element size + 6, 6 is added so the stored bytes
                    // include the 6-byte array header. For example, 3 elements of 4 bytes with a
                    // declared 12 are copied as 18 bytes.
                    int elementSize = BitConverter.ToUInt16(drawingData, complexOffset + 4);
                    if (elementSize == 65520)
                      elementSize = 4;
                    int arraySize = BitConverter.ToUInt16(drawingData, complexOffset) * elementSize;
                    if (arraySize == value)
                      value += 6;
                    else if (arraySize + 6 != value)
                      value += 6;
                    if (!skip)
                    {
                      byte[] bytes = new byte[value];
                      Array.Copy((Array) drawingData, complexOffset, (Array) bytes, 0, value);
                      shape.GetDrawingInfo().GetProperties().SetProperty(propertyId, ColorSpace.Array, (object) bytes);
                    }
                  }
                  else if (!skip)
                  {
                    byte[] bytes = new byte[value];
                    Array.Copy((Array) drawingData, complexOffset, (Array) bytes, 0, value);
                    shape.GetDrawingInfo().GetProperties().SetProperty(propertyId, ColorSpace.Complex, (object) bytes);
                  }
                  complexOffset += value;
                }
                else if (!skip)
                {
                  if (propertyId == 4)
                  {
                    // Rotation is converted from fixed point to degrees. When the shape is flipped
                    // on exactly one axis, the angle is negated and moved into 0 to 360: 30 with
                    // only a horizontal flip becomes 330.
                    double rotation = PropertyTable.FixedToDouble(value);
                    if (shape.IsFlippedHorizontally ^ shape.IsFlippedVertically)
                    {
                      rotation = -rotation;
                      if (rotation < 0.0)
                        rotation += 360.0;
                    }
                    shape.GetDrawingInfo().GetProperties().SetFloatProperty(propertyId, (float) rotation);
                  }
                  else
                    shape.GetDrawingInfo().GetProperties().SetProperty(propertyId, ColorSpace.Integer, (object) value);
                }
                offset += 6;
              }
            }
            recordSize = complexOffset - propertiesStart;
            offset = complexOffset;
            break;
          }
        case 61730:
          {
            int propertyCount = BitConverter.ToInt16(drawingData, offset) >> 4;
            Aspose.Cells.Drawing.Shape target = shape;
            // A tertiary property table outside any shape container (remaining 0) belongs to the
            // last added shape. Remaining tracking is paused for this record, and skip follows
            // that shape being null until it is restored at the end of this case.
            if (remaining == 0 && shapes.Count != 0)
            {
              target = shapes[shapes.Count - 1];
              trackRemaining = false;
              skip = target == null;
            }
            recordSize = BitConverter.ToInt32(drawingData, offset + 4);
            offset += 8;
            int complexOffset = offset + propertyCount * 6;
            for (int propertyIndex = 0; propertyIndex < propertyCount; ++propertyIndex)
            {
              ushort propertyId = BitConverter.ToUInt16(drawingData, offset);
              int value = BitConverter.ToInt32(drawingData, offset + 2);
              if (propertyId == 904)
              {
                offset += 6;
              }
              else
              {
                if ((propertyId & 32768) != 0)
                {
                  if (value == 0)
                  {
                    offset += 6;
                    continue;
                  }
                  if (PropertyTable.IsArrayProperty(propertyId, value))
                  {
                    if (BitConverter.ToUInt16(drawingData, complexOffset) * BitConverter.ToUInt16(drawingData, complexOffset + 4) + 6 != value)
                      value += 6;
                    if (!skip)
                    {
                      byte[] bytes = new byte[value];
                      Array.Copy((Array) drawingData, complexOffset, (Array) bytes, 0, value);
                      target.GetDrawingInfo().GetTertiaryProperties().SetProperty(propertyId, ColorSpace.Array, (object) bytes);
                    }
                  }
                  else if (!skip)
                  {
                    byte[] bytes = new byte[value];
                    Array.Copy((Array) drawingData, complexOffset, (Array) bytes, 0, value);
                    target.GetDrawingInfo().GetTertiaryProperties().SetProperty(propertyId, ColorSpace.Complex, (object) bytes);
                  }
                  complexOffset += value;
                }
                else if (!skip)
                  target.GetDrawingInfo().GetTertiaryProperties().SetProperty(propertyId, ColorSpace.Integer, (object) value);
                offset += 6;
              }
            }
            offset = complexOffset;
            skip = shape == null;
            break;
          }
        case 61456:
          recordSize = 18;
          if (skip)
          {
            offset += 26;
          }
          else
          {
            offset += 8;
            Aspose.Cells.Drawing.PlacementType placementType = Aspose.Cells.Drawing.PlacementType.MoveAndSize;
            // The placement byte gives 3 for FreeFloating and 2 for Move, with MoveAndSize
            // otherwise. Code 1 also locks the position, which makes ReadComboBox and ReadListBox
            // skip their sub-records.
            switch (drawingData[offset])
            {
              case 3:
                placementType = Aspose.Cells.Drawing.PlacementType.FreeFloating;
                break;
              case 2:
                placementType = Aspose.Cells.Drawing.PlacementType.Move;
                break;
              case 1:
                placementType = Aspose.Cells.Drawing.PlacementType.MoveAndSize;
                shape.GetDrawingInfo().GetPosition().SetIsLocked(true);
                break;
              default:
                placementType = Aspose.Cells.Drawing.PlacementType.MoveAndSize;
                break;
            }
            offset += 2;
            // Chart shapes are anchored by four absolute coordinates. Worksheet shapes are
            // anchored by a column, offset, row and offset for each of the two corners.
            if (IsChart())
            {
              int left = BitConverter.ToInt32(drawingData, offset);
              int top = BitConverter.ToInt32(drawingData, offset + 4);
              int right = BitConverter.ToInt32(drawingData, offset + 8);
              int bottom = BitConverter.ToInt32(drawingData, offset + 12);
              shape.SetAnchorBounds(Aspose.Cells.Drawing.PlacementType.MoveAndSize, left, top, right - left, bottom - top);
              shape.GetDrawingInfo().GetPosition().SetPlacementMode(Aspose.Cells.Drawing.PlacementType.MoveAndSize);
            }
            else
            {
              int leftColumn = BitConverter.ToUInt16(drawingData, offset);
              int leftOffset = BitConverter.ToUInt16(drawingData, offset + 2);
              int topRow = BitConverter.ToUInt16(drawingData, offset + 4);
              int topOffset = BitConverter.ToUInt16(drawingData, offset + 6);
              int rightColumn = BitConverter.ToUInt16(drawingData, offset + 8);
              int rightOffset = BitConverter.ToUInt16(drawingData, offset + 10);
              int bottomRow = BitConverter.ToUInt16(drawingData, offset + 12);
              int bottomOffset = BitConverter.ToUInt16(drawingData, offset + 14);
              shape.SetAnchor(placementType, topRow, topOffset, leftColumn, leftOffset, bottomRow, bottomOffset, rightColumn, rightOffset);
            }
            offset += 16;
          }
          break;
        case 61455:
          recordSize = 16;
          if (skip)
          {
            offset += 24;
          }
          else
          {
            offset += 8;
            // A group shape was already pushed onto the stack, so its parent is the entry below
            // the top. A zero-size child anchor is placed at the parent group's origin.
            if (groupStack.Count > 0)
            {
              if (shape is Aspose.Cells.Drawing.GroupShape)
                groupShape = (Aspose.Cells.Drawing.GroupShape) groupStack[groupStack.Count - 2];
              else
                groupShape = (Aspose.Cells.Drawing.GroupShape) groupStack[groupStack.Count - 1];
            }
            double left = BitConverter.ToInt32(drawingData, offset);
            double top = BitConverter.ToInt32(drawingData, offset + 4);
            double width = BitConverter.ToInt32(drawingData, offset + 8) - left;
            double height = BitConverter.ToInt32(drawingData, offset + 12) - top;
            if (width == 0.0 && height == 0.0)
            {
              left = groupShape.GetGroupBounds().Left;
              top = groupShape.GetGroupBounds().Top;
            }
            shape.SetChildAnchor(shape.GetChildAnchor(), false, left, top, width, height);
            offset += 16;
          }
          break;
        case 61457:
          recordSize = 0;
          offset += 8;
          break;
        default:
          // Unhandled record types are kept, header included, in UnknownRecords when they fit
          // inside the data, and are skipped by their length either way.
          recordSize = BitConverter.ToInt32(drawingData, offset + 4);
          if (!skip && offset + recordSize + 8 <= drawingData.Length)
          {
            byte[] bytes = new byte[recordSize + 8];
            Array.Copy((Array) drawingData, offset, (Array) bytes, 0, bytes.Length);
            shape.GetDrawingInfo().GetUnknownRecords().Add((object) bytes);
          }
          offset += 8 + recordSize;
          break;
      }
      if (trackRemaining)
      {
        remaining -= recordSize + 8;
        if (remaining == 0)
          break;
        if (offset < drawingData.Length)
          continue;
        break;
      }
      // When tracking was paused for a tertiary table, reaching the exact end of the data returns
      // at once with size 0. Otherwise tracking resumes for the next record.
      if (offset == drawingData.Length)
      {
        size = 0;
        return shape;
      }
      trackRemaining = true;
    }
    size = remaining;
    if (shape == null)
      return (Aspose.Cells.Drawing.Shape) null;
    // Embedded XML, when present and not suppressed, may supply replacement text or a whole new
    // shape; textReplaced then tells ReadText what happened.
    if (!shape.SkipsEmbeddedXml())
    {
      bool replaced = false;
      shape = ReplaceFromEmbeddedXml(shapes, shape, inGroup, out replaced);
      textReplaced = replaced;
    }
    // A Group-kind shape with no group records but with property 16644 is parsed again from the
    // start as a Picture, and that parse's size is returned.
    if (!hasGroupRecord && shape.MsoDrawingType == Aspose.Cells.Drawing.MsoDrawingType.Group && shape.GetDrawingInfo().GetProperties().HasProperty((ushort) 16644))
    {
      shape = (Aspose.Cells.Drawing.Shape) new Aspose.Cells.Drawing.Picture(shapes);
      int pictureSize = 0;
      shape = ReadShape(out pictureSize, shape, drawingData, 0, recordData);
      size = pictureSize;
      return shape;
    }
    return shape;
  }

  /// <summary>
  /// Embedded data is opened as a zip package, and its drawing part is loaded into the same
  /// collection. Anything the load adds is used and then removed, along with the matching last
  /// entry of the sheet's text box, check box or picture list. With flag (shape inside a group),
  /// only text or overflow settings and a solid line are copied onto the original, which is kept.
  /// Otherwise the loaded shape is returned, carrying the original's drawing info, object record
  /// and client data.
  /// </summary>
  internal static Aspose.Cells.Drawing.Shape ReplaceFromEmbeddedXml(Aspose.Cells.Drawing.ShapeCollection shapes, Aspose.Cells.Drawing.Shape myShape, bool flag, out bool replaced)
  {
    replaced = false;
    Aspose.Cells.Drawing.Shape loaded;
    Aspose.Cells.Drawing.Shape original;
    Aspose.Cells.CopyOptions copyOptions;
    int count = shapes.Count;
    byte[] embeddedData = myShape.GetDrawingInfo().GetEmbeddedData();
    if (embeddedData == null)
      return myShape;
    ZipArchive archive = ZipArchive.Open((Stream) new MemoryStream(embeddedData));
    Aspose.Cells.LoadOptions loadOptions = new Aspose.Cells.LoadOptions();
    WorkbookPostLoader postLoader = new WorkbookPostLoader(shapes.GetWorksheets().GetSettings(), loadOptions);
    SheetContext3 sheetContext = new SheetContext3(postLoader.Context, shapes.GetWorksheet());
    string drawingPath = FindDrawingPath(archive);
    if (drawingPath == null)
      return myShape;
    postLoader.Archive = archive;
    postLoader.LoadDrawing(sheetContext, drawingPath, flag);
    // Only a load that actually grew the collection changes anything; otherwise the original shape
    // comes back unchanged.
    if (count < shapes.Count)
    {
      original = myShape;
      loaded = (Aspose.Cells.Drawing.Shape) null;
      if (flag)
      {
        loaded = shapes[shapes.Count - 1];
        if (!string.IsNullOrEmpty(loaded.Text))
        {
          Aspose.Cells.CopyOptions textCopyOptions = new Aspose.Cells.CopyOptions(CopyMode.Default);
          original.TextBody.CopyFrom(loaded.TextBody, textCopyOptions);
          replaced = true;
        }
        else
        {
          Aspose.Cells.Drawing.Texts.ShapeTextAlignment alignment = loaded.GetTextAlignment();
          if (alignment.IsSet(64))
            original.GetTextAlignment().TextVerticalOverflow = alignment.TextVerticalOverflow;
          if (alignment.IsSet(32))
            original.TextHorizontalOverflow = alignment.TextHorizontalOverflow;
        }
        if (loaded.LineData != null && loaded.LineData.FillData != null && loaded.LineData.FillData.FillType == Aspose.Cells.Drawing.FillType.Solid)
        {
          Aspose.Cells.Drawing.MsoLineFormatHelper lineFormatHelper = new Aspose.Cells.Drawing.MsoLineFormatHelper(original);
          lineFormatHelper.IsVisible = true;
          lineFormatHelper.ForeColor = loaded.Line.SolidFill.Color;
          lineFormatHelper.Weight = loaded.Line.Weight;
        }
      }
      else
      {
        myShape = shapes[shapes.Count - 1];
        loaded = myShape;
        copyOptions = new Aspose.Cells.CopyOptions(CopyMode.Default);
        copyOptions.CopyShapeData = false;
        copyOptions.IsLoading = true;
        copyOptions.ExtendedAnchorCopied = false;
        myShape.GetDrawingInfo().GetShapeRecord().SetOriginalType(original.GetDrawingInfo().GetShapeRecord().GetShapeType());
        myShape.GetDrawingInfo().CopyFrom(original.GetDrawingInfo(), copyOptions);
        if (!copyOptions.ExtendedAnchorCopied)
          myShape.GetDrawingInfo().GetPosition().SetExtendedProperties((AnchorSnapshot) null);
        if (original.GetObjectRecord() != null)
        {
          DrawingRecord objectRecord = new DrawingRecord(myShape.MsoDrawingType);
          objectRecord.CopyFrom(original.GetObjectRecord(), copyOptions);
          myShape.SetObjectRecord(objectRecord);
        }
        myShape.ClientData = original.ClientData;
        replaced = true;
      }
      shapes.RemoveShapeAt(shapes.Count - 1);
      if (!shapes.IsChartCollection())
      {
        switch (loaded.MsoDrawingType)
        {
          case Aspose.Cells.Drawing.MsoDrawingType.TextBox:
            shapes.GetWorksheet().TextBoxesInternal.RemoveTextBoxAt(shapes.GetWorksheet().TextBoxesInternal.Count - 1);
            break;
          case Aspose.Cells.Drawing.MsoDrawingType.CheckBox:
            shapes.GetWorksheet().CheckBoxesInternal.RemoveCheckBoxAt(shapes.GetWorksheet().CheckBoxesInternal.Count - 1);
            break;
          case Aspose.Cells.Drawing.MsoDrawingType.Picture:
            shapes.GetWorksheet().PicturesInternal.RemovePictureAt(shapes.GetWorksheet().PicturesInternal.Count - 1);
            break;
        }
      }
    }
    return myShape;
  }

  /// <summary>
  /// Reads a relationships entry whose name comes from the string table. It returns the target of
  /// the first matching element whose type is one of four string-table values. An empty root or no
  /// match gives null, and the reader is closed on every path shown.
  /// </summary>
  private static string FindDrawingPath(ZipArchive file)
  {
    XmlTokenReader xmlReader = StreamHelper.OpenEntry(file, StringTable.GetString(-301381422), true);
    xmlReader.MoveToContent();
    if (xmlReader.IsEmptyElement())
    {
      xmlReader.Close();
      return (string) null;
    }
    xmlReader.Read();
    while (DocumentHelpers.AdvanceToStart(xmlReader))
    {
      if (xmlReader.GetQualifiedName() == StringTable.GetString(-301383643))
      {
        string target = xmlReader.GetAttributeValue(StringTable.GetString(-301383098), (string) null);
        string type = xmlReader.GetAttributeValue(StringTable.GetString(-301383047), (string) null);
        if (type == StringTable.GetString(-301098750) || type == StringTable.GetString(-301097329) || type == StringTable.GetString(-301098503) || type == StringTable.GetString(-301098884))
        {
          xmlReader.Close();
          return target;
        }
      }
      xmlReader.SkipElementContent();
    }
    xmlReader.Close();
    return (string) null;
  }

  /// <summary>
  /// Reads the drawing record that follows the object record and stops at the first child it
  /// handles. Connector data goes to ReadConnectors and text goes to ReadText. A tertiary property
  /// table applies to this shape and reading continues. The start of another shape groups this one
  /// and, if an object record follows, adds this one and builds the next with CreateShape. A
  /// non-drawing record is rewound and left for the caller.
  /// </summary>
  private Aspose.Cells.Drawing.Shape ReadTrailingRecords(Aspose.Cells.Drawing.Shape shape)
  {
    recordType = reader.ReadUInt16(headerBuffer);
    if (recordType != 236 && recordType != 60)
    {
      reader.SeekRelative(-2);
      return shape;
    }
    int length = ReadRecord();
    byte[] buffer = recordData;
    int index1 = 0;
    ushort propertyId = 0;
    int value = 0;
    bool skip = shape == null;
    while (true)
    {
      if (index1 + 2 >= buffer.Length)
        return shape;
      ushort type = BitConverter.ToUInt16(buffer, index1 + 2);
      switch (type)
      {
        case 61445:
          {
            int solverSize = BitConverter.ToInt32(recordData, index1 + 4) + 8;
            if (solverSize != 0 && !skip)
            {
              byte[] solverData = new byte[solverSize];
              CopyRecordData(0, index1, solverData, 0, solverSize, length);
              ReadConnectors(solverData);
            }
            return shape;
          }
        case 61453:
          // The drawing record carrying the text marker was already consumed here, so ReadText is
          // told not to skip another header.
          ReadText(shape, skip ? (Aspose.Cells.Drawing.Texts.FontSettingCollection) null : shape.TextBody, false);
          return shape;
        case 61443:
        case 61444:
          if (!skip)
            AddToGroup(shape);
          recordType = reader.ReadUInt16(headerBuffer);
          if (recordType != 93)
          {
            reader.SeekRelative(-2);
            return shape;
          }
          if (!skip)
          {
            ReadRecord();
            shapes.AddShape(shape, (Stream) null);
          }
          return CreateShape(buffer, index1, GetDrawingType(recordData[4]));
        case 61730:
          {
            int propertyCount = BitConverter.ToInt16(buffer, index1) >> 4;
            index1 += 8;
            int complexOffset = index1 + propertyCount * 6;
            for (int propertyIndex = 0; propertyIndex < propertyCount; ++propertyIndex)
            {
              propertyId = BitConverter.ToUInt16(buffer, index1);
              value = BitConverter.ToInt32(buffer, index1 + 2);
              if (propertyId == 904)
              {
                index1 += 6;
              }
              else
              {
                if ((propertyId & 32768) != 0)
                {
                  if (value == 0)
                  {
                    index1 += 6;
                    continue;
                  }
                  if (PropertyTable.IsArrayProperty(propertyId, value))
                  {
                    if (BitConverter.ToUInt16(buffer, complexOffset) * BitConverter.ToUInt16(buffer, complexOffset + 4) + 6 != value)
                      value += 6;
                    if (!skip)
                    {
                      byte[] destinationArray = new byte[value];
                      Array.Copy((Array) buffer, complexOffset, (Array) destinationArray, 0, value);
                      shape.GetDrawingInfo().GetTertiaryProperties().SetProperty(propertyId, ColorSpace.Array, (object) destinationArray);
                    }
                  }
                  else if (!skip)
                  {
                    byte[] destinationArray = new byte[value];
                    Array.Copy((Array) buffer, complexOffset, (Array) destinationArray, 0, value);
                    shape.GetDrawingInfo().GetTertiaryProperties().SetProperty(propertyId, ColorSpace.Complex, (object) destinationArray);
                  }
                  complexOffset += value;
                }
                else if (!skip)
                  shape.GetDrawingInfo().GetTertiaryProperties().SetProperty(propertyId, ColorSpace.Integer, (object) value);
                index1 += 6;
              }
            }
            index1 = complexOffset;
            continue;
          }
        default:
          return shape;
      }
    }
  }

  /// <summary>
  /// Reads a text record of type 438. When readHeader is set, one preceding 60 or 236 record is
  /// skipped first. Byte 0 gives horizontal alignment in bits 1 to 3 and vertical in bits 4 to 7,
  /// byte 1 bit 1 locks text, byte 2 gives orientation and byte 4 the options. The character count
  /// is at 10 and the run bytes at 12. When the word at 16 is nonzero, a linked-cell formula whose
  /// length is at 18 is copied from 24.
  /// </summary>
  private void ReadText(Aspose.Cells.Drawing.Shape shape, Aspose.Cells.Drawing.Texts.FontSettingCollection workRun, bool readHeader)
  {
    if (readHeader)
    {
      recordType = reader.ReadUInt16(headerBuffer);
      if (recordType != 236 && recordType != 60)
      {
        reader.SeekRelative(-2);
        return;
      }
      reader.SeekRelative((int) reader.ReadUInt16(headerBuffer));
    }
    recordType = reader.ReadUInt16(headerBuffer);
    if (recordType != 438)
    {
      reader.SeekRelative(-2);
      return;
    }
    Aspose.Cells.Drawing.Texts.FontSettingCollection settingCollection = workRun;
    bool flag = shape == null;
    bool keepLinkedCell = !textReplaced;
    // When embedded XML already supplied text, this text goes into a separate AlternateTextBody,
    // and its linked cell is ignored.
    if (textReplaced)
      shape.AlternateTextBody = settingCollection = new Aspose.Cells.Drawing.Texts.FontSettingCollection(worksheets, shape);
    int num1 = ReadRecord();
    int num2 = BitConverter.ToUInt16(recordData, 10);
    int num3 = BitConverter.ToUInt16(recordData, 12);
    if (!flag)
    {
      settingCollection.TextOptions = recordData[4];
      Aspose.Cells.Drawing.Texts.ShapeTextAlignment alignment = settingCollection.TextAlignment;
      switch ((recordData[0] & 15) >> 1)
      {
        case 1:
          alignment.SetHorizontalAlignment(Aspose.Cells.TextAlignmentType.Left);
          break;
        case 2:
          alignment.SetHorizontalAlignment(Aspose.Cells.TextAlignmentType.Center);
          break;
        case 3:
          alignment.SetHorizontalAlignment(Aspose.Cells.TextAlignmentType.Right);
          break;
        case 4:
          alignment.SetHorizontalAlignment(Aspose.Cells.TextAlignmentType.Justify);
          break;
        case 7:
          alignment.SetHorizontalAlignment(Aspose.Cells.TextAlignmentType.Distributed);
          break;
      }
      switch ((recordData[0] & 240) >> 4)
      {
        case 1:
          alignment.SetVerticalAlignment(Aspose.Cells.TextAlignmentType.Top);
          break;
        case 2:
          alignment.SetVerticalAlignment(Aspose.Cells.TextAlignmentType.Center);
          break;
        case 3:
          alignment.SetVerticalAlignment(Aspose.Cells.TextAlignmentType.Bottom);
          break;
        case 4:
          alignment.SetVerticalAlignment(Aspose.Cells.TextAlignmentType.Justify);
          break;
        case 7:
          alignment.SetVerticalAlignment(Aspose.Cells.TextAlignmentType.Distributed);
          break;
      }
      alignment.IsLockedText = (recordData[1] & 2) != 0;
      switch (recordData[2])
      {
        case 0:
          alignment.SetOrientation(Aspose.Cells.TextOrientationType.NoRotation);
          break;
        case 1:
          alignment.SetOrientation(Aspose.Cells.TextOrientationType.TopToBottom);
          break;
        case 2:
          alignment.SetOrientation(Aspose.Cells.TextOrientationType.CounterClockWise);
          break;
        case 3:
          alignment.SetOrientation(Aspose.Cells.TextOrientationType.ClockWise);
          break;
      }
      int num4 = BitConverter.ToUInt16(recordData, 16);
      if (num4 != 0)
      {
        num4 = BitConverter.ToUInt16(recordData, 18);
        byte[] destinationArray = new byte[num4];
        Array.Copy((Array) recordData, 24, (Array) destinationArray, 0, num4);
        if (keepLinkedCell)
          shape.LinkedCellData = destinationArray;
      }
    }
    if (num2 != 0)
    {
      string str = string.Empty;
      // Text arrives in type 60 records, and any other type throws IOException. A leading 0 byte
      // means one byte per character, otherwise UTF-16. For example, 12 characters split into a
      // 9-byte compressed record and an 11-byte UTF-16 record give 8 and then 4 characters.
      while (num2 != 0)
      {
        recordType = reader.ReadUInt16(headerBuffer);
        if (recordType != 60)
          throw new IOException(StringTable.GetString(-301338872));
        num1 = ReadRecord();
        if (recordData[0] == 0)
        {
          if (!flag)
            str += StringCodec.ReadCompressedString(recordData, 1, num1 - 1);
          num2 -= num1 - 1;
        }
        else
        {
          if (!flag)
            str += Encoding.Unicode.GetString(recordData, 1, num1 - 1);
          num2 -= (num1 - 1) / 2;
        }
      }
      if (!flag)
      {
        settingCollection.TextValue = str;
        if (textReplaced)
        {
          int existingLength = string.IsNullOrEmpty(shape.Text) ? 0 : shape.Text.Length;
          // Read text replaces the embedded text only when it is more than three times longer: 31
          // characters against an existing 10 become TextBodyData, and 30 would not.
          if (str.Length > existingLength * 3)
          {
            shape.TextBodyData = settingCollection;
            shape.AlternateTextBody = (Aspose.Cells.Drawing.Texts.FontSettingCollection) null;
          }
        }
      }
      recordType = reader.ReadUInt16(headerBuffer);
      if (recordType != 60)
        throw new IOException(StringTable.GetString(-301338872));
      num1 = ReadRecord();
      if (!flag)
      {
        int fontIndex = 0;
        // Formatting runs are 8-byte entries: a start character and a font index. Font indexes
        // above 4 are reduced by one before lookup. With at most two entries, the whole text takes
        // the first font. Otherwise each run covers its start up to the next entry's start, and
        // the last entry only marks an end. For example, entries at 0, 5 and 12 format characters
        // 0 to 4 and 5 to 11.
        if (num3 / 8 <= 2)
        {
          fontIndex = BitConverter.ToUInt16(recordData, 2);
          if (fontIndex > 4)
            --fontIndex;
          Aspose.Cells.FontSetting fontSetting = settingCollection.GetCharacters(0, str.Length);
          if (fontIndex < worksheets.GetFonts().Count)
          {
            fontSetting.Font.CopyFrom(worksheets.GetFonts()[fontIndex], (Aspose.Cells.CopyOptions) null);
            settingCollection[0].FontInternal = fontSetting.Font;
          }
        }
        else
        {
          int endIndex = 0;
          int startIndex = 0;
          for (int index2 = 0; index2 < num1 - 8; index2 += 8)
          {
            startIndex = BitConverter.ToUInt16(recordData, index2);
            endIndex = BitConverter.ToUInt16(recordData, index2 + 8);
            fontIndex = BitConverter.ToUInt16(recordData, index2 + 2);
            if (fontIndex > 4)
              --fontIndex;
            if (endIndex != startIndex)
            {
              Aspose.Cells.FontSetting fontSetting = settingCollection.GetCharacters(startIndex, endIndex - startIndex);
              if (fontIndex < worksheets.GetFonts().Count)
              {
                fontSetting.FontIndex = fontIndex;
                fontSetting.Font.CopyFrom(worksheets.GetFonts()[fontIndex], (Aspose.Cells.CopyOptions) null);
              }
            }
          }
        }
      }
    }
    else
    {
      // Without text, a type 60 record of length 1 is consumed, and one more type 60 record after
      // it is skipped whole. Any other shape is rewound and left in the stream.
      recordType = reader.ReadUInt16(headerBuffer);
      if (recordType == 60)
      {
        num1 = reader.ReadUInt16(headerBuffer);
        if (num1 != 1)
        {
          reader.SeekRelative(-4);
          return;
        }
        reader.SeekRelative(1);
      }
      else
      {
        reader.SeekRelative(-2);
        return;
      }
      recordType = reader.ReadUInt16(headerBuffer);
      if (recordType == 60)
      {
        reader.SeekRelative((int) reader.ReadUInt16(headerBuffer));
        return;
      }
      reader.SeekRelative(-2);
    }
  }

  /// <summary>
  /// Copies count bytes from recordData at offset into destination, pulling continuation records
  /// when the data runs past available. After each new record, copying resumes at restartOffset.
  /// For example, available 100, offset 90 and count 30 copy 10 bytes, then read a 50-byte record
  /// and copy 20 from offset 0. The return value is the offset after the last byte copied in the
  /// current record.
  /// </summary>
  private int CopyRecordData(int restartOffset, int offset, byte[] destination, int destinationOffset, int count, int available)
  {
    if (offset + count <= available)
    {
      Array.Copy((Array) recordData, offset, (Array) destination, destinationOffset, count);
      offset += count;
      return offset;
    }
    while (true)
    {
      if (count - destinationOffset <= available - offset)
      {
        int rest = count - destinationOffset;
        Array.Copy((Array) recordData, offset, (Array) destination, destinationOffset, rest);
        offset += rest;
        return offset;
      }
      int chunk = available - offset;
      Array.Copy((Array) recordData, offset, (Array) destination, destinationOffset, chunk);
      destinationOffset += chunk;
      available = ReadContinueRecord();
      offset = restartOffset;
    }
  }

  /// <summary>
  /// Accepts types 60, 235 and 236, and throws CellsException for anything else. Empty records are
  /// skipped recursively, so the returned length is never zero.
  /// </summary>
  private int ReadContinueRecord()
  {
    recordType = reader.ReadUInt16(headerBuffer);
    if (recordType != 60 && recordType != 235 && recordType != 236)
      throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.IO, StringTable.GetString(-301338872));
    int length = ReadRecord();
    if (length == 0)
      return ReadContinueRecord();
    return length;
  }

  /// <summary>
  /// Keeps the parent object and this loader pointing at the same collection, so shapes added later
  /// are seen by both.
  /// </summary>
  private void SetShapes(Aspose.Cells.Drawing.ShapeCollection collection)
  {
    shapes = collection;
    if (parent is Aspose.Cells.Charts.Chart)
    {
      ((Aspose.Cells.Charts.Chart) parent).SetShapes(collection);
      return;
    }
    ((Aspose.Cells.Worksheet) parent).SetShapes(collection);
  }

  /// <summary>
  /// Reads the next record body through the sheet loader and points recordData at its buffer. Load
  /// copies the drawing bytes it keeps into its own arrays before reading further records.
  /// </summary>
  internal int ReadRecord()
  {
    sheetLoader.ReadRecordData(reader, 0);
    recordData = sheetLoader.GetRecordData();
    return sheetLoader.GetRecordLength();
  }
}
