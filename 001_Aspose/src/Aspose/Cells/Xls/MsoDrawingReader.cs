/*
 * Reads the Office drawing data stored in a binary worksheet or chart stream and turns it into
 * shape objects. ReadMSODrawingRecords drives the process: it pulls drawing records from the
 * shared DataInStream, merges continuation chunks into one byte buffer, and pairs that buffer with
 * the object record that follows it. ReadShape picks a concrete shape class from the object type,
 * and ReadShapeDetail walks the nested drawing records to fill the shape's containers, anchor and
 * properties. Helpers then read text (ReadTxo), control sub-records, OLE and picture data and
 * nested groups (ProcessGroup), while Read07Shape merges in a shape rebuilt from an embedded Open
 * XML package. All methods share the stream position and the id, recordData and groupList fields,
 * so a helper that reads an id it does not handle seeks back two bytes for the next reader.
 */
using System;
using System.IO;
using System.Collections;
using System.Text;
using Aspose.Cells.Drawing;
using Aspose.Cells.MsoDrawing;
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Ss;
using Aspose.Cells.Xml;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Xls;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.Zip;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Xls
{
    /// <summary>
    /// Microsoft Office Drawing Reader.
    /// </summary>
    internal class MsoDrawingReader
    {
        /// <summary>
        /// Stack of group shapes whose child records are still being read; the last entry is the
        /// innermost open group. ReadShapeDetail pushes a group when it meets a group container,
        /// and ProcessGroup removes groups once their ReadingGroupLength reaches zero. The list is
        /// created lazily and kept across calls, so a group can span several drawing records.
        /// </summary>
        ArrayList groupList = null;

        /// <summary>
        /// Source of record payloads, load filter options and the compound file; ReadRecordData
        /// forwards to it and repoints recordData at its buffer.
        /// </summary>
        [CXXRawPointerMember]
        readonly XlsWorkbookReader workbookReader;
        /// <summary>
        /// Record stream shared by every method here; its position is the main piece of state, and
        /// each peek at a record id that is not handled is undone with SeekFromCurrent(-2).
        /// </summary>
        [CXXRawPointerMember]
        readonly DataInStream stream;
        /// <summary>
        /// Workbook-level collection, used here for the drawing group container, defined names,
        /// fonts and the workbook passed to copy options.
        /// </summary>
        [CXXRawPointerMember]
        readonly WorksheetCollection sheets;
        /// <summary>
        /// Two-byte scratch buffer handed to every ReadUShort call.
        /// </summary>
        readonly byte[] tempData;
        /// <summary>
        /// False when the load filter skips non-chart drawings; most ReadShape cases then pass a
        /// null shape to ReadShapeDetail, which still advances over the bytes but stores nothing.
        /// </summary>
        readonly bool readOtherDrawings;
        /// <summary>
        /// Sheet that owns the drawings, also for chart drawings; used for the autofilter check and
        /// the sheet-level lists of text boxes, check boxes, pictures and OLE objects.
        /// </summary>
        [CXXRawPointerMember]
        readonly Worksheet sheet;
        /// <summary>
        /// Owner of the shapes: SetShapes and IsInChart treat it as either a Chart or a Worksheet.
        /// </summary>
        [CXXRawPointerMember]
        readonly object parent;
        /// <summary>
        /// Last record id read from the stream; many helpers overwrite it, so its value only holds
        /// right after the read that set it.
        /// </summary>
        ushort id;
        /// <summary>
        /// Payload of the last record read through ReadRecordData; ReadShape passes it to
        /// ReadShapeDetail as the object record, and ReadMergedShapesWithoutObj replaces it with a
        /// fixed template.
        /// </summary>
        byte[] recordData;
        Aspose.Cells.Drawing.ShapeCollection shapes;

        /// <summary>
        /// Set by ReadShapeDetail from Read07Shape and reset for each shape; when true, ReadTxo
        /// reads the text into a separate collection and leaves the linked cell alone.
        /// </summary>
        bool Is07Shape = false;

        //to indicate whether current sheet has AutoFilter

        private bool hasFilter;
        /// <summary>
        /// Autofilter area of the sheet, compared in the combo box case with each dropdown's anchor
        /// so filter buttons can be dropped.
        /// </summary>
        private Range filterRange;

        /// <summary>
        /// Number of combo boxes discarded because they sat on the autofilter header row; reset at
        /// the start of each ReadMSODrawingRecords call.
        /// </summary>
        internal int CountOfAdditionalCombox;
        
        /// <summary>
        /// Captures the reading context; readOtherDrawings is computed once from the load filter
        /// here, so the instance keeps that decision for its whole life.
        /// </summary>
        internal MsoDrawingReader(XlsWorkbookReader reader,
            DataInStream stream, WorksheetCollection sheets,Worksheet sheet, object obj)
        {
            this.workbookReader = reader;
            this.stream = stream;
            this.sheet = sheet;
            this.sheets = sheets;
            this.parent = obj;
            this.readOtherDrawings = !Aspose.Cells.Drawing.ShapeCollection.SkipOtherDrawings(reader.loadFilterOptions);
            this.tempData = new byte[2];
        }

        /// <summary>
        /// True when the drawings belong to a chart; chart shapes use chart-relative anchors and
        /// are not added to the sheet's typed lists.
        /// </summary>
        internal bool IsInChart
        {
            get { return parent is Chart; }
        }
        

        /// <summary>
        /// Reads drawing records until it meets an id it does not handle, then leaves the stream
        /// just before that id for the workbook reader. A shape is produced for each drawing buffer
        /// followed by an object record; a solver container ends the whole call at once.
        /// </summary>
        internal void ReadMSODrawingRecords()
        {

            if (groupList == null)
            {
                groupList = new ArrayList();
            }

            CountOfAdditionalCombox = 0;
			// The caller has already read the first record id, so step back over it and let the
			// loop read it again.
			stream.SeekFromCurrent(-2);

            hasFilter = false;
            filterRange = null;

            // Charts never have an autofilter; for a sheet with one, the filter area is captured
            // so that ReadShape can spot its dropdown combo boxes.
            if (!IsInChart && sheet.HasAutofilter)
            {
                AutoFilter autofilter = sheet.AutoFilter;
                filterRange = new Range(autofilter.rangeArea, sheet.Cells);
                hasFilter = true;
            }

            Shape lastReadShape = null;
            int remain = 0;
            // Each pass handles one record id; the loop is left only through one of the returns
            // below or an exception.
            while (true)
            {
                id = stream.ReadUShort(tempData);
                switch (id)
                {
                    // Record 0x7F: the int at offset 4 of the first chunk is the total size of its
                    // data. Example: if it says 100 and the first chunk is 24 bytes, 100 - (24 -
                    // 4) = 80 bytes are still to skip, taken from the follow-on records by their
                    // 2-byte lengths.
                    case 0x7F:
                        remain = ReadRecordData();
                        int remainSize = BitConverter.ToInt32(recordData, 4);
                        remainSize -= remain - 4; // already consumed the first 4 bytes (containing the remaining size) in 'recordData'
                        while (remainSize > 0)
                        {
                            // Follow-on records are skipped whole; their id is read but not
                            // checked.
                            id = stream.ReadUShort(tempData); 
                            int tmpSize = stream.ReadUShort(tempData);
                            stream.SeekFromCurrent(tmpSize);
                            remainSize -= tmpSize;

                        }
                        break;
                    // Drawing record: an optional drawing container header, then shape data that
                    // may be split over several records, then normally an object record.
                    case 0x3C:
                    case 0xEC:
                        remain = ReadRecordData();
                        int offset = 0;
                        // Bytes 2-3 forming 0xF002 mark the start of the sheet's drawing
                        // container, so a new shape collection is built; otherwise the record
                        // continues the shapes of the current collection.
                        if (recordData[2] == 0x02 && recordData[3] == 0xF0)
                        //The header type of MSODRAWING may be 15( for simple shape ),while the drawing container is 0
                        {
                            // The instance field of the next record header (16-bit value at offset
                            // 8 shifted right by 4) becomes the drawing id, and MaxDgId is raised
                            // to it when smaller.
                            int lastShapeId = BitConverter.ToInt16(recordData, offset + 8) >> 4;
                            shapes = new Aspose.Cells.Drawing.ShapeCollection(sheets,sheet, sheets.DggContainer, parent, lastShapeId);
                            if(lastShapeId > sheets.DggContainer.Dgg.MaxDgId)
                            {
                                sheets.DggContainer.Dgg.MaxDgId = (ushort)lastShapeId;
                            }
                            // The new collection is registered on the owning chart or sheet before
                            // any shape is added to it.
                            this.SetShapes(shapes);
                            // Skipping the 8-byte container header and the 8-byte header of the
                            // next record reaches the shape count and last shape id stored in its
                            // body.
                            offset += 16;
                            shapes.DgContainer.Dg.NumOfShapes = BitConverter.ToInt32(recordData, offset);
                            shapes.DgContainer.Dg.LastShapedId = BitConverter.ToInt32(recordData, offset + 4);
                            offset += 8;
                            byte[] colorScheme = null;

                            ushort headerType = 0;

                            // Walks the records after that header until the group container 0xF003
                            // is reached or the data runs out; 0xF078 is skipped by its own length
                            // and the color scheme is copied together with its header.
                            while (true)
                            {
                                headerType = BitConverter.ToUInt16(recordData, offset + 2);
                                switch (headerType)
                                {
                                    case 0xF078:
                                        //Secondary opt
                                        offset += 8 + BitConverter.ToInt32(recordData, offset + 4);
                                        break;
                                    case 0xF080:
                                        //Color scheme
                                        int colorSchemeLength = BitConverter.ToInt32(recordData, offset + 4);
                                        // Throws if the declared color scheme length runs past the
                                        // record, before any copy is made.
                                        CheckMsoLength(recordData, offset + 8, colorSchemeLength);
                                        colorScheme = new byte[8 + colorSchemeLength];
                                        Array.Copy(recordData, offset, colorScheme, 0, colorScheme.Length);
                                        shapes.DgContainer.ColorScheme.Data = colorScheme;
                                        offset += colorScheme.Length;
                                        break;
                                    case 0xF003:
                                        offset += 8;
                                        //Secondary opt 
                                        offset += 8 + BitConverter.ToInt32(recordData, offset + 4);
                                        break;
                                    default:
                                        break;
                                }
                                // For 0xF003 the case above enters the container and skips its
                                // first child whole; the remaining children are the shapes read
                                // below.
                                if (headerType == 0xF003) break;
                                if (!(offset < remain)) break;
                            }
                        }

                        // If the header used up the whole record there is no shape data yet, and
                        // the outer loop reads the next record.
                        if (!(offset < remain))
                            break; //necessary.
                        // A record that does not start a drawing container adds to the sheet's
                        // current collection.
                        if (shapes == null) shapes = sheet.m_Shapes;
                        // A container of type 0xF005 is copied by its declared length plus the
                        // 8-byte header; CopyMsoData pulls any part beyond this record from the
                        // continuation records that follow.
                        if (recordData[offset + 2] == 0x5
                            && recordData[offset + 3] == 0xF0) //.Solver container.
                        {
                            int size = BitConverter.ToInt32(recordData, offset + 4) + 8;
                            if (size != 0)
                            {
                                byte[] solverContainer = new byte[size];
                                CopyMsoData(0, offset, solverContainer, 0, size, remain);
                                this.ParseSolverContainer(solverContainer);
                            }
                            return; //If a solver container is found,Excel will ignore the left data.So,the job 
                            //has to be done over here.
                        }

                        // Keep only the shape bytes after any container header.
                        byte[] mso = new byte[remain - offset];
                        Array.Copy(recordData, offset, mso, 0, remain - offset); // only copy the mso
                        // Peek the next record id to learn whether more drawing chunks belong to
                        // this buffer.
                        id = stream.ReadUShort(tempData);

                        // Each appended chunk reallocates the buffer; the loop stops at the first
                        // id that is neither drawing id and leaves it in id for the object record
                        // check.
                        while (true)
                        {
                            // merge (possibly) different mso chunks into a single mso unit						
                            if (id == 0x3C || id == 0xEC) // eat up the mso chunk and 0xEC records
                            {
                                remain = ReadRecordData(); // read in the next record so that we can append to mso
                                byte[] mso2 = new byte[mso.Length + remain];
                                Array.Copy(mso, 0, mso2, 0, mso.Length);
                                Array.Copy(recordData, 0, mso2, mso.Length, remain);
                                mso = mso2;
                                id = stream.ReadUShort(tempData);
                                continue;
                            }
                            break;
                        }
                        // Without an object record the merged data is scanned for pictures only,
                        // and buffers of 16 bytes or less are treated as empty; the unread id is
                        // then pushed back and the method ends.
                        if (id != 0x5D) //OBJ
                        {
                            if (mso.Length > 16)
                            {
                                ReadMergedShapesWithoutObj(mso);
                            }
                            stream.SeekFromCurrent(-2);
                            return;
                        }
                        // Byte 4 of the object record payload is the object type that GetType maps
                        // to a shape kind; ReadShape also passes this payload on through
                        // recordData as the shape's object record.
                        remain = ReadRecordData();
                        lastReadShape = ReadShape(mso, 0, GetType(recordData[4]));
                        if (lastReadShape != null)
                        {
                            // The shape is added to the collection first and only then attached to
                            // the innermost open group, if any.
                            shapes.InnerAdd(lastReadShape, null);
                            //After adding
                            // if some shapes are in a group,we should group them after building a group shape.
                            ProcessGroup(lastReadShape);
                            DoAfterReadingShape(lastReadShape);
                        }
                        break;
                    default:
                        // Any other id ends the drawing run; step back so the workbook reader sees
                        // it.
                        this.stream.SeekFromCurrent(-2);
                        return;
                }
            }
        }

        /// <summary>
        /// Scans a merged drawing buffer that had no object record after it and reads every shape
        /// container whose first child has instance 0x4B as a picture. All such pictures share one
        /// prepared object record, so ReadObjRecord and ReadObjDataList parse the same bytes for
        /// each of them, differing only in the drawing id.
        /// </summary>
        void ReadMergedShapesWithoutObj(byte[] data)
        {
            int off = 0;
            // Fixed object record template; only bytes 6-7 are changed below, and those are where
            // ReadObjRecord reads the drawing id.
            byte[] obj = new byte[]{
								0x15, 0x0, 0x12, 0x0, 0x08, 0x0, 0x01, 0x0, 
								0x11, 0x60, 0x0, 0x0, 0x0, 0x0, 0x8C, 0x0D, 
								0x39, 0x05, 0x00, 0x00, 0x00, 0x00, 0x07, 0x00, 
								0x02, 0x00, 0xFF, 0xFF, 0x08, 0x00, 0x02, 0x00, 
								0x01, 0x00, 0x00, 0x00, 0x00, 0x00
							};
            // ReadShape hands recordData to ReadShapeDetail as the object record, so the template
            // has to be in place before the loop starts.
            recordData = obj; //for use of rereading the ole object.
            int count = 0;
            // Each pass needs a container header plus the first child header, so the scan stops
            // once 16 bytes or fewer remain.
            while (off + 16 < data.Length)
            {
                int fbt = BitConverter.ToUInt16(data, off + 2);
                int length = BitConverter.ToInt32(data, off + 4);
                // A length larger than the whole buffer means the data cannot be walked further;
                // pictures read so far are kept.
                if (length > data.Length)
                {
                    return;
                }
                // Instance of the first child record, from the upper 12 bits of its first header
                // word.
                int recType = BitConverter.ToUInt16(data, off + 8) >> 4;

                int length2 = 8 + length;
                // Any record that is not a shape container with that instance is skipped by its
                // own length.
                if (fbt != 0xF004 || recType != 0x4B)
                {
                    off += 8 + length;
                    continue;
                }
                count++;
                // The running count becomes the drawing id: the first picture gets 1, the second
                // 2, and so on.
                Buffer.BlockCopy(BitConverter.GetBytes(count), 0, obj, 6, 2);
                byte[] msodata = new byte[length2];
                Buffer.BlockCopy(data, off, msodata, 0, length2);
                off += length2;
                Shape lastReadShape = ReadShape(msodata, 0, MsoDrawingType.Picture);
                if (lastReadShape != null)
                {
                    shapes.InnerAdd(lastReadShape, null);
                    ProcessGroup(lastReadShape);
                    DoAfterReadingShape(lastReadShape);
                }
            }
        }

        /// <summary>
        /// Reads connector rules from a solver container. Shapes are matched by shape id through a
        /// table built from the current collection, so only shapes already added can be linked;
        /// entries whose start or end site is -1 or whose ids are not in the table are skipped.
        /// </summary>
        private void ParseSolverContainer(byte[] data)
        {
            // Maps shape id to collection index; when two shapes share an id, the later one wins.
            Hashtable spIds = new Hashtable();
            for (int i = 0; i < shapes.Count; i++)
            {
                spIds[shapes[i].SpContainer.Sp.SpId] = i;
            }

            // Starts after the container's own 8-byte header; each child is a header followed by a
            // body of the stated length.
            int off = 8;
            while (off < data.Length)
            {
                // Reading the first 4 bytes as one value matches the version/instance word and the
                // type word of the child at once.
                uint fbt = BitConverter.ToUInt32(data, off);
                int length = BitConverter.ToInt32(data, off + 4);
                off += 8;
                if (fbt == 0xF0120001)
                {
                    //anchorId
                    int connectorId = BitConverter.ToInt32(data, off + 4);
                    int startId = BitConverter.ToInt32(data, off + 8);
                    int endId = BitConverter.ToInt32(data, off + 12);
                    int startIndex = BitConverter.ToInt32(data, off + 16);
                    int endIndex = BitConverter.ToInt32(data, off + 20);
                    if (startIndex != -1 && endIndex != -1)
                    {
                        if ((spIds[connectorId] != null) && (spIds[startId] != null) && (spIds[endId] != null))
                        {
                            connectorId = (int)spIds[connectorId];
                            startId = (int)spIds[startId];
                            endId = (int)spIds[endId];
                            // The rule goes on the end shape, with ids turned into collection
                            // indexes. Example: connector id at index 2, start id at index 0, end
                            // id at index 1 gives shapes[1] a ConnectorRule(2, startIndex, 0,
                            // endIndex).
                            shapes[endId].ConnectorRule = new ConnectorRule(connectorId, startIndex, startId, endIndex);
                        }
                    }
                }
                // The body length moves to the next child, whatever its type.
                off += length;
            }
        }

        /// <summary>
        /// Creates the shape object for one drawing type, lets ReadShapeDetail fill it from the
        /// drawing bytes and the object record in recordData, and then reads whatever records
        /// belong after it: text, a chart substream or control data. When other drawings are
        /// skipped, most cases pass a null shape so the bytes and records are still consumed but
        /// nothing is built, and null is returned. Reading always starts at index 0 of mso.
        /// </summary>
        private Shape ReadShape(byte[] mso, int offset0, MsoDrawingType drawingType)
        {
            Shape shape = null;//The shape will be accessed out of this method.
            switch (drawingType)
            {
                // A group object is built only when other drawings are read; ReadShapeDetail
                // pushes it onto groupList when it reaches the group container.
                case MsoDrawingType.Group:
                    if (this.readOtherDrawings)
                    {
                        GroupShape tmpShape = new GroupShape(this.shapes);
                        shape = tmpShape;
                    }
                    shape = ReadShapeDetail(out int groupRemain, shape, mso, 0, recordData);

                    break;
                case MsoDrawingType.Chart:
                    // With charts filtered out, the chart substream after this object is skipped
                    // and no drawing bytes are parsed for it.
                    if ((workbookReader.loadFilterOptions & LoadDataFilterOptions.Chart) == 0)
                    {
                        workbookReader.SkipChart(stream);
                        return null;
                    }
                    Chart chart;
                    // A chart inside a chart becomes a child chart; otherwise the new chart joins
                    // the sheet's chart list before its drawing data is read.
                    if (parent is Chart)
                    {
                        chart = ((Chart)parent).AddChildChart();
                    }
                    else
                    {
                        chart = new Chart(sheets[sheet.Index], this.shapes);
                        sheet.m_Charts.Add(chart);
                    }
                    shape = chart.ChartObject;
                    shape = ReadShapeDetail(out int chartRemain, shape, mso, 0, recordData);
                    // The chart substream follows the object record in the stream, so it can only
                    // be read after the shape detail.
                    ChartsReader reader = new ChartsReader(workbookReader, stream, this.sheets, sheet, chart);
                    reader.ReadChart();
                    break;
                case MsoDrawingType.Comment:
                    // Comments are built only when other drawings are read, and their text goes
                    // into the comment's own Txo collection.
                    FontSettingCollection cmmTxo = null;
                    if (this.readOtherDrawings)
                    {
                        Comment comment = new Comment(sheet.m_Comments);
                        shape = comment.CommentShape;
                        cmmTxo = comment.Txo;

                    }
                    shape = ReadShapeDetail(out int cmtRemain, shape, mso, 0, recordData);
                    ReadTxo(shape, cmmTxo, true);
                    break;
                case MsoDrawingType.TextBox:
                    Aspose.Cells.Drawing.TextBox textbox = null;
                    Aspose.Cells.Drawing.Texts.FontSettingCollection tbTxo = null;
                    if (this.readOtherDrawings)
                    {
                        textbox = new Aspose.Cells.Drawing.TextBox(this.shapes);
                        shape = textbox;
                        tbTxo = shape.TextBody;
                    }
                    int tbRemain = 0;
                    shape = ReadShapeDetail(out tbRemain, shape, mso, 0, recordData);
                    // Text is read only when ReadShapeDetail reports container bytes left unread
                    // and the shape is not an equation.
                    if (tbRemain > 0 && (shape == null || !shape.IsEquation))
                    {
                        ReadTxo(shape, tbTxo, true);
                    }
                    // ReadShapeDetail may hand back a different object from Read07Shape, so the
                    // type is checked before the shape joins the sheet's text box list.
                    if (this.readOtherDrawings && !IsInChart)
                    {
                        if (shape.MsoDrawingType == MsoDrawingType.TextBox)
                        {
                            this.sheet.InitTextBoxes().Add((Aspose.Cells.Drawing.TextBox)shape);
                        }

                    }
                    break;
                case MsoDrawingType.CheckBox:
                    CheckBox checkbox = null;
                    Aspose.Cells.Drawing.Texts.FontSettingCollection ckTxo = null;
                    if (this.readOtherDrawings)
                    {
                        checkbox = new CheckBox(this.shapes);
                        shape = checkbox;
                        ckTxo = shape.TextBody;
                    }
                    int ckRemain = 0;
                    shape = ReadShapeDetail(out ckRemain, shape, mso, 0, recordData);
                    ReadTxo(shape, ckTxo, true);
                    if (this.readOtherDrawings)
                    {
                        // If Read07Shape replaced the shape with a check box, the replacement
                        // receives the control data; otherwise the check box built above is still
                        // read and listed.
                        if (shape.MsoDrawingType == MsoDrawingType.CheckBox)
                        {
                            checkbox = (CheckBox)shape;
                        }
                        ReadCheckBoxData(checkbox);
                        if (!IsInChart)
                        {
                            sheet.InitCheckBoxes().Add(checkbox);
                        }
                    }
                    break;

                case MsoDrawingType.Picture:
                    int picRemain = 0;
                    // A Picture is built even when other drawings are skipped, because the picture
                    // and OLE filters below decide whether it is kept.
                    Picture sPicture = new Picture(shapes);
                    shape = sPicture;
                    shape = ReadShapeDetail(out picRemain, shape, mso, 0, recordData);

                    if (shape is Picture)
                    {
                        sPicture = (Picture)shape;
                        this.ReadPictureObjList(sPicture);

                        // An OLE picture is copied into an OleObject with the same shape id and
                        // drawing id; when ReadOleObjData returns false the picture is listed
                        // instead. With the OLE filter off the shape is dropped.
                        if (IsOle(shape))
                        {
                            if ((this.workbookReader.loadFilterOptions & LoadDataFilterOptions.OleObject) != 0)
                            {
                                OleObject ole = new OleObject(shapes);
                                // Copies within one workbook and keeps the shape id of the
                                // picture.
                                CopyOptions opts = new CopyOptions( CopyType.Workbook, sheets.Workbook, sheets.Workbook);
                                opts.CopySpId = true;
                                ((Shape)ole).Copy(shape, opts);
                                ole.DrawingId = shape.DrawingId;
                                if (this.ReadOleObjData(ole))
                                {

                                    shape = ole;
                                    if (!IsInChart)
                                    {
                                        this.sheet.InitOleObjects().Add(ole);
                                    }
                                    ole.IsReading = true;
                                }
                                else
                                {
                                    if (!IsInChart)
                                    {
                                        this.sheet.InitPictures().Add(sPicture);
                                    }
                                }
                            }
                            else
                            {
                                shape = null;
                            }
                        }
                        else
                        {
                            // A plain picture is kept when pictures are loaded, or when it hosts
                            // an ActiveX control and other drawings are read; any other type
                            // returned by ReadShapeDetail survives only if other drawings are
                            // read.
                            if (shape.MsoDrawingType == MsoDrawingType.Picture)
                            {
                                if ((this.workbookReader.loadFilterOptions & LoadDataFilterOptions.Picture) != 0
                                    || (this.readOtherDrawings && ((Picture)shape).IsActiveX))
                                {
                                    if (!IsInChart)
                                    {
                                        this.sheet.InitPictures().Add(sPicture);
                                    }
                                }
                                else
                                {
                                    shape = null;
                                }
                            }
                            else
                            {
                                if (!readOtherDrawings)
                                {
                                    shape = null;
                                }
                            }

                        }

                    }
                    break;
                case MsoDrawingType.Button:
                    FontSettingCollection tmptxo = null;
                    if (this.readOtherDrawings)
                    {
                        Aspose.Cells.Drawing.Button button = new Aspose.Cells.Drawing.Button(this.shapes);
                        shape = button;
                        tmptxo = shape.TextBody;
                    }
                    int txRemain = 0;
                    shape = ReadShapeDetail(out txRemain, shape, mso, 0, recordData);

                    ReadTxo(shape, tmptxo, true);

                    break;
                case MsoDrawingType.ComboBox:
                    ComboBox combobox = null;
                    if (this.readOtherDrawings)
                    {
                        combobox = new ComboBox(this.shapes);
                        shape = combobox;
                    }
                    int cbRemain = 0;
                    shape = ReadShapeDetail(out cbRemain, shape, mso, 0, recordData);
                    if (this.readOtherDrawings)
                    {

                        //Fix bug: B-37983 we need to remove the verticle drop down box with shadow if it is an auto filter.
                        if (filterRange != null && hasFilter && groupList.Count==0)
                        {
                            // Only reached outside groups, because the check needs an empty
                            // groupList; the anchor is tested against the filter's header row and
                            // column span.
                            ClientAnchor anchor = shape.SpContainer.ClientAnchor;
                            int colunm1 = anchor.LeftColumn;
                            int colunm2 = anchor.RightColumn;

                            // A left column of 0xFF with right column 0 is treated as ending at
                            // column 256, so a dropdown in that position still has a positive
                            // width.
                            if (colunm1 == 0xFF && colunm2 == 0)
                            {
                                colunm2 = 0x100;
                            }

                            //auto fitler dropdown combox box is always 1 column wide,1 row higher
                            //filters dropdown boxes are always in the first row
                            if ((anchor.TopRow == filterRange.Area.StartRow &&
                                anchor.BottomRow == filterRange.Area.StartRow + 1) &&
                                ((colunm2 - colunm1) >= 1 && (colunm2 <= filterRange.Area.EndColumn+1)&& (colunm1 >= filterRange.Area.StartColumn)))
                            {

                                // Matching dropdowns are counted and discarded by returning null.
                                // Example: a filter on A5:C20 has StartRow 4 and columns 0 to 2;
                                // an anchor from row 4 to 5 over columns 1 to 2 matches and is
                                // dropped.
                                CountOfAdditionalCombox += 1;
                                return null;
                            }
                        }

                        ReadComboBoxData(combobox);
                    }
                    break;
                case MsoDrawingType.RadioButton:
                    RadioButton radiobuttion = null;
                    Aspose.Cells.Drawing.Texts.FontSettingCollection rbTxo = null;
                    if (this.readOtherDrawings)
                    {
                        radiobuttion = new RadioButton(this.shapes);
                        shape = radiobuttion;
                        rbTxo = shape.TextBody;
                    }
                    int rbRemain = 0;
                    shape = ReadShapeDetail(out rbRemain, shape, mso, 0, recordData);
                    ReadTxo(shape, rbTxo, true);
                    if (this.readOtherDrawings)
                    {
                        ReadRadioButtonData(radiobuttion);
                    }
                    break;
                case MsoDrawingType.ListBox:
                    ListBox listbox = null;
                    if (this.readOtherDrawings)
                    {
                        listbox = new ListBox(this.shapes);
                        shape = listbox;
                    }
                    int lbRemain = 0;
                    shape = ReadShapeDetail(out lbRemain, shape, mso, 0, recordData);

                    if (this.readOtherDrawings)
                    {
                        ReadListBoxData(listbox);
                    }

                    break;
                case MsoDrawingType.Label:
                    // Labels are built even when other drawings are skipped.
                    Aspose.Cells.Drawing.Label label = new Aspose.Cells.Drawing.Label(this.shapes);
                    shape = label;
                    int lblRemain = 0;
                    shape = ReadShapeDetail(out lblRemain, shape, mso, 0, recordData);

                    ReadTxo(shape, label.TextBody, true);

                    break;
                case MsoDrawingType.GroupBox:
                    Aspose.Cells.Drawing.Texts.FontSettingCollection gbTxo = null;
                    if (this.readOtherDrawings)
                    {
                        GroupBox groupbox = new GroupBox(this.shapes);
                        shape = groupbox;
                        gbTxo = shape.TextBody;
                    }
                    int gbRemain = 0;
                    shape = ReadShapeDetail(out gbRemain, shape, mso, 0, recordData);
                    ReadTxo(shape, gbTxo, true);
                    break;
                case MsoDrawingType.ScrollBar:
                    int scRemain = 0;
                    // With other drawings skipped, shape is still null here, so ReadShapeDetail
                    // only advances over the data.
                    if (!this.readOtherDrawings)
                    {
                        shape = ReadShapeDetail(out scRemain, shape, mso, 0, recordData);
                    }
                    else
                    {
                        ScrollBar sb = new ScrollBar(this.shapes);
                        shape = sb;
                        shape = ReadShapeDetail(out scRemain, shape, mso, 0, recordData);
                        ReadScrollBar(sb);

                    }
                    break;
                case MsoDrawingType.Spinner:
                    int spRemain = 0;
                    if (!this.readOtherDrawings)
                    {
                        shape = ReadShapeDetail(out spRemain, shape, mso, 0, recordData);
                    }
                    else
                    {
                        Spinner spinner = new Spinner(this.shapes);
                        shape = spinner;
                        shape = ReadShapeDetail(out spRemain, shape, mso, 0, recordData);
                        ReadSpinner(spinner);

                    }
                    break;
                // Leftover container bytes mean the shape continues in the next drawing record,
                // which ProcessRemain reads from the stream.
                case MsoDrawingType.CellsDrawing:
                    if (readOtherDrawings)
                    {
                        CellsDrawing drawing = new CellsDrawing(this.shapes);
                        shape = drawing;

                    }
                    int bgRemain;
                    shape = ReadShapeDetail(out bgRemain, shape, mso, 0, recordData);
                    if (bgRemain != 0)
                    {
                        ProcessRemain(shape);
                    }
                    break;
                case MsoDrawingType.Oval:
                    if (readOtherDrawings)
                    {
                        Oval oval = new Oval(this.shapes);
                        shape = oval;
                    }
                    int ovRemain;
                    shape = ReadShapeDetail(out ovRemain, shape, mso, 0, recordData);
                    if (ovRemain != 0)
                    {
                        ProcessRemain(shape);
                    }
                    break;
                case MsoDrawingType.Rectangle:
                    Aspose.Cells.Drawing.Texts.FontSettingCollection rtTxo = null;
                    if (readOtherDrawings)
                    {
                        RectangleShape rectangle = new RectangleShape(this.shapes);
                        shape = rectangle;
                        rtTxo = shape.TextBody;
                    }
                    int rtRemain;
                    shape = ReadShapeDetail(out rtRemain, shape, mso, 0, recordData);
                    // Rectangles and arcs read text only when container bytes remain unread.
                    if(rtRemain!=0)
                        ReadTxo(shape, rtTxo, true); 
                    break;
                case MsoDrawingType.Arc:
                    Aspose.Cells.Drawing.Texts.FontSettingCollection arcTxo = null;
                    if (readOtherDrawings)
                    {
                        ArcShape arc = new ArcShape(this.shapes);
                        shape = arc;
                        arcTxo = shape.TextBody;
                    }
                    int arcRemain;
                    shape = ReadShapeDetail(out arcRemain, shape, mso, 0, recordData);
                    if(arcRemain!=0)
                        ReadTxo(shape, arcTxo, true);
                    break;
                case MsoDrawingType.Line:
                    if (readOtherDrawings)
                    {
                        LineShape line = new LineShape(this.shapes);
                        shape = line;
                    }
                    int lineRemain;
                    shape = ReadShapeDetail(out lineRemain, shape, mso, 0, recordData);
                    break;
                case MsoDrawingType.Polygon:
                    if (readOtherDrawings)
                    {
                        Polygon pol = new Polygon(this.shapes);
                        shape = pol;
                    }
                    int polygonRemain;
                    shape = ReadShapeDetail(out polygonRemain, shape, mso, 0, recordData);
                    break;
                case MsoDrawingType.DialogBox:
                    if (readOtherDrawings)
                    {
                        Aspose.Cells.Drawing.DialogBox dl = new Aspose.Cells.Drawing.DialogBox(this.shapes);
                        shape = dl;
                    }
                    int dlRemain;
                    shape = ReadShapeDetail(out dlRemain, shape, mso, 0, recordData);
                    if (dlRemain != 0)
                    {
                        ProcessRemain(shape);
                    }
                    break;
                // Other types get a generic shape without their drawing bytes or following records
                // being read.
                default:
                    if(readOtherDrawings)
                        shape = new Shape(this.shapes, drawingType, shapes);
                    break;
            }


            return shape;
        }


        /// <summary>
        /// Does other operations after reading the shape.
        /// </summary>
        /// <param name="shape"></param>
        private void DoAfterReadingShape(Shape shape)
        {
            // Shapes not replaced from an Open XML package are marked as read from the binary
            // format and their text alignment is normalized; replaced shapes keep the alignment
            // taken from the package.
            if (!shape.Is07In03)
            {
                shape.IsRead03 = true;
                //Normalize the text alignment
                MsoTextFrameHelper helper = new MsoTextFrameHelper(shape);
                helper.ToShapeTextAlignment();
            }
            else
            {
                shape.IsRead03 = false;
            }
        }
        /// <summary>
        /// Attaches a newly added shape to the innermost open group, then closes every group whose
        /// remaining length is zero, innermost first. A group shape is already the last entry of
        /// groupList, so it is attached to the entry before it, if any. While closing, a top-level
        /// group whose children reach more than 5 units past its child bounds has those bounds
        /// enlarged and its anchor scaled to match.
        /// </summary>
        private void ProcessGroup(Shape shape)
        {
            // With no open group the shape stays at the top level.
            if (groupList.Count == 0) return; //Should't happen;
            int gIndex = groupList.Count;

            if (shape.MsoDrawingType == MsoDrawingType.Group)
            {
                gIndex--;
                if (gIndex > 0)
                {
                    ((GroupShape)groupList[gIndex - 1]).Add(shape);
                }
            }
            else
            {
                ((GroupShape)groupList[gIndex - 1]).Add(shape);
            }

            // Closing stops at the first group that still expects bytes.
            for (int i = gIndex - 1; i >= 0; i--)
            {
                if (((GroupShape)groupList[i]).ReadingGroupLength != 0) break;
                GroupShape gs = (GroupShape)groupList[i];
                ArrayList shapeList = gs.GroupItems;
                bool resize = false;
                double ratioW = 1;
                double ratioH = 1;
                bool contain07 = false;
                // Groups containing a shape rebuilt from Open XML are not resized.
                for (int j = 0; j < shapeList.Count; j++)
                {
                    Shape tmpShape = (Shape)shapeList[j];
                    if (tmpShape.Is07In03)
                    {
                        contain07 = true;
                        break;
                    }
                }
                if (!contain07 && !gs.IsInGroup && gs.Width != 0 && gs.Height != 0 ) //Fix bug B-35832
                {
                    // Starts from the group's own right and bottom edges in child coordinates.
                    double widthMin = gs.Spgr.Width + gs.Spgr.Left;
                    double heightMin = gs.Spgr.Height + gs.Spgr.Top;
                    for (int j = 0; j < shapeList.Count; j++)
                    {
                        Shape tmpShape = (Shape)shapeList[j];
                        double[] loc = tmpShape.GetFreeFloatingLocation(false);
                        // Child right and bottom edges are rounded to whole units before
                        // comparing.
                        int x = (int)(loc[0] + loc[2] + 0.5);
                        if (x > widthMin)
                            widthMin = x;

                        int h = (int)(loc[1] + loc[3] + 0.5);
                        if (h > heightMin)
                            heightMin = h;
                    }
                    // Resizing needs more than 5 units of overhang. Example: Spgr Left 0 and Width
                    // 1000 with a child ending at 1010: 1010 > 1005, so the width becomes 1010 and
                    // ratioW is 1.01.
                    resize = widthMin > gs.Spgr.Width + gs.Spgr.Left + 5 || heightMin > gs.Spgr.Height + gs.Spgr.Top + 5;
                    if (resize)
                    {
                        double w = widthMin - gs.Spgr.Left;
                        ratioW = w / gs.Spgr.Width;
                        double h = heightMin - gs.Spgr.Top;
                        ratioH = h / gs.Spgr.Height;
                        gs.Spgr.Width = widthMin - gs.Spgr.Left;
                        gs.Spgr.Height = heightMin - gs.Spgr.Top;
                    }
                }
                if (resize)
                {

                    if (gs.IsInGroup)
                    {
                        //Don't resize the height and width of group by the rule here,because the height and width
                        // will be re-calculated by the shape coordidates and size offsets
                    }
                    else
                    {
                        // The anchor read from the file takes the scale factors; only without one
                        // is the size multiplied directly and truncated to an integer.
                        if (gs.SpContainer.ClientAnchor.ReadAnchor != null)
                        {
                            gs.SpContainer.ClientAnchor.ReadAnchor.WScale = ratioW;
                            gs.SpContainer.ClientAnchor.ReadAnchor.HScale = ratioH;
                        }
                        else
                        {
                            //For old version,should't be run here.
                            gs.Width = (int)(gs.Width * ratioW);
                            gs.Height = (int)(gs.Height * ratioH);
                        }

                    }
                }
                //Have read the whole Group,so clear it up from without.
                groupList.RemoveAt(i);
            }

        }

        /// <summary>
        /// Maps the object type byte of an object record to a drawing type; two codes map to
        /// TextBox and two to Rectangle, and any unlisted code throws ArgumentException to the
        /// caller.
        /// </summary>
        internal MsoDrawingType GetType(byte type)
        {
            switch (type)
            {
                case 0x0:
                    return MsoDrawingType.Group;
                case 0x01:
                    return MsoDrawingType.Line;
                case 0x02:
                    return MsoDrawingType.Rectangle;
                case 0x03:
                    return MsoDrawingType.Oval;
                case 0x04:
                    return MsoDrawingType.Arc;
                case 0x05:
                    return MsoDrawingType.Chart;
                case 0x06:
                case 0xd:
                    return MsoDrawingType.TextBox;
                case 0x07:
                    return MsoDrawingType.Button;//Button
                case 0x08:
                    return MsoDrawingType.Picture;
                case 0x09:
                    return MsoDrawingType.Polygon;
                case 0x0b:
                    return MsoDrawingType.CheckBox;
                case 0x0c:
                    return MsoDrawingType.RadioButton;
                case 0xe:
                    return MsoDrawingType.Label;
                case 0xf:
                    return MsoDrawingType.DialogBox;
                case 0x10:
                    return MsoDrawingType.Spinner;
                case 0x11:
                    return MsoDrawingType.ScrollBar;
                case 0x12:
                    return MsoDrawingType.ListBox;
                case 0x13:
                    return MsoDrawingType.GroupBox;
                case 0x14:
                    return MsoDrawingType.ComboBox;
                case 0x18:
                    return MsoDrawingType.Rectangle;
                case 0x19:
                    return MsoDrawingType.Comment;
                case 0x1e:
                    return MsoDrawingType.CellsDrawing; //Cells drawing
                case 0x1d:
                    return MsoDrawingType.Unknown;
                default:
                    throw new System.ArgumentException("Unsupported mso drawing type.");
            }
        }

        /// <summary>
        /// Splits the sub-records of an object record into obj.DataList, storing a sub-record of
        /// type 4 in FtMacro instead. Each sub-record is a 2-byte type and 2-byte length followed
        /// by data, and it is kept with its 4-byte header. Type 19 is taken as the last one: it
        /// runs to the end of the record and may continue in later records pulled from the stream.
        /// With obj null nothing is stored, but those continuation records are still consumed.
        /// </summary>
        private void ReadObjDataList(Aspose.Cells.MsoDrawing.MsoDrawingObj obj, byte[] objData)
        {

            // The first 22 bytes are not split here; ReadObjRecord reads the drawing id and flags
            // from them itself.
            int offset = 22;
            bool notUsedOnJava;
            System.Collections.ArrayList dataList;
            if (obj == null)
            {
                notUsedOnJava = true;
                dataList = null;
            }
            else
            {
                notUsedOnJava = false;
                dataList = new System.Collections.ArrayList();
            }
            while (offset < objData.Length)
            {
                if (objData[offset] == 19)
                {
                    int ftmLength = BitConverter.ToUInt16(objData, offset + 2);
                    int remain = objData.Length - offset;
                    // Continuation is assumed when the declared length ends exactly one byte short
                    // of the record end. Example: record length 60 and a sub-record at 40 with
                    // length 15 give 15 + 40 + 4 = 59 = 60 - 1 and 19 < 20, so more data is read.
                    if (ftmLength != 0 && ftmLength + 4 < remain && ftmLength + offset + 4 == objData.Length - 1)
                    {
                        ArrayList list = notUsedOnJava ? null : new System.Collections.ArrayList();
                        //If a complete record is not wrote in a ftm data,the most common situation.
                        while (true)
                        {
                            // Continuation records are collected until another id appears, which
                            // is pushed back.
                            id = stream.ReadUShort(tempData);
                            if (id != 0x3C)
                            {
                                stream.SeekFromCurrent(-2);
                                break;
                            }
                            // A continuation that starts with a drawing container header is new
                            // drawing data, not part of this list, so the stream is rewound over
                            // its 4-byte id and length plus its payload.
                            int tmpRemain = ReadRecordData();
                            //Checking out the length of some unknown records.
                            if (tmpRemain > 4 && recordData[0] == 0xF && recordData[1] == 0
                                && (recordData[2] == 0x4 || recordData[2] == 0x02)
                                && recordData[3] == 0xF0)
                            {
                                //0xF format ,data will be lost,anyway.
                                stream.SeekFromCurrent(-(tmpRemain + 4));
                                break;
                            }
                            if (!notUsedOnJava)
                            {
                                list.Add(recordData);
                            }
                            remain += tmpRemain;
                        }
                        if (!notUsedOnJava)
                        {
                            // value is sized by remain, which counts the sub-record's bytes left
                            // in the object record plus every collected continuation; the object
                            // bytes come first, then each continuation in order.
                            byte[] value = new byte[remain];
                            Array.Copy(objData, offset, value, 0, objData.Length - offset);
                            remain = objData.Length - offset;
                            for (int i = 0; i < list.Count; i++)
                            {
                                byte[] m = (byte[])list[i];
                                Array.Copy(m, 0, value, remain, m.Length);
                                remain += m.Length;
                            }
                            if (value[0] == 0x4)
                            {
                                if (obj != null) obj.FtMacro = value;
                            }
                            else
                            {
                                dataList.Add(value);
                            }
                        }

                    }

                    else
                        //At Least , a complete record is wrote in a ftm record.
                    {
                        if (!notUsedOnJava)
                        {
                            byte[] value = new byte[objData.Length - offset];
                            Array.Copy(objData, offset, value, 0, value.Length);
                            if (value[0] == 0x4)
                            {
                                if (obj != null) obj.FtMacro = value;
                            }
                            else
                            {
                                dataList.Add(value);
                            }
                        }
                    }
                    if (obj != null)
                        obj.DataList = dataList;
                    return;
                }
                // When no full length field is left, reading stops and what was collected is
                // stored.
                if (offset + 2 >= objData.Length)
                {
                    if (obj != null)
                        obj.DataList = dataList;
                    return;
                }
                int size = BitConverter.ToUInt16(objData, offset + 2);
                // A sub-record whose data would reach the end of the record is not stored, and
                // reading stops there.
                if (offset + 2 + size >= objData.Length)
                {
                    if (obj != null)
                        obj.DataList = dataList;
                    return;
                }
                if (!notUsedOnJava)
                {
                    var subrecord = new byte[size + 4];
                    Array.Copy(objData, offset, subrecord, 0, subrecord.Length);
                    if (subrecord[0] == 0x4)
                    {
                        //FtMacro
                        if (obj != null) obj.FtMacro = subrecord;
                    }
                    else
                    {
                        dataList.Add(subrecord);
                    }
                }
                // Type 0 ends the list, after it has been stored.
                if (objData[offset] == 0x0)
                {
                    if (obj != null)
                        obj.DataList = dataList;
                    return;
                }
                // Advances past the sub-record's data and its 4-byte header.
                offset += size + 4;
            }
            if (obj != null)
                obj.DataList = dataList;
        }


        /// <summary>
        /// Decides from the sub-records whether a picture object holds an OLE object. The first
        /// type 9 sub-record decides: if its declared size exceeds the inner length plus 2 by
        /// exactly 4, it is OLE; otherwise it is OLE only if an earlier type 8 had bit 1 of byte 4
        /// set. Example: size 24 with inner length 18 gives 24 - 20 = 4, so OLE. Without a type 9
        /// the answer is false.
        /// </summary>
        internal bool IsOle(Shape shape)
        {
            System.Collections.ArrayList dataList = shape.Obj.DataList;
            bool hasPicOption = false;
            if (dataList == null || dataList.Count == 0)
                return false;
            for (int i = 0; i < dataList.Count; i++)
            {
                byte[] data = (byte[])dataList[i];
                if (data[0] == 0x09)
                {
                    int size = BitConverter.ToUInt16(data, 2);
                    int subSize = BitConverter.ToUInt16(data, 4) + 2;
                    if (size - subSize == 4)
                    {
                        //Excel2003,only indicates Ole.
                        return true;
                    }
                    else
                    {
                        return hasPicOption;
                    }
                }
                else if (data[0] == 0x8)
                {
                    if (data.Length > 4)
                    {
                        // Only a type 8 placed before the type 9 counts, because the loop returns
                        // at type 9.
                        hasPicOption = (data[4] & 0x2) != 0;
                    }

                }
            }
            return false;
        }

        /// <summary>
        /// Reads the picture option, ProgID and id of an OLE object from its sub-records and keeps
        /// the other sub-records in DataList, or sets it to null when none remain. For a linked
        /// object whose type 9 holds only a reference, the external sheet and name index are stored
        /// and the method returns early, leaving DataList as it was.
        /// </summary>
        internal bool ReadOleObjData(OleObject oleObject)
        {
            System.Collections.ArrayList dataList = oleObject.Obj.DataList;
            if (dataList == null ||
                dataList.Count == 0)
            {
                return true;
            }
            System.Collections.ArrayList oleInfoList = new ArrayList();
            byte[] data = null;
            int offset = 0;
            for (int i = 0; i < dataList.Count; i++)
            {
                data = (byte[])dataList[i];

                switch (data[0])
                {
                    case 0x0:
                    case 0x7:
                        break;
                    case 0x8:
                        oleObject.PicOption = data[4];
                        break;
                    case 0x9:
                        offset = 2;
                        int size = BitConverter.ToUInt16(data, offset);
                        if (oleObject.IsLink)
                        {
                            //[2,4] length of this record.
                            int subsize = BitConverter.ToUInt16(data, offset + 2);
                            // The sizes decide the form: inner length + 2 equal to the size is a
                            // bare reference; inner length + 6 continues to a ProgID and id; any
                            // other size carries nothing that is read.
                            if (subsize + 2 == size)
                            {
                                int cId = BitConverter.ToInt16(data, 13);
                                // The name index is stored 1-based in the record and kept 0-based.
                                int nameIndex = BitConverter.ToInt32(data, 15) - 1;
                                oleObject.ExtSheetIndex = cId;
                                oleObject.NameXIndex = nameIndex;
                                return true;
                            }
                            else if (subsize + 6 != size)
                            {
                                return true; //Nothing useful informations.
                            }

                            int len = BitConverter.ToUInt16(data, offset + 2);
                            offset = 18; //9(ft value) + 9 (ignore guid name record).
                            // In the linked form the ProgID length is one byte at 18; the byte at
                            // 20 selects 8-bit characters (0) or UTF-16, with the characters
                            // starting at 21.
                            int length = data[offset];
                            if (data[offset + 2] == 0)
                            {
                                oleObject.ProgID = BiffStringHelper.GetASCIIString(data, offset + 3, length);
                            }
                            else
                            {
                                oleObject.ProgID = Encoding.Unicode.GetString(data, offset + 3, length * 2);
                            }
                            // The 4-byte id sits right after the inner block: its length plus the
                            // 4-byte sub-record header and 2-byte inner length field.
                            offset = len + 6;
                            oleObject.ID = BitConverter.ToInt32(data, offset);
                        }
                        else
                        {
                            int len = BitConverter.ToUInt16(data, offset + 2);
                            offset = 18;
                            // In the embedded form the ProgID length is a 16-bit value at 18; the
                            // rest follows the linked layout.
                            int length = BitConverter.ToUInt16(data, offset);
                            if (data[offset + 2] == 0)
                            {
                                oleObject.ProgID = BiffStringHelper.GetASCIIString(data, offset + 3, length);
                            }
                            else
                            {
                                oleObject.ProgID = Encoding.Unicode.GetString(data, offset + 3, length * 2);
                            }
                            offset = len + 6;

                            oleObject.ID = BitConverter.ToInt32(data, offset);
                        }
                        break;
                    default:
                        oleInfoList.Add(data);
                        break;
                }


            }
            if (oleInfoList.Count > 0)
            {
                oleObject.Obj.DataList = oleInfoList;
            }
            else
            {
                oleObject.Obj.DataList = null;
            }
            return true;

        }


        /// <summary>
        /// Reads picture-specific sub-records: a type 8 of length 2 gives the picture option, and a
        /// type 9 with a non-empty inner block holds either a camera source range or, for ActiveX
        /// pictures, the location of the control data plus linked cell and input range references.
        /// DataList itself is left unchanged.
        /// </summary>
        internal void ReadPictureObjList(Picture pic)
        {
            System.Collections.ArrayList dataList = pic.Obj.DataList;

            if (dataList == null || dataList.Count == 0)
                return;
            byte[] data = null;
            for (int i = 0; i < dataList.Count; i++)
            {
                data = (byte[])dataList[i];
                switch (data[0])
                {
                    case 0x0:
                    case 0x7:

                        break;
                    case 0x8:
                        if (data[2] == 0x2)
                        {
                            pic.PicOption = BitConverter.ToInt16(data, 4);
                        }
                        break;
                    case 0x9:
                        int offset = 4;
                        int length = BitConverter.ToUInt16(data, offset);
                        if (length != 0)
                        {
                            int size = BitConverter.ToUInt16(data, offset + 2);
                            // Byte 8 of the inner data equal to 2 selects the control form; any
                            // other value takes the inner data as the camera source range of the
                            // stated size.
                            if (data[offset + 8] != 0x2) //Exceptional case:B-45034
                            {
                                pic.m_CameraSourceRange = new byte[size];
                                Array.Copy(data, offset + 8, pic.m_CameraSourceRange, 0, size);
                                pic.IsManualSetFormula = false;
                            }
                            else
                            {
                                // Any failure while reading control data is swallowed, and the
                                // picture keeps whatever was set before the failure.
                                try
                                {
                                    if (pic.IsActiveX)
                                    {
                                        // The control's offset and length follow the inner block,
                                        // which starts with a 2-byte length at 4, hence 6 +
                                        // length.
                                        int tmpOffset = 6 + length;
                                        int dataOffset = BitConverter.ToInt32(data, tmpOffset);
                                        int dataLength = BitConverter.ToInt32(data, tmpOffset + 4);
                                        tmpOffset += 8;

                                        DataKeepControl dataKeepControl = null;
                                        if (pic.IsEmbeddedStorage)
                                        {
                                            // The sub-storage name is "MBD" followed by dataOffset
                                            // as formatted by PalFormatter.IntToStrX8; the storage
                                            // is saved to a byte array for the control.
                                            string subStorageName = "MBD" + Aspose.Cells.Internal.Porting.PalFormatter.IntToStrX8(dataOffset);
                                            MemoryStorage ss = this.workbookReader.CompoundFile.Root.GetStorage(subStorageName);

                                            if (ss != null)
                                            {                                               
                                                Aspose.Ss.FileSystem fs = new Aspose.Ss.FileSystem(ss );
                                                MemoryStream ms = new MemoryStream();
                                                fs.Save(ms );

                                                dataKeepControl = new DataKeepControl(false);
                                                dataKeepControl.m_ActiveXControl = new Drawing.ActiveXControls.UnknownControl (pic , ms.ToArray(), Drawing.ActiveXControls.ActiveXPersistenceType.Storage);
                                            }
                                        }
                                        else
                                        {
                                            // Otherwise the control bytes are read from the shared
                                            // "Ctls" stream at dataOffset.
                                            System.IO.MemoryStream subStream = workbookReader.CompoundFile.Root.GetStream("Ctls");
                                            if (subStream != null)
                                            {
                                                subStream.Seek(dataOffset, SeekOrigin.Begin);
                                                byte[] ctlData = new byte[dataLength];
                                                subStream.Read(ctlData, 0, dataLength);

                                                dataKeepControl = new DataKeepControl(false);
                                                dataKeepControl.m_ActiveXControl = new Drawing.ActiveXControls.UnknownControl (pic, ctlData, Drawing.ActiveXControls.ActiveXPersistenceType.StreamInit);
                                            }

                                        }
                                        if (dataKeepControl!=null)
                                        {
                                            dataKeepControl.Name = pic.Name;
                                            dataKeepControl.ShapeId = OpenXMLUtil.CvtToString(pic.SpContainer.Sp.SpId);
                                            pic.KeepActiveX = dataKeepControl;
                                        }
                                        //Offset to form the cell related record continuation data.
                                        int cbFContinued = BitConverter.ToInt32(data, tmpOffset);
                                        tmpOffset += 4 + cbFContinued;

                                        //Form the linked cell record (ftLinkedCell).
                                        int fNamePropFlag = BitConverter.ToInt16(data, tmpOffset);
                                        tmpOffset += 2;

                                        // A non-zero flag is both the presence test and the number
                                        // of bytes to skip; the reference bytes start 6 bytes
                                        // after its size field.
                                        if (fNamePropFlag != 0)
                                        {
                                            //Get the nCellLinkInfoSize;
                                            int num = BitConverter.ToInt16(data, tmpOffset);
                                            pic.m_linkedCell = new byte[num];

                                            Array.Copy(data, tmpOffset + 6, pic.m_linkedCell, 0, num);

                                            //Offset the tmpOffset
                                            tmpOffset += fNamePropFlag;
                                        }


                                        //Form the input range record.
                                        fNamePropFlag = BitConverter.ToInt16(data, tmpOffset);
                                        tmpOffset += 2;
                                        if (fNamePropFlag != 0)
                                        {
                                            //Get the nCellLinkInfoSize;
                                            int num = BitConverter.ToInt16(data, tmpOffset);
                                            pic.m_inputRange = new byte[num];
                                            Array.Copy(data, tmpOffset + 6, pic.m_inputRange, 0, num);

                                            //Offset the tmpOffset
                                            tmpOffset += fNamePropFlag;
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }

                        }
                        break;
                    default:
                        break;

                }
            }

        }
        /// <summary>
        /// Reads check state, shadow and linked cell from check box sub-records and keeps the other
        /// sub-records in DataList, or sets it to null when none remain. The list is walked from
        /// its end, so when both 0xA and 0x12 appear, the one earlier in the list is applied last
        /// and wins; the kept sub-records also end up in reverse order.
        /// </summary>
        internal void ReadCheckBoxData(CheckBox shape)
        {
            System.Collections.ArrayList dataList = shape.Obj.DataList;
            if (dataList == null || dataList.Count == 0)
                return;
            System.Collections.ArrayList checkBoxInfoList = new ArrayList();
            byte[] data = null;
            int offset = 0;

            for (int i = dataList.Count - 1; i >= 0; i--)
            {
                data = (byte[])dataList[i];
                switch (data[0])
                {
                    case 0:
                        break;
                    case 0xA:
                    case 0x12:
                        offset = 4;
                        switch (data[offset])
                        {
                            case 0:
                                shape.SetInternalCheckValue(CheckValueType.UnChecked);
                                break;
                            case 1:
                                shape.SetInternalCheckValue(CheckValueType.Checked);
                                break;
                            case 2:
                                shape.SetInternalCheckValue(CheckValueType.Mixed); break;
                        }
                        // In type 0x12, bit 0 of byte 10 clear turns the shadow on.
                        if (data[0] == 0x12)
                            shape.Shadow = ((data[10] & 0x1) == 0x0);
                        break;
                    case 0x14:
                        offset = 4;
                        // Linked cell: a one-byte length at 4, formula bytes from 10.
                        int length = data[offset];
                        offset += 6;
                        byte[] linkedCell = new byte[length];
                        Array.Copy(data, offset, linkedCell, 0, length);
                        shape.m_linkedCell = linkedCell;
                        break;
                    default:
                        checkBoxInfoList.Add(data);
                        break;
                }
            }
            if (checkBoxInfoList.Count > 0)
            {
                shape.Obj.DataList = checkBoxInfoList;
            }
            else
            {
                shape.Obj.DataList = null;
            }
        }

        /// <summary>
        /// Same scheme as ReadCheckBoxData, with the state reduced to checked or not; sub-records
        /// 0, 0xB and 0x11 are dropped.
        /// </summary>
        internal void ReadRadioButtonData(RadioButton shape)
        {
            System.Collections.ArrayList dataList = shape.Obj.DataList;
            if (dataList == null || dataList.Count == 0)
                return;
            System.Collections.ArrayList rbInfoList = new ArrayList();
            byte[] data = null;
            int offset = 0;

            for (int i = dataList.Count - 1; i >= 0; i--)
            {
                data = (byte[])dataList[i];
                switch (data[0])
                {
                    case 0x0:
                        break;
                    case 0xB:
                        break;
                    case 0x11:
                        break;
                    case 0xA:
                    case 0x12:
                        offset = 4;
                        shape.m_isChecked = ((int)data[offset]) == 1;
                        if (data[0] == 0x12)
                            shape.Shadow = ((data[10] & 0x1) == 0x0);
                        break;
                    case 0x14:
                        offset = 4;
                        int length = data[offset];
                        offset += 6;
                        byte[] linkedCell = new byte[length];
                        Array.Copy(data, offset, linkedCell, 0, length);
                        shape.m_linkedCell = linkedCell;
                        break;
                    default:
                        rbInfoList.Add(data);
                        break;
                }
            }
            if (rbInfoList.Count > 0)
            {
                shape.Obj.DataList = rbInfoList;
            }
            else
            {
                shape.Obj.DataList = null;
            }
        }

        /// <summary>
        /// Reads input range, selection, shadow, drop-down line count, linked cell and cached items
        /// from combo box sub-records. Nothing is read when the anchor's placement byte was 1
        /// (MovedWithOther). Other sub-records stay in DataList in reverse order, while types 0 and
        /// 0x0C are dropped.
        /// </summary>
        internal void ReadComboBoxData(ComboBox shape)
        {
            if (shape.SpContainer.ClientAnchor.MovedWithOther)
                return;
            System.Collections.ArrayList dataList = shape.Obj.DataList;
            if (dataList == null || dataList.Count == 0)
                return;
            System.Collections.ArrayList cbInfoList = new ArrayList();
            byte[] data = null;
            int offset = 0;
            int size = 0;
            for (int i = dataList.Count - 1; i >= 0; i--)
            {
                data = (byte[])dataList[i];
                switch (data[0])
                {
                    case 0x0:
                        break;
                    case 0x13:
                        offset = 4;
                        // Type 0x13: a 16-bit formula length at 4; the byte at 6 is both the
                        // formula byte count copied from 12 and the item count used for the inline
                        // list.
                        int length = BitConverter.ToUInt16(data, offset);
                        size = data[offset + 2];
                        offset += 2;
                        if (length != 0)
                        {
                            byte[] inputRange = new byte[size];
                            Array.Copy(data, offset + 6, inputRange, 0, size);
                            // When a name reference carries a 1-based index past the workbook's
                            // defined names, the input range is dropped.
                            if (inputRange[0] == 0x23) //name tag ,the length is 3.
                            {
                                int index = BitConverter.ToInt16(inputRange, 1) - 1;
                                if (index >= sheets.m_Names.Count)
                                    inputRange = null; // This happens in 1920.xls.
                            }
                            shape.m_inputRange = inputRange;
                            offset += length;
                        }

                        offset += 2;
                        // The selected index is stored 1-based; 0 means no selection and leaves
                        // the current index unchanged.
                        int index2 = BitConverter.ToUInt16(data, offset) - 1;

                        if (index2 >= 0)
                        {
                            shape.SetInternalSelectedIndex(index2);
                        }
                        shape.Shadow = (data[offset + 2] & 0x8) == 0; //8 and 0x20 for checkbox does not work.

                        // Flag bit 1 tells that the item list is stored inline; it is used below
                        // only when there is no input range formula.
                        bool trackBasedOnItemList = (data[offset + 2] & 0x2) != 0x0;
                        offset += 6;



                        if (shape.MsoDrawingType == MsoDrawingType.ComboBox)
                        {
                            // The drop-down line count and a BIFF string, which is read and
                            // discarded, come only for real combo boxes; an odd string byte count
                            // is padded to an even offset.
                            shape.DropDownLines = BitConverter.ToUInt16(data, offset + 2);
                            offset += 6;
                            int strLocW = offset;
                            string str = BiffStringHelper.GetBiffString(data, ref offset);
                            if ((offset - strLocW) % 2 == 1)
                                offset++;
                        }


                        // Inline items: each is a 16-bit character count, an encoding flag byte
                        // and the characters, and reading stops early at the buffer end. Example:
                        // count 3 with flag 0 takes 3 + 3 bytes and yields one 3-character string.
                        if (trackBasedOnItemList && length == 0 && size != 0 && offset < data.Length)
                        {
                            //sometimes the data that saved for combo boxs do not contain the input range with this flag not present in excel 2003.
                            //Sometime the data that saved for cb are not indicate what input range are used.
                            //the item list : fxs_srt { [2bytes size] [byte type] [Content...] }.
                            System.Collections.ArrayList tmpList = new ArrayList();
                            for (int j = 0; j < size && offset < data.Length; j++)
                            {
                                length = BitConverter.ToUInt16(data, offset);
                                if (data[offset + 2] == 0)
                                {
                                    tmpList.Add(Encoding.ASCII.GetString(data, offset + 3, length));
                                    offset += 3 + length;
                                }
                                else
                                {
                                    tmpList.Add(Encoding.Unicode.GetString(data, offset + 3, length * 2));
                                    offset += 3 + length * 2;
                                }
                            }
                            shape.CacheArray = new string[tmpList.Count];
                            for (int j = 0; j < tmpList.Count; j++)
                            {
                                shape.CacheArray[j] = (string)tmpList[j];
                            }
                        }
                        break;
                    case 0xE:
                        offset = 4;
                        // Linked cell with a 16-bit length at 4 and formula bytes from 10.
                        size = BitConverter.ToUInt16(data, offset);
                        offset += 6;
                        byte[] linkedCell = new byte[size];
                        Array.Copy(data, offset, linkedCell, 0, size);
                        shape.m_linkedCell = linkedCell;
                        break;
                    case 0x0c://Listfill range.
                        break;
                    default:
                        cbInfoList.Add(data);
                        break;
                }
            }
            if (cbInfoList.Count > 0)
            {
                shape.Obj.DataList = cbInfoList;
            }
            else
            {
                shape.Obj.DataList = null;

            }
        }

        /// <summary>
        /// Copies a linked-cell formula from a sub-record laid out as a 4-byte header, a 16-bit
        /// length, 4 bytes not read here, and then the formula bytes.
        /// </summary>
        private void ReadLinkedCell(Shape shape, byte[] binary)
        {
            int offset = 4;
            int length = BitConverter.ToUInt16(binary, offset);
            offset += 6;
            byte[] linkedCell = new byte[length];
            Array.Copy(binary, offset, linkedCell, 0, length);
            shape.m_linkedCell = linkedCell;
        }

        /// <summary>
        /// Reads spinner value, range, steps, direction and shadow from sub-record 0xC, the linked
        /// cell from 0xE and the macro from 0x4.
        /// </summary>
        internal void ReadSpinner(Spinner shape)
        {
            System.Collections.ArrayList dataList = shape.Obj.DataList;
            if (dataList == null || dataList.Count == 0)
                return;
            System.Collections.ArrayList spinnerInfoList = new ArrayList();
            byte[] data = null;
            int offset = 0;
            for (int i = dataList.Count - 1; i >= 0; i--)
            {
                data = (byte[])dataList[i];
                switch (data[0])
                {
                    case 0x0:
                        break;
                    case 0x4:
                        shape.Obj.FtMacro = data;
                        break;
                    case 0xE:
                        this.ReadLinkedCell(shape, data);
                        break;
                    case 0xC:
                        offset = 8;
                        // Five 16-bit values from offset 8: current, minimum, maximum, small step
                        // and page step; byte 18 equal to 1 means horizontal and bit 7 of byte 22
                        // clear means shadowed.
                        shape.m_currentValue = BitConverter.ToUInt16(data, offset);
                        shape.m_min = BitConverter.ToUInt16(data, offset + 2);
                        shape.m_max = BitConverter.ToUInt16(data, offset + 4);
                        shape.m_incrementalChange = BitConverter.ToUInt16(data, offset + 6);
                        shape.m_pageChange = BitConverter.ToUInt16(data, offset + 8);
                        shape.IsHorizontal = data[offset + 10] == 0x1;
                        shape.Shadow = (data[offset + 14] & 0x80) == 0x00;
                        break;
                    default:
                        spinnerInfoList.Add(data);
                        break;
                }
            }
            // Unlike the combo and list box readers, nothing is kept: DataList is cleared whatever
            // it held.
            shape.Obj.DataList = null;
        }

        /// <summary>
        /// Same layout and handling as ReadSpinner, ending with DataList cleared.
        /// </summary>
        internal void ReadScrollBar(ScrollBar shape)
        {
            System.Collections.ArrayList dataList = shape.Obj.DataList;
            if (dataList == null || dataList.Count == 0)
                return;

            System.Collections.ArrayList sbInfoList = new ArrayList();

            byte[] data = null;
            int offset = 0;

            for (int i = dataList.Count - 1; i >= 0; i--)
            {
                data = (byte[])dataList[i];
                switch (data[0])
                {
                    case 0x0:
                        break;
                    case 0x4:
                        shape.Obj.FtMacro = data;
                        break;
                    case 0xE:
                        this.ReadLinkedCell(shape, data);
                        break;
                    case 0xC:
                        offset = 8;
                        shape.m_currentValue = BitConverter.ToUInt16(data, offset);
                        shape.m_min = BitConverter.ToUInt16(data, offset + 2);
                        shape.m_max = BitConverter.ToUInt16(data, offset + 4);
                        shape.m_incrementalChange = BitConverter.ToUInt16(data, offset + 6);
                        shape.m_pageChange = BitConverter.ToUInt16(data, offset + 8);
                        shape.IsHorizontal = data[offset + 10] == 0x1;
                        shape.Shadow = (data[offset + 14] & 0x80) == 0x00;
                        break;
                    default:
                        sbInfoList.Add(data);
                        break;
                }
            }

            shape.Obj.DataList = null;
        }
        /// <summary>
        /// Reads list box sub-records like ReadComboBoxData, adding the selection type and, for
        /// multi or extend selection, the selected item indexes taken from one byte per item; the
        /// same MovedWithOther early exit applies.
        /// </summary>
        internal void ReadListBoxData(ListBox shape)
        {
            if (shape.SpContainer.ClientAnchor.MovedWithOther)
                return;
            System.Collections.ArrayList dataList = shape.Obj.DataList;
            if (dataList == null || dataList.Count == 0)
                return;
            System.Collections.ArrayList lbInfoList = new ArrayList();

            byte[] data = null;
            int offset = 0;
            int size = 0;
            for (int i = dataList.Count - 1; i >= 0; i--)
            {
                data = (byte[])dataList[i];
                switch (data[0])
                {
                    case 0x0:
                        break;
                    case 0x13:
                        offset = 4;
                        int length = BitConverter.ToUInt16(data, offset);
                        size = data[offset + 2];
                        offset += 2;
                        if (length != 0)
                        {
                            byte[] inputRange = new byte[size];
                            Array.Copy(data, offset + 6, inputRange, 0, size);
                            shape.m_inputRange = inputRange;
                            offset += length;
                        }
                        offset += 2;
                        shape.Shadow = (data[offset + 2] & 0x8) == 0x00;
                        // Bits 4-5 of the flags byte give the selection type; the value 0x30
                        // leaves it unchanged.
                        switch (data[offset + 2] & 0x30)
                        {
                            case 0x0: shape.SelectionType = SelectionType.Single; break;
                            case 0x10: shape.SelectionType = SelectionType.Multi; break;
                            case 0x20: shape.SelectionType = SelectionType.Extend; break;

                        }
                        int index;
                        index = BitConverter.ToUInt16(data, offset);
                        // A single-selection index is stored 1-based; 0 means none.
                        if (index - 1 >= 0 && shape.SelectionType == SelectionType.Single)
                            shape.SelectedIndex = index - 1;
                        offset += 6;
                        int count = shape.ItemCount;
                        if (shape.SelectionType != SelectionType.Single)
                        {
                            shape.Selectlist = new System.Collections.ArrayList();
                            // Each non-zero byte marks item j as selected; the count comes from
                            // ItemCount and stops at the buffer end. Example: bytes 0,1,0,1 select
                            // items 1 and 3.
                            for (int j = 0; j < count && offset + j < data.Length; j++)
                            {
                                if (data[offset + j] != 0x0)
                                    shape.Selectlist.Add((ushort)j);
                            }
                        }
                        break;
                    case 0xE:
                        offset = 4;
                        size = BitConverter.ToUInt16(data, offset);
                        offset += 6;
                        byte[] linkedCell = new byte[size];
                        Array.Copy(data, offset, linkedCell, 0, size);
                        shape.m_linkedCell = linkedCell;
                        break;
                    case 0xC:
                        offset = 8;
                        // Scroll state: five 16-bit values from offset 8 and the shadow flag in
                        // bit 7 of byte 22.
                        shape.FirstItemIndex = BitConverter.ToUInt16(data, offset);
                        shape.MinIndex = BitConverter.ToUInt16(data, offset + 2);
                        shape.MaxIndex = BitConverter.ToUInt16(data, offset + 4);
                        shape.IncrementalChange = BitConverter.ToUInt16(data, offset + 6);
                        shape.PageChange = BitConverter.ToUInt16(data, offset + 8);

                        shape.Shadow = (data[offset + 14] & 0x80) == 0x00;
                        break;
                    default:
                        lbInfoList.Add(data);
                        break;
                }
            }
            if (lbInfoList.Count > 0)
            {
                shape.Obj.DataList = lbInfoList;
            }
            else
            {
                shape.Obj.DataList = null;
            }
        }



        /// <summary>
        /// Copies drawing id and flag bits from an object record into the shape and splits its
        /// sub-records. With skip set, the sub-records are still walked without storing, because
        /// ReadObjDataList may consume continuation records from the stream. Only records longer
        /// than 26 bytes are split.
        /// </summary>
        private void ReadObjRecord(Shape shape, byte[] objRecord, bool skip)
        {
            if (skip)
            {
                if (objRecord.Length > 26)
                {
                    this.ReadObjDataList(null, objRecord);
                }
                return;
            }

            shape.DrawingId = BitConverter.ToUInt16(objRecord, 6);
            // The collection's MaxDrawingId is raised to the largest drawing id read.
            if(shape.DrawingId>shape.Shapes.MaxDrawingId)
            {
                shape.Shapes.MaxDrawingId = shape.DrawingId;
            }
            shape.m_obj.IsLocked = (objRecord[8] & 0x1) != 0x0;
            shape.m_obj.IsPrinted = (objRecord[8] & 0x10) != 0x0;
            shape.m_obj.IsAdditional = (objRecord[9] & 0x1) != 0x0;
            shape.m_obj.IsAutoFill = (objRecord[9] & 0x20) != 0x0;
            shape.m_obj.IsAutoLine = (objRecord[9] & 0x40) != 0x0;
            if (objRecord.Length > 26)
            {
                this.ReadObjDataList(shape.m_obj, objRecord);
            }
        }
        /// <summary>
        /// Read the shape detail data.
        /// </summary>
        /// <param name="remain">returned remaining data length</param>
        /// <param name="shape">leaf or group shape to be read</param>
        /// <param name="msoDrawing">the mso data</param>
        /// <param name="offset0">a constant value </param>
        /// <param name="objRecord">the record 0x5e04 that holds some data on the shape</param>
        /// <returns>returned read shape</returns>
        private Shape ReadShapeDetail(out int remain, Shape shape, byte[] msoDrawing, int offset0, byte[] objRecord)
        {

            // Reset for every shape so a value from the previous shape cannot affect this one's
            // text.
            Is07Shape = false;
            int offset = offset0;
            int off0 = offset;
            // A null shape means advance only: every step that would store data is skipped, while
            // offsets move the same way so the stream and buffer stay in step.
            bool skipCodes = shape == null;
            bool addShapeToShapes = true;//for mso drawing with 'Sp' and 'AnchorClient'
            // The object record is read before the drawing bytes, since ReadObjDataList may pull
            // continuation records that come before the text records.
            this.ReadObjRecord(shape, objRecord, skipCodes);

            if (!skipCodes)
            {
                // Property tables are cleared so only properties from these bytes remain.
                shape.SpContainer.Opt.Clear();
                shape.SpContainer.ClearTertiaryOPT();
            }

            ushort headerType = 0;
            GroupShape gs = null;
            int headerSize = 0;
            int length = 0;

            bool isGroup = false;
            bool needProcessGroup = false;
            // Walks records from offset; each header is 8 bytes (version/instance word, type word,
            // 32-bit length). length holds the bytes left in the current shape container, and the
            // walk ends when it reaches 0 or the buffer ends.
            while (true)
            {
                headerType = BitConverter.ToUInt16(msoDrawing, offset + 2);

                switch (headerType)
                {
                    // Group container: the enclosing open group, if any, is charged with this
                    // container's header and body; this group is then opened with its own length,
                    // pushed, and reading steps into its first child.
                    case 0xF003:
                        isGroup = true;
                        headerSize = BitConverter.ToInt32(msoDrawing, offset + 4);
                        if (groupList.Count > 0)
                        {
                            gs = (GroupShape)groupList[groupList.Count - 1];
                            gs.ReadingGroupLength -= 8 + headerSize; //the primary opt headersize;
                            needProcessGroup = true;
                        }
                        if (!(shape is GroupShape))
                        {
                            // A non-group object is replaced by a new group, or by null when
                            // skipping, and the object record is read again into it.
                            shape = readOtherDrawings ? new GroupShape(shapes) : null;
                            ReadObjRecord(shape, objRecord, skipCodes);
                        }
                        if (readOtherDrawings)
                        {
                            gs = (GroupShape)shape;
                            gs.ReadingGroupLength = headerSize;
                            groupList.Add(gs);
                        }
                        offset += 8; //go to ChildAnchor..
                        break;
                    case 0xF004:
                        // Shape container: its full size becomes length and is charged to the
                        // innermost open group. Example: a container with length 120 sets length
                        // to 128 and charges 128 bytes.
                        length = BitConverter.ToInt32(msoDrawing, offset + 4) + 8;
                        headerSize = 0;
                        if (groupList.Count > 0)
                        {
                            gs = (GroupShape)groupList[groupList.Count - 1];
                            gs.ReadingGroupLength -= length;//the primary opt headersize;
                            needProcessGroup = true;
                        }
                        offset += 8;
                        break;
                    case 0xF009:
                        // Group bounds in child coordinates: left, top, and width and height taken
                        // from right and bottom. Example: 0, 0, 1000, 500 gives width 1000 and
                        // height 500.
                        isGroup = true;
                        offset += 8;
                        headerSize = 16;
                        if (groupList.Count > 0)
                        {
                            gs = (GroupShape)groupList[groupList.Count - 1];
                            gs.Spgr.Left = BitConverter.ToInt32(msoDrawing, offset);
                            gs.Spgr.Top = BitConverter.ToInt32(msoDrawing, offset + 4);
                            gs.Spgr.Width = BitConverter.ToInt32(msoDrawing, offset + 8) - gs.Spgr.Left;
                            gs.Spgr.Height = BitConverter.ToInt32(msoDrawing, offset + 12) - gs.Spgr.Top;
                        }

                        offset += 16;

                        break;
                    case 0xF00A:
                        // The shape type is the instance field of the header, the shape id is at 8
                        // and the persistent flags at 12; when skipping, header and body are
                        // passed over as 16 bytes.
                        if (skipCodes)
                        {
                            offset += 16;
                        }
                        else
                        {
                            headerSize = 8;
                            shape.SpContainer.Sp.ShapeType = (short)(BitConverter.ToUInt16(msoDrawing, offset) >> 4);
                            offset += 8;
                            shape.SpContainer.Sp.SpId = BitConverter.ToInt32(msoDrawing, offset);
                            shape.SpContainer.Sp.GrfPersistent = BitConverter.ToInt32(msoDrawing, offset + 4);
                            offset += 8;
                        }
                        break;
                    case 0xF00B:
                        // Property table: the instance is the entry count. Fixed 6-byte entries
                        // come first, followed by the data of complex properties in the same
                        // order, tracked by offsetOfValue. Example: 3 entries starting at 100 put
                        // the first complex data at 118.
                        int count = BitConverter.ToInt16(msoDrawing, offset) >> 4;
                        offset += 8;

                        int offsetOfValue = offset + count * 6;
                        int off = offset;
                        //Exception audit.
                        for (int i = 0; i < count; i++)
                        {
                            ushort opid = BitConverter.ToUInt16(msoDrawing, offset);
                            int data = BitConverter.ToInt32(msoDrawing, offset+2);
                            if (opid == 0x388) // Never implement
                            {
                                offset += 6;
                                continue;
                            }
                            // Bit 15 marks a complex property whose 32-bit value is the byte count
                            // of its data; a count of 0 has no data.
                            if ((opid & 0x8000) != 0)
                            {
                                if (data == 0)
                                {
                                    offset += 6;
                                    continue;
                                }
                                else
                                {
                                    if (Opt.IsImageArray(opid, data))
                                    {
                                        // Array data starts with a 2-byte element count at 0 and a
                                        // 2-byte element size at 4, and a size of 0xFFF0 is taken
                                        // as 4. The length is extended by the 6-byte array header
                                        // unless count × size + 6 already equals it. Example: 10
                                        // elements of size 4 with stated length 46 stay 46, stated
                                        // 40 becomes 46.
                                        var offsetB = offsetOfValue;

                                        ushort v1 = BitConverter.ToUInt16(msoDrawing, offsetB);
                                        ushort v2 = BitConverter.ToUInt16(msoDrawing, offsetB + 4);
                                        if (v2 == 0xFFF0)
                                        {
                                            v2 = 4;
                                        }

                                        int recordSize = v1 * v2;
                                        if (recordSize == data)
                                        {
                                            data += 6;
                                        }
                                        else if (recordSize + 6 != data)
                                        {
                                            data += 6;
                                        }

                                        if (!skipCodes)
                                        {
                                            CheckMsoLength(msoDrawing, offsetOfValue, data);
                                            byte[] array = new byte[data];
                                            Array.Copy(msoDrawing, offsetOfValue, array, 0, data);
                                            shape.SpContainer.Opt.AddShapeProperty(opid, ShapePropertyValueType.IMsoArray, array);
                                        }
                                    }
                                    else
                                    {
                                        if (!skipCodes)
                                        {
                                            CheckMsoLength(msoDrawing, offsetOfValue, data);
                                            byte[] array = new byte[data];
                                            Array.Copy(msoDrawing, offsetOfValue, array, 0, data);
                                            shape.SpContainer.Opt.AddShapeProperty(opid, ShapePropertyValueType.ByteArray, array);
                                        }
                                    }
                                    // The data cursor moves even when skipping so later entries
                                    // line up.
                                    offsetOfValue += data;
                                }
                            }
                            else if (!skipCodes)
                            {
                                if (opid == 0x4) // rotation
                                {
                                    // Rotation is mirrored for shapes flipped on exactly one axis
                                    // and then wrapped into 0-360. Example: 30 degrees on a
                                    // horizontally flipped shape becomes -30 and is stored as 330.
                                    double ang = Opt.ToFixed1616Value(data);
                                    if (shape.IsFlippedHorizontally ^ shape.IsFlippedVertically)
                                    {
                                        ang = -ang;
                                        if (ang < 0) ang += 360.0;
                                    }
                                    shape.SpContainer.Opt.SetFixed1616Value(opid, (float)ang);
                                }
                                else
                                {
                                    shape.SpContainer.Opt.AddShapeProperty(opid, ShapePropertyValueType.Number, data);
                                }
                            }
                            offset += 6;
                        }
                        // headerSize is the body length read here, so the bookkeeping below
                        // subtracts the right amount from length.
                        headerSize = offsetOfValue - off;
                        offset = offsetOfValue;
                        break;
                    // Tertiary properties use the property table layout but go to TertiaryOPT.
                    // When no shape container was seen in this buffer (length still 0), they are
                    // given to the last shape already in the collection, and the length
                    // bookkeeping is suspended for this record.
                    case 0xF122:
                        count = BitConverter.ToInt16(msoDrawing, offset) >> 4;
                        Shape tmpShape = shape;
                        if (length == 0) //If the shape has not 0xF004 record, it's wrongly put in a shape, 
                        //we have to find a proper one to write this.
                        {
                            if (shapes.Count != 0)
                            {
                                tmpShape = shapes[shapes.Count - 1];
                                addShapeToShapes = false;
                                skipCodes = (tmpShape == null);
                            }
                        }

                        headerSize = BitConverter.ToInt32(msoDrawing, offset + 4);
                        offset += 8;

                        offsetOfValue = offset + count * 6;
                        //Exception audit.
                        //Excel2007 based
                        for (int i = 0; i < count; i++)
                        {
                            ushort opid = BitConverter.ToUInt16(msoDrawing, offset);
                            int data = BitConverter.ToInt32(msoDrawing, offset + 2);
                            if (opid == 0x388) // Never implement
                            {
                                offset += 6;
                                continue;
                            }
                            if ((opid & 0x8000) != 0)
                            {
                                if (data == 0)
                                {
                                    offset += 6;
                                    continue;
                                }
                                else
                                {
                                    if (Opt.IsImageArray(opid, data))
                                    {
                                        // Array length is adjusted as in the property table: 6 is
                                        // added unless count × size + 6 equals the stated length.
                                        int v = BitConverter.ToUInt16(msoDrawing, offsetOfValue) *
                                            BitConverter.ToUInt16(msoDrawing, offsetOfValue + 4);
                                        if (v + 6 != data)
                                        {
                                            data += 6;
                                        }

                                        if (!skipCodes)
                                        {
                                            CheckMsoLength(msoDrawing, offsetOfValue, data);
                                            byte[] array = new byte[data];
                                            Array.Copy(msoDrawing, offsetOfValue, array, 0, data);
                                            tmpShape.SpContainer.TertiaryOPT.AddShapeProperty(opid, ShapePropertyValueType.IMsoArray, array);
                                        }
                                    }
                                    else
                                    {
                                        if (!skipCodes)
                                        {
                                            CheckMsoLength(msoDrawing, offsetOfValue, data);
                                            byte[] array = new byte[data];
                                            Array.Copy(msoDrawing, offsetOfValue, array, 0, data);
                                            tmpShape.SpContainer.TertiaryOPT.AddShapeProperty(opid, ShapePropertyValueType.ByteArray, array);
                                        }
                                    }
                                    offsetOfValue += data;
                                }
                            }
                            else if (!skipCodes)
                            {
                                tmpShape.SpContainer.TertiaryOPT.AddShapeProperty(opid, ShapePropertyValueType.Number, data);
                            }
                            offset += 6;
                        }
                        offset = offsetOfValue;
                        // Restores the skip flag, which the misplaced-record branch may have
                        // changed.
                        skipCodes = (shape == null);
                        break;
                    // Client anchor: the first body byte gives the placement (3 free floating, 2
                    // move, 1 move and size with MovedWithOther set, others move and size), then
                    // 16 bytes of position. In a chart they are four 32-bit chart coordinates; on
                    // a sheet they are eight 16-bit values: left and top offsets, start column and
                    // row, right and bottom offsets, end column and row.
                    case 0xF010:
                        headerSize = 18;
                        if (skipCodes)
                        {
                            offset += 26;
                        }
                        else
                        {
                            offset += 8;
                            var placementType = PlacementType.MoveAndSize;
                            switch (msoDrawing[offset])
                            {
                                case 0x3:
                                    placementType = PlacementType.FreeFloating;
                                    break;
                                case 0x2:
                                    placementType = PlacementType.Move;
                                    break;
                                case 0x1:
                                    placementType = PlacementType.MoveAndSize;
                                    shape.SpContainer.ClientAnchor.MovedWithOther = true;
                                    break;
                                default:
                                    placementType = PlacementType.MoveAndSize;
                                    break;
                            }
                            offset += 2;
                            if (IsInChart)
                            {
                                int xOff = BitConverter.ToInt32(msoDrawing, offset);
                                int yOff = BitConverter.ToInt32(msoDrawing, offset + 4);
                                int secondX = BitConverter.ToInt32(msoDrawing, offset + 8);
                                int secondY = BitConverter.ToInt32(msoDrawing, offset + 12);
                                // The chart anchor is kept as position and size: the second corner
                                // minus the first.
                                shape.SetLocationInChart(PlacementType.MoveAndSize, xOff, yOff, secondX - xOff, secondY - yOff);
                                shape.SpContainer.ClientAnchor.PlacementType = PlacementType.MoveAndSize;

                            }
                            else
                            {
                                int left = BitConverter.ToUInt16(msoDrawing, offset);
                                int top = BitConverter.ToUInt16(msoDrawing, offset + 2);
                                int startCol = BitConverter.ToUInt16(msoDrawing, offset + 4);
                                int startRow = BitConverter.ToUInt16(msoDrawing, offset + 6);
                                int right = BitConverter.ToUInt16(msoDrawing, offset + 8);
                                int bottom = BitConverter.ToUInt16(msoDrawing, offset + 10);
                                int endCol = BitConverter.ToUInt16(msoDrawing, offset + 12);
                                int endRow = BitConverter.ToUInt16(msoDrawing, offset + 14);
                                shape.SetLocation2003(placementType, startCol, startRow, left, top, endCol, endRow, right, bottom);
                            }
                            offset += 16;
                        }
                        break;
                    // Child anchor inside a group: the reference group is the innermost open
                    // group, or the one before it when the shape is itself a group, since its own
                    // entry is already last. An anchor with zero width and height is placed at the
                    // group's left and top.
                    case 0xF00F:
                        headerSize = 16;
                        if (skipCodes)
                        {
                            offset += 24;
                        }
                        else
                        {
                            offset += 8;
                            if (groupList.Count > 0)
                            {
                                if (shape is GroupShape)
                                {
                                    gs = (GroupShape)groupList[groupList.Count - 2];
                                }
                                else
                                {
                                    gs = (GroupShape)groupList[groupList.Count - 1];
                                }
                            }

                            double left = BitConverter.ToInt32(msoDrawing, offset);
                            double top = BitConverter.ToInt32(msoDrawing, offset + 4);
                            double width = BitConverter.ToInt32(msoDrawing, offset + 8) - left;
                            double height = BitConverter.ToInt32(msoDrawing, offset + 12) - top;
                            if (width == 0 && height == 0)
                            {
                                left = gs.Spgr.Left;
                                top = gs.Spgr.Top;
                            }
                            shape.SetLocation(shape.Placement0, false, left, top, width, height);
                            offset += 16;
                        }
                        break;
                    // Client data is treated as a bare header; the object record read earlier
                    // carries its content.
                    case 0xF011:
                        headerSize = 0;
                        offset += 8;
                        break;
                    default:
                        // Unknown records are kept whole in SpContainer.Unknown when they fit
                        // inside the buffer, and are always skipped by their stated length.
                        headerSize = BitConverter.ToInt32(msoDrawing, offset + 4);
                        if (!skipCodes)
                        {
                            if (offset + headerSize + 8 <= msoDrawing.Length)
                            {
                                byte[] data = new byte[headerSize + 8];
                                Array.Copy(msoDrawing, offset, data, 0, data.Length);
                                shape.SpContainer.Unknown.Add(data);

                            }

                        }

                        offset += 8 + headerSize;
                        break;
                }
                // Normal bookkeeping subtracts this record's header and body from the container
                // length; exactly 0 ends the shape.
                if (addShapeToShapes)
                {
                    length -= headerSize + 8;
                    if (length == 0) break;
                    if (!(offset < msoDrawing.Length))
                        break;
                }
                else
                {
                    // After a misplaced tertiary record the shape ends only when the buffer is
                    // used up exactly, and remain 0 tells the caller that nothing is left over.
                    if (offset == msoDrawing.Length)
                    {
                        remain = 0;
                        return shape;
                    }
                }
                addShapeToShapes = true;
            }



            // Bytes of the shape container not found in this buffer; ReadShape uses a non-zero
            // value to read text or ProcessRemain.
            remain = length; //especially for chart.
            if (shape == null) return null;

            if (!shape.IsInChart)
            {
                // Shapes outside charts may carry an embedded Open XML version that replaces or
                // supplements the binary one.
                shape = Read07Shape(shapes, shape, needProcessGroup, out Is07Shape);
            }

            // A shape read as a group without a group container that holds property 16644 is read
            // again from the start as a Picture.
            if (!isGroup && shape.MsoDrawingType == MsoDrawingType.Group)
            {
                if (shape.SpContainer.Opt.Contains(16644))
                {
                    Picture pic = new Picture(this.shapes);
                    shape = pic;
                    int tmpRemain;
                    shape = ReadShapeDetail(out tmpRemain, shape, msoDrawing, 0, recordData);
                    remain = tmpRemain;
                    return shape;
                }
            }


            return shape;

        }

        /// <summary>
        /// Trying to read Mso595 data.
        /// </summary>
        /// <param name="shapes">shape collection</param>
        /// <param name="shape">shape to be read</param>
        /// <param name="isInGroup">Whether it is a shape in a group</param>
        /// <param name="Is07Shape"></param>
        /// <returns>shape to be read</returns>
        internal static Shape Read07Shape(ShapeCollection shapes, Shape shape, bool isInGroup, out bool Is07Shape)
        {
            // Parses the package bytes in AlternativeXML, if any. ReadDrawings appends the
            // package's shape to the collection; inside a group it only lends text, alignment and
            // outline to the binary shape, outside a group it becomes the result. Either way it is
            // then removed from the collection and from the matching sheet list.
            Is07Shape = false;
            // The collection size before parsing tells whether the package added a shape.
            int initCount = shapes.Count;
            byte[] alternativeStream = shape.SpContainer.AlternativeXML;
            if (alternativeStream == null)
            {
                return shape;
            }

            ZipFile zipFile = ZipFile.Read(new MemoryStream(alternativeStream));
            LoadOptions loadOptions = new LoadOptions();
            XlsxReader xlsxReader = new XlsxReader(shapes.Sheets.Workbook, loadOptions);
            DataImpWorksheet tmpSheet = new DataImpWorksheet(xlsxReader._impData, shapes.Sheet);
            // ReadContentTypes yields the part name of the first drawing part; without one the
            // binary shape is kept unchanged.
            string fileName = ReadContentTypes(zipFile);
            if (fileName == null)
            {
                return shape;
            }
            xlsxReader._zFile = zipFile;

            xlsxReader.ReadDrawings(tmpSheet, fileName, isInGroup);
            if (initCount < shapes.Count)
            {
                Shape outerShape = shape;
                Shape shape07 = null;
                // Inside a group the binary shape stays; it takes the package text (setting
                // Is07Shape), or when there is no text only the set overflow options, plus a solid
                // outline.
                if (isInGroup)
                {
                    shape07 = shapes[shapes.Count - 1];
                    if (!string.IsNullOrEmpty(shape07.Text))
                    {
                        CopyOptions co = new CopyOptions( CopyType.Workbook);
                        outerShape.TextBody.Copy(shape07.TextBody, co);
                        Is07Shape = true;
                    }
                    else
                    {
                        //if there is no text body,read text alignment.
                        ShapeTextAlignment ta = shape07.TextAlignment;
                        if (ta.IsSet(0x40))
                            outerShape.TextAlignment.TextVerticalOverflow = ta.TextVerticalOverflow;
                        if (ta.IsSet(0x20))
                            outerShape.TextHorizontalOverflow = ta.TextHorizontalOverflow;
                    }


                    if (shape07._Format != null && shape07._Format.m_OutlineStyle != null)
                    {
                        //get line style from 07 format
                        if (shape07._Format.m_OutlineStyle.FillType == FillType.Solid)
                        {
                            Drawing.MsoLineFormatHelper line = new Drawing.MsoLineFormatHelper(outerShape);
                            line.IsVisible = true;
                            line.ForeColor = shape07.Line.SolidFill.Color;
                            line.Weight = shape07.Line.Weight;
                        }
                    }

                }
                else
                {
                    //Do replace work
                    shape = shapes[shapes.Count - 1];
                    shape07 = shape;
                    CopyOptions co = new CopyOptions( CopyType.Workbook);
                    co.CopyAutoShapeType = false;
                    co.CopySpId = true;
                    co.CopyClientAnchor = false; //Don't copy as some textboxes are hidden behind.
                    shape.SpContainer.Sp.ReadShapeType03 = outerShape.SpContainer.Sp.ShapeType;
                    shape.SpContainer.Copy(outerShape.SpContainer, co);

                    //setting that if not copying client anchor,this textbox should reset some flag.
                    if (!co.CopyClientAnchor)
                        shape.SpContainer.ClientAnchor.ReadAnchor = null;
                    if (outerShape.Obj != null)
                    {
                        Aspose.Cells.MsoDrawing.MsoDrawingObj obj = new Aspose.Cells.MsoDrawing.MsoDrawingObj(shape.MsoDrawingType);
                        obj.Copy(outerShape.Obj, co);
                        shape.Obj = obj;
                    }

                    shape.m_drawingId = outerShape.m_drawingId;
                    Is07Shape = true;
                }

                //with the 07 shape, place it and copy control(ComboBoxes/Pictures) and form object informations
                //we have to remove the shape from WorksheetCollection.Shapes.
                shapes.RemoveShapeSelfAt(shapes.Count - 1);
                // The package shape was also appended to the sheet's typed list for its kind; that
                // last entry is removed for text boxes, check boxes and pictures.
                if (!shapes.IsInChart)
                {
                    switch (shape07.MsoDrawingType)
                    {
                        case MsoDrawingType.TextBox: shapes.Sheet.m_TextBoxes.RemoveSelfAt(shapes.Sheet.m_TextBoxes.Count - 1); break;
                        case MsoDrawingType.CheckBox: shapes.Sheet.m_CheckBoxes.RemoveSelfAt(shapes.Sheet.m_CheckBoxes.Count - 1); break;
                        case MsoDrawingType.Picture: shapes.Sheet.m_Pictures.RemoveSelfAt(shapes.Sheet.m_Pictures.Count - 1); break;
                    }
                }
            }
            return shape;
        }

        /// <summary>
        /// Scans the package's content types part for Override entries and returns the PartName of
        /// the first one whose content type is one of four drawing types, or null; the reader is
        /// closed on every path.
        /// </summary>
        private static String ReadContentTypes(ZipFile zipFile)
        {
            const string ContentTypes = "[Content_Types].xml";
            XmlTextReader r = PalXmlStreamUtil.CreateXmlReader(zipFile, ContentTypes, true);
            try
            {
            r.MoveToContent();
            if (r.IsEmptyElement)
            {
                return null;
            }
            r.Read();
            while (PalXmlUtil.MoveToNextElement(r))
            {
                if (r.LocalName == "Override")
                {
                    string name = r.GetAttribute("PartName", null);
                    string mime = r.GetAttribute("ContentType", null);
                    switch (mime)
                    {
                        case "application/vnd.ms-office.DrsConnector+xml":
                        case "application/vnd.ms-office.DrsShape+xml":
                        case "application/vnd.ms-office.DrsPicture+xml":
                        case "application/vnd.ms-office.DrsE2oDoc+xml":
                            return name;
                        default:
                            break;
                    }
                }
                r.Skip();
            }
            return null;
            }
            finally
            {
                r.Close();
            }
        }


        /// <summary>
        /// Reads the drawing record that continues a shape whose container was not complete in the
        /// merged buffer. A client text box header leads to reading the shape's text; a group or
        /// shape container means the next shape has begun, so the current one is added and grouped
        /// and the new one read through ReadShape; tertiary properties go to the current shape and
        /// a solver container is parsed.
        /// </summary>
        private Shape ProcessRemain(Shape shape)
        {
            id = stream.ReadUShort(tempData);

            // Anything other than a drawing record is pushed back and the shape returned as it is.
            if (id != 0x3C && id != 0xEC)
            {
                stream.SeekFromCurrent(-2);
                return shape;
            }

            int length = ReadRecordData();
            byte[] data = recordData;
            int offset = 0;
            int shapeId = 0;
            ushort headerType = 0;
            int rSize = 0;
            bool skipCodes = (shape == null);
            while (true)
            {

                // Stops when no full type field is left in the record.
                if (offset + 2 >= data.Length)
                    return shape;
                headerType = BitConverter.ToUInt16(data, offset + 2);
                switch (headerType)
                {
                    case 0xF00D:
                        // The text record follows this drawing record directly, so ReadTxo is told
                        // not to expect another drawing record first.
                        ReadTxo(shape, skipCodes ? null : shape.TextBody, false);
                        return shape;
                    case 0xF003:
                    case 0xF004:
                        if (!skipCodes)
                        {
                            ProcessGroup(shape);
                        }
                        // The next shape must be followed by its object record; otherwise the
                        // stream is restored and nothing more is read.
                        id = stream.ReadUShort(tempData);
                        if (id != 0x5D)
                        {
                            stream.SeekFromCurrent(-2);
                            return shape;
                        }
                        if (!skipCodes)
                        {
                            length = ReadRecordData();
                            this.shapes.InnerAdd(shape, null);
                            ProcessGroup(shape);
                        }
                        return this.ReadShape(data, offset, GetType(recordData[4]));

                    case 0xF122:
                        // Same tertiary property layout as in ReadShapeDetail, stored on the
                        // current shape.
                        int count = BitConverter.ToInt16(data, offset) >> 4;
                        shapeId = BitConverter.ToInt32(data, offset + 4);
                        offset += 8;

                        int offsetOfValue = offset + count * 6;
                        //Exception audit.
                        //Excel2007 based
                        for (int i = 0; i < count; i++)
                        {
                            ushort opid = BitConverter.ToUInt16(data, offset);
                            int rValue = BitConverter.ToInt32(data, offset + 2);

                            if (opid == 0x388) // Never implement
                            {
                                offset += 6;
                                continue;
                            }
                            if ((opid & 0x8000) != 0)
                            {
                                if (rValue == 0)
                                {
                                    offset += 6;
                                    continue;
                                }
                                else
                                {
                                    if (Opt.IsImageArray(opid, rValue))
                                    {
                                        int v = BitConverter.ToUInt16(data, offsetOfValue) * BitConverter.ToUInt16(data, offsetOfValue + 4);
                                        if (v + 6 != rValue)
                                        {
                                            rValue += 6;
                                        }

                                        if (!skipCodes)
                                        {
                                            CheckMsoLength(data, offsetOfValue, rValue);
                                            byte[] array = new byte[rValue];
                                            Array.Copy(data, offsetOfValue, array, 0, rValue);
                                            shape.SpContainer.TertiaryOPT.AddShapeProperty(opid, ShapePropertyValueType.IMsoArray, array);
                                        }
                                    }
                                    else
                                    {
                                        if (!skipCodes)
                                        {
                                            CheckMsoLength(data, offsetOfValue, rValue);
                                            byte[] array = new byte[rValue];
                                            Array.Copy(data, offsetOfValue, array, 0, rValue);
                                            shape.SpContainer.TertiaryOPT.AddShapeProperty(opid, ShapePropertyValueType.ByteArray, array);
                                        }
                                    }
                                    offsetOfValue += rValue;
                                }
                            }
                            else if (!skipCodes)
                            {
                                shape.SpContainer.TertiaryOPT.AddShapeProperty(opid, ShapePropertyValueType.Number, rValue);
                            }
                            offset += 6;
                        }
                        offset = offsetOfValue;
                        break;
                    case 0xF005:
                        // The solver container is parsed only when a shape is kept, and the shape
                        // is returned right after; its data may continue into further records.
                        rSize = BitConverter.ToInt32(recordData, offset + 4) + 8; //headerSize + recordHeader.
                        if (rSize != 0)
                        {
                            if (!skipCodes)
                            {
                                byte[] solverContainer = new byte[rSize];
                                CopyMsoData(0, offset, solverContainer, 0, rSize, length);
                                this.ParseSolverContainer(solverContainer);
                            }
                            offset += rSize;
                        }
                        return shape;
                    default:
                        return shape;
                }
            }

        }

        /// <summary>
        /// Reads an optional leading drawing record (skipped whole when hasMsoDrawing), then a Txo
        /// record with alignment, orientation, lock flag and linked cell, then the text in
        /// continuation records and the formatting runs in one more. Text goes into txo0, or into a
        /// new collection set as the shape's _03txo when the shape was replaced from Open XML. When
        /// no Txo follows, the stream is left just before the record that does.
        /// </summary>
        private void ReadTxo(Shape shape, Aspose.Cells.Drawing.Texts.FontSettingCollection txo0, bool hasMsoDrawing)
        {

            if (hasMsoDrawing)
            {
                id = stream.ReadUShort(tempData);

                if (id != 0x3C && id != 0xEC)
                {
                    stream.SeekFromCurrent(-2);
                    return;
                }
                // Only the length field of that record is read; its payload is skipped unparsed.
                int length = stream.ReadUShort(tempData);
                stream.SeekFromCurrent(length);
            }
            id = stream.ReadUShort(tempData);
            if (id != 0x1B6) //Txo
            {
                stream.SeekFromCurrent(-2);
                return;
            }
            FontSettingCollection fsC = txo0;
            bool skipCodes = (shape == null);//Process the data that forming the shapes
            // The linked cell from the Txo is kept only for shapes not replaced from Open XML.
            bool readFromShape07 = !Is07Shape;//Process the data that using for forming value of constructed objects.
            if (Is07Shape)
            {
                shape._03txo = fsC = new FontSettingCollection(this.sheets, shape);
            }
            int remain = ReadRecordData();

            // Text character count at 10 and formatting-run byte count at 12.
            int textLength = BitConverter.ToUInt16(this.recordData, 10);
            int fontSize = BitConverter.ToUInt16(this.recordData, 12);
            if (!skipCodes)
            {
                fsC.ControlInfo = recordData[4];
                ShapeTextAlignment ta = fsC.TextAlignment;

                // Bits 1-3 of byte 0 give the horizontal alignment and bits 4-7 the vertical one;
                // unlisted values leave the current setting.
                switch ((recordData[0] & 0xF) >> 1)
                {
                    case 0x1:
                        ta.TextHorizontalAlignment = TextAlignmentType.Left;

                        break;
                    case 0x2:
                        ta.TextHorizontalAlignment = TextAlignmentType.Center;

                        break;
                    case 0x3:
                        ta.TextHorizontalAlignment = TextAlignmentType.Right;

                        break;
                    case 0x4:
                        ta.TextHorizontalAlignment = TextAlignmentType.Justify;

                        break;
                    case 0x7:
                        ta.TextHorizontalAlignment = TextAlignmentType.Distributed;

                        break;

                    default:
                        break;
                }


                switch ((recordData[0] & 0xF0) >> 4)
                {
                    case 0x1:
                        ta.TextVerticalAlignment = TextAlignmentType.Top;

                        break;
                    case 0x2:
                        ta.TextVerticalAlignment = TextAlignmentType.Center;

                        break;
                    case 0x3:
                        ta.TextVerticalAlignment = TextAlignmentType.Bottom;

                        break;
                    case 0x4:

                        ta.TextVerticalAlignment = TextAlignmentType.Justify;

                        break;
                    case 0x7:
                        ta.TextVerticalAlignment = TextAlignmentType.Distributed;

                        break;
                    default:
                        break;
                }

                ta.IsLockedText = ((recordData[1] & 0x2) != 0);

                switch (recordData[2])
                {
                    case 0x0:
                        ta.TextOrientationType = TextOrientationType.NoRotation;

                        break;
                    case 0x1:
                        ta.TextOrientationType = TextOrientationType.TopToBottom;

                        break;
                    case 0x2:
                        ta.TextOrientationType = TextOrientationType.CounterClockWise;

                        break;
                    case 0x3:
                        ta.TextOrientationType = TextOrientationType.ClockWise;

                        break;
                    default:
                        break;
                }



                // Formula length at 16; when non-zero, the formula byte count is at 18 and the
                // bytes start at 24.
                int size = BitConverter.ToUInt16(recordData, 16);
                if (size != 0)
                {
                    size = BitConverter.ToUInt16(recordData, 18);
                    byte[] linkedCell = new byte[size];
                    Array.Copy(recordData, 24, linkedCell, 0, size);
                    if (readFromShape07)
                        shape.m_linkedCell = linkedCell;
                }
            }



            if (textLength != 0)
            {
                //The length of Continue record(0x0,ASCII 2..byte length).
                //This while statement mainly about files which have 2 Txo records
                //but,only one text length.
                string tmpStr = "";
                // Text may span several continuation records; each starts with a flag byte, 0 for
                // 8-bit characters and otherwise UTF-16, and the count drops by the characters it
                // held. Example: a 21-byte UTF-16 chunk adds 10 characters.
                while (textLength != 0)
                {
                    id = stream.ReadUShort(tempData);
                    if (id != 0x3C)
                    {
                        // A missing continuation throws an IOException instead of keeping partial
                        // text.
                        throw new System.IO.IOException("File is corrupted");
                    }
                    int size = ReadRecordData();

                    if (recordData[0] == 0) /*ASCII OR Unicode*/
                    {
                        if (!skipCodes)
                            tmpStr += BiffStringHelper.GetASCIIString(recordData, 1, size - 1);
                        textLength -= size - 1;
                    }
                    else
                    {
                        if (!skipCodes)
                            tmpStr += Encoding.Unicode.GetString(recordData, 1, size - 1);
                        textLength -= (size - 1) / 2;
                    }
                }
                if (!skipCodes)
                {
                    fsC.m_text = tmpStr;
                    if (this.Is07Shape)
                    {
                        int len07 = (string.IsNullOrEmpty(shape.Text)) ? 0 : shape.Text.Length;
                        // Binary text replaces the package text only when more than three times
                        // longer. Example: package text of 1 character and binary text of 4: 4 >
                        // 3, so the binary text and its formatting become the shape's.
                        if (tmpStr.Length > len07 * 3)
                        {
                            //if text in 07 is very small,such as only a space,
                            //then apply the text and txo data in Ole
                            shape.m_txo = fsC;
                            shape._03txo = null;
                        }
                    }
                }

                // The formatting runs follow in exactly one more continuation record.
                id = stream.ReadUShort(tempData);
                if (id != 0x3C)
                {
                    throw new System.IO.IOException("File is corrupted");
                }
                int size0 = ReadRecordData();
                if (!skipCodes)
                {


                    int fontIdx = 0;
                    // Up to two 8-byte runs mean one font for the whole text, taken from the first
                    // run.
                    if (fontSize / 8 <= 2)
                    {
                        {
                            fontIdx = BitConverter.ToUInt16(recordData, 2);

                            // Font indexes above 4 are reduced by one before the workbook font
                            // list is looked up.
                            if (fontIdx > 4)
                                fontIdx--;


                            FontSetting fsTmp = fsC.Add(0, tmpStr.Length);
                            if (fontIdx < sheets.Fonts.Count)
                            {
                                fsTmp.Font.Copy(sheets.Fonts[fontIdx], null);
                                fsC[0].m_Font = fsTmp.Font; //Set the font
                            }
                        }

                    }
                    else //If the count of font settings are more than one.
                    {
                        int tmpOff = 0;
                        int end = 0;
                        int i = 0;
                        // Each 8-byte run holds a start and a font index, and the next run's start
                        // is its end, so the last 8 bytes are not read as a run. Example: starts
                        // 0, 5 and a final 10 give ranges 0-5 and 5-10.
                        for (; i < size0 - 8; )
                        {

                            tmpOff = BitConverter.ToUInt16(recordData, i);
                            end = BitConverter.ToUInt16(recordData, i + 8);
                            fontIdx = BitConverter.ToUInt16(recordData, i + 2);

                            if (fontIdx > 4)
                                fontIdx--;
                            // Runs of zero length are skipped.
                            if (end != tmpOff)
                            {
                                FontSetting fs = fsC.Add(tmpOff, end - tmpOff);
                                if (fontIdx < sheets.Fonts.Count)
                                {
                                    fs.m_FontIndex = fontIdx;
                                    fs.Font.Copy(sheets.Fonts[fontIdx], null);
                                }
                            }
                            i += 8; //Have read one,skip it.
                        }
                    }
                }
            }
            else //if the text in shape not exists.
            {
                // No text: an optional 1-byte continuation record is skipped, then one more
                // continuation record, if present, is skipped whole; a continuation of another
                // size is pushed back together with its length field.
                id = stream.ReadUShort(tempData);
                if (id == 0x3C)
                {
                    int size0 = stream.ReadUShort(tempData);
                    if (size0 != 1)
                    {
                        stream.SeekFromCurrent(-4);
                        return;
                    }
                    stream.SeekFromCurrent(1);
                }
                else
                {
                    stream.SeekFromCurrent(-2);
                    return;
                }

                id = stream.ReadUShort(tempData);
                if (id == 0x3C)
                {
                    stream.SeekFromCurrent(stream.ReadUShort(tempData));
                }
                else
                {
                    stream.SeekFromCurrent(-2);
                }
            }
        }



        /// <summary>
        /// Copies msoLength bytes into msoData from recordData at offset, pulling further records
        /// through ReadMSODrawingGroupContinue when the current one runs out; each later record is
        /// read from index headerSize. Returns the offset just past the copied bytes in the last
        /// record used. Example: 100 bytes wanted with 40 left: 40 are copied and the other 60 come
        /// from the next record.
        /// </summary>
        private int CopyMsoData(int headerSize, int offset, byte[] msoData, int pos, int msoLength, int recordLength)
        {
            //1.All the mso data are in current mso252 record.
            var offsetB = (offset + msoLength) > recordLength;
            if (!offsetB)
            {
                Array.Copy(recordData, offset, msoData, pos, msoLength);
                offset += msoLength;
                return offset;
            }
            do
            {
                if ((msoLength - pos) <= recordLength - offset)
                {
                    int bytesToCopy = msoLength - pos;
                    Array.Copy(recordData, offset, msoData, pos, bytesToCopy);
                    offset += bytesToCopy;
                    break;
                }

                int rem = recordLength - offset;
                Array.Copy(recordData, offset, msoData, pos, rem);
                pos += rem;

                recordLength = ReadMSODrawingGroupContinue();
                offset = headerSize;
            } while (true);
            return offset;
        }

        /// <summary>
        /// Throws when length bytes from offset would not fit in data or when either value is
        /// negative; called before every copy whose size comes from the file.
        /// </summary>
        private static void CheckMsoLength(byte[] data, int offset, int length)
        {
            if (length < 0 || offset < 0 || offset > data.Length || length > data.Length - offset)
            {
                throw new CellsException(ExceptionType.IO, "File is corrupted");
            }
        }

        /// <summary>
        /// Reads the next drawing, drawing group or continuation record and returns its length; any
        /// other id throws, and empty records are skipped by calling itself again.
        /// </summary>
        private int ReadMSODrawingGroupContinue()
        {
            id = stream.ReadUShort(tempData);

            if (id != 0x3C
                && id != 0xEB
                && id != 0xEC)
            {
                throw new CellsException(ExceptionType.IO, "File is corrupted");
            }

            int recordLength = ReadRecordData();

            if (recordLength == 0)
            {
                return ReadMSODrawingGroupContinue();
            }

            return recordLength;
        }


        /// <summary>
        /// Stores the collection and hands it to the owner; a parent that is neither a Chart nor a
        /// Worksheet fails the cast.
        /// </summary>
        private void SetShapes(Aspose.Cells.Drawing.ShapeCollection shapes)
        {
            this.shapes = shapes;
            if (this.parent is Chart)
            {
                Chart chart = (Chart)parent;
                chart.SetInternalShapes(shapes);
            }
            else
            {
                Worksheet sheet = (Worksheet)parent;
                sheet.SetInternalShapes(shapes);
            }

        }

        /// <summary>
        /// Reads the next record's payload through the workbook reader, repoints recordData at its
        /// buffer and returns the payload length; the stream must sit just past the record id.
        /// </summary>
        internal int ReadRecordData()
        {
            this.workbookReader.ReadRecordData(stream, 0);
            this.recordData = this.workbookReader.RecordData;
            return this.workbookReader.RecordLength;
        }
    }
}
