/// <summary>
/// Merges several workbooks in the 97-2003 binary format into one file. SaveMerged first loads each
/// source's workbook-level records into the in-memory target, merging sheets, names, fonts, styles
/// and shared strings and keeping per-file maps from old to new indexes. It then writes the merged
/// workbook-level records and streams each source's sheet records after them, rewriting style,
/// string, sheet and name references through those maps. Along the way it fills in the stream
/// offsets that earlier records point at. The finished stream goes into a new EncryptionContext
/// that is given outputPath.
/// </summary>
internal sealed class WorkbookMerger : ICountable {
    /// <summary>
    /// Scratch values for the record being handled: its type, and its total length including the
    /// 4-byte header.
    /// </summary>
    private int recordType;
    private int recordLength;
    /// <summary>
    /// Two-byte scratch buffer for reading a record's type or length field.
    /// </summary>
    private byte[] header;
    /// <summary>
    /// Holds the last whole record read by CopyRecord or ReadRecord, header included, so
    /// CopySheetRecords can edit it before writing it.
    /// </summary>
    private byte[] record;
    [FieldFlagAttribute]
    private Aspose.Cells.Workbook workbook;
    /// <summary>
    /// These per-source lists are all indexed by the file's position in the files array. They hold
    /// the stream position where the workbook-level records ended, and the old-to-new maps for
    /// shared strings, styles, names and sheet references. LoadSources fills them and
    /// CopySheetRecords reads them, so both must visit the files in the same order.
    /// </summary>
    private System.Collections.ArrayList dataPositions = new System.Collections.ArrayList();
    private System.Collections.ArrayList stringMaps = new System.Collections.ArrayList();
    private System.Collections.ArrayList styleMaps = new System.Collections.ArrayList();
    private System.Collections.ArrayList nameMaps = new System.Collections.ArrayList();
    private System.Collections.ArrayList sheetMaps = new System.Collections.ArrayList();
    private Aspose.Cells.SaveOptions saveOptions;

    /// <summary>
    /// The target starts as a 97-2003 workbook with its sheets cleared, so the first source's
    /// sheets take indexes from 0.
    /// </summary>
    public WorkbookMerger() {
        saveOptions = new Aspose.Cells.XlsSaveOptions();
        header = new byte[2];
        workbook = new Aspose.Cells.Workbook(Aspose.Cells.FileFormatType.Excel97To2003);
        workbook.Worksheets.Clear();
        workbook.Worksheets.cjev().amyl((ushort) 0, 0);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int Count() {
        // Returns a constant that does not depend on the files being merged.
        return 33554433;
    }

    /// <summary>
    /// The steps must run in this order, because LoadSources builds the maps and the workbook that
    /// WriteMergedStream needs. The finished stream is rewound and added to a new EncryptionContext
    /// under the first name LoadSources looks up, and then udq is called with outputPath. The
    /// finally block closes the stream before deleting tempPath, since WriteMergedStream created
    /// that file; a failed delete is ignored.
    /// </summary>
    public void SaveMerged(string[] files, string tempPath, string outputPath) {
        System.IO.Stream stream = null;
        try {
            LoadSources(files);
            stream = WriteMergedStream(files, tempPath, outputPath);
            stream.Seek(0L, System.IO.SeekOrigin.Begin);

            EncryptionContext context = new EncryptionContext(PackageKind.bgjy);
            context.udu().Add(StringTable.xjd(-301338789), stream);
            context.udq(outputPath);
        }
        finally {
            if (stream != null) {
                stream.Close();
            }
            if (!System.String.IsNullOrEmpty(tempPath)) {
                try {
                    System.IO.File.Delete(tempPath);
                }
                catch {
                    // Ignore
                }
            }
        }
    }
    
    private void ReportCompatibility() {
        workbook.cirv.auxq(65536, Aspose.Cells.FileFormatType.Excel97To2003, this);
    }

    private System.IO.Stream WriteMergedStream(string[] files, string tempPath, string outputPath) {
        CompatibilityChecker checker = new CompatibilityChecker();
        // Bit 0 of the checker's result, overLimit, triggers ReportCompatibility before the
        // workbook records are written and adds a trailing sheet body after the copied sheets.
        bool overLimit = (checker.bcoh(workbook, 65536, Aspose.Cells.FileFormatType.Excel97To2003) & 1) != 0;

        System.IO.Stream stream;
        // Output goes to tempPath when one is given, and otherwise to memory with an initial
        // capacity of 64 KiB; in both cases the caller receives the open stream.
        if (!System.String.IsNullOrEmpty(tempPath)) {
            stream = System.IO.File.Create(tempPath);
        }
        else {
            stream = Aspose.Cells.CellsHelper.CustomImplementationFactory.CreateMemoryStream(1 << 16);
        }

        try {

        int[] sheetOffsets;

        BinaryStreamWriter writer = new BinaryStreamWriter(stream);
        BinaryRecordWriter recordWriter = new BinaryRecordWriter(writer, 8224);

        if (overLimit) {
            ReportCompatibility();
        }

        ExportContext3 context = new ExportContext3(workbook.Worksheets.cjef(saveOptions), workbook, saveOptions);
        // WriteWorkbookRecords fills sheetOffsets with one output position per sheet. Each
        // position marks a 4-byte field that CopySheetRecords later overwrites with that sheet's
        // start position.
        sheetOffsets = new int[workbook.Worksheets.Count];

        WorkbookWriter3 workbookWriter = new WorkbookWriter3(workbook, context);
        workbookWriter.WriteWorkbookRecords(writer, recordWriter, sheetOffsets);

        System.GC.Collect();
        System.GC.WaitForPendingFinalizers();

        CopySheetRecords(files, stream, outputPath, sheetOffsets);

        // The last slot is pointed at the current end of the stream, and SheetWriter2 then writes
        // the body of the merged workbook's last worksheet there. Positions are cast to uint, so
        // they must fit in 32 bits.
        if (overLimit) {
            long end = stream.Position;
            long offset = sheetOffsets[sheetOffsets.Length - 1];

            stream.Seek(offset, System.IO.SeekOrigin.Begin);
            stream.Write(System.BitConverter.GetBytes((uint)end), 0, 4);
            stream.Seek(end, System.IO.SeekOrigin.Begin);

            SheetWriter2 sheetWriter = new SheetWriter2(workbook.Worksheets[workbook.Worksheets.Count - 1], new SheetIndexSource(context, workbook.Worksheets.Count - 1), saveOptions, null, -1);
            sheetWriter.WriteBody(writer, recordWriter);
        }
        }
        catch {
            // The caller never receives the stream on failure, so it is closed here before the
            // exception is rethrown.
            stream.Close();
            throw;
        }

        return stream;
    }
    
    /// <summary>
    /// Each file is opened as a container, and its workbook stream is looked up under one name and
    /// then under a second. When neither exists, a FileCorrupted CellsException naming the file is
    /// thrown.
    /// </summary>
    private void LoadSources(string[] files) {
        for (int index = 0; index < files.Length; index++) {
            Aspose.Cells.Workbook book = new Aspose.Cells.Workbook();
            EncryptionContext context;
            System.IO.MemoryStream data;

            using (System.IO.FileStream file = System.IO.File.OpenRead(files[index])) {
                context = new EncryptionContext(file);
                SheetRecordLoader2 loader = new SheetRecordLoader2(book, null, 8);

                data = context.udu().anyf(StringTable.xjd(-301338789));
                
                if (data == null) {
                    data = context.udu().anyf(StringTable.xjd(-301338796));
                    context.udu().Remove(StringTable.xjd(-301338796));
                    
                    if (data == null) {
                        throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.FileCorrupted, StringTable.xjd(-301284496) + files[index]);
                    }
                }
                else {
                    context.udu().Remove(StringTable.xjd(-301338789));
                }

                BinaryStreamReader reader = new BinaryStreamReader(data);
                book.Worksheets.cjex();

                loader.ReadWorkbookRecords(reader);

                // Only the workbook-level records have been read, so this position is where
                // CopySheetRecords later resumes to copy the sheet records.
                dataPositions.Add(data.Position);
            
                reader = null;
                context = null;
                loader = null;

                data.Close();
            
                data = null;
                MergeWorkbook(book);

                // The active sheet comes only from the first file; because the target started
                // empty, that file's sheet indexes are unchanged in the merged workbook.
                if (index == 0) {
                    workbook.Worksheets.ActiveSheetIndex = book.Worksheets.ActiveSheetIndex;
                }

                book = null;
            }
        }
    }
    
    /// <summary>
    /// Appends one source's sheets, names, fonts, styles and shared strings to the target. Each
    /// old-to-new index map is recorded in the per-file lists, so CopySheetRecords can rewrite this
    /// source's records.
    /// </summary>
    private void MergeWorkbook(Aspose.Cells.Workbook source) {
        int sheetIndex, fontIndex, itemIndex;
        CellText item;
        int nameIndex;
        Aspose.Cells.Name sourceName;
        int styleIndex;
        System.Collections.Hashtable sheetMap;
        Aspose.Cells.Name newName;
        int addedNameIndex;
        Aspose.Cells.Style style;
        int sourceSheetRef;
        System.Collections.Hashtable nameMap, fontMap, stringMap;
        int sheetOffset;
        Aspose.Cells.Name addedName;
        System.Collections.Hashtable styleMap;
        int newFontIndex;
        StyleTable styles;
        IItemCollection items;

        Aspose.Cells.CopyOptions copyOptions = new Aspose.Cells.CopyOptions(CopyMode.InsertAreas, source, workbook.Worksheets.cjet());
        // Counts taken before anything is added give the offsets of this source's sheets and names
        // in the target.
        sheetOffset = workbook.Worksheets.Count;
        int nameOffset = workbook.Worksheets.cjcq.Count;

        sheetMap = new System.Collections.Hashtable();
        sheetMaps.Add(sheetMap);
        for (sheetIndex = 0; sheetIndex < source.Worksheets.Count; sheetIndex++) {
            // A sheet whose name is already taken is added with a default name instead.
            if (workbook.Worksheets[source.Worksheets[sheetIndex].Name] != null) {
                workbook.Worksheets.Add();
            }
            else {
                workbook.Worksheets.Add(source.Worksheets[sheetIndex].Name);
            }

            // Sheet references come from amyl on both sides. A source value of -1 records no
            // mapping, and only the first target value for a given source reference is kept.
            sourceSheetRef = source.Worksheets.cjev().amyl(source.Worksheets.cjey(), sheetIndex, sheetIndex, false);
            if (sourceSheetRef != -1) {
                int targetSheetRef = workbook.Worksheets.cjev().amyl(workbook.Worksheets.cjey(), workbook.Worksheets.Count - 1, workbook.Worksheets.Count - 1, false);
                if (sheetMap[sourceSheetRef] == null) {
                    sheetMap.Add(sourceSheetRef, targetSheetRef);
                }
            }
        }

        nameMap = new System.Collections.Hashtable();
        nameMaps.Add(nameMap);

        for (nameIndex = 0; nameIndex < source.Worksheets.cjcq.Count; nameIndex++) {
            sourceName = source.Worksheets.cjcq[nameIndex];
            newName = new Aspose.Cells.Name(workbook.Worksheets);
            newName.cfzb(sourceName, copyOptions);
            // Names with SheetIndex 0 keep the copied value unless a name matching cfzo() already
            // exists, in which case cfzt() + 1 + sheetOffset is used. Other indexes are shifted by
            // sheetOffset. Example: with 3 sheets already merged, SheetIndex 2 becomes 5.
            if (sourceName.SheetIndex == 0) {
                if (workbook.Worksheets.cjcq[sourceName.cfzo()] != null) {
                    newName.SheetIndex = sourceName.cfzt() + 1 + sheetOffset;
                }
            }
            else {
                newName.SheetIndex = sourceName.SheetIndex + sheetOffset;
            }

            {
                int newNameIndex = workbook.Worksheets.cjcq.cgam(newName, true);
                nameMap.Add(nameIndex, newNameIndex);
            }
        }

        // The names added above are read back from nameOffset onward, and their formula tokens are
        // renumbered with this source's sheetMap and nameMap. This runs after all names are added,
        // so references to names later in the list are already mapped.
        for (addedNameIndex = 0; addedNameIndex < source.Worksheets.cjcq.Count; addedNameIndex++) {
            addedName = workbook.Worksheets.cjcq[addedNameIndex + nameOffset];
            if (addedName.cfze() != null) {
                FormulaTokenEditor.RenumberCellReferences(addedName.cfze(), -1, -1, sheetMap, nameMap);
            }
        }

        styleMap = new System.Collections.Hashtable();
        styleMaps.Add(styleMap);
        fontMap = new System.Collections.Hashtable();
        for (fontIndex = 0; fontIndex < source.Worksheets.cjfg().Count; fontIndex++) {
            Aspose.Cells.Font font = source.Worksheets.cjfg()[fontIndex];
            newFontIndex = workbook.Worksheets.cjfg().ajdv(font, null);
            // Source fonts from 4 on are keyed one higher: font 3 keeps key 3, while font 4 is
            // stored under key 5. RemapFormattedString looks up run font indexes with these keys.
            if (fontIndex < 4) {
                fontMap.Add(fontIndex, newFontIndex);
            }
            else {
                fontMap.Add(fontIndex + 1, newFontIndex);
            }
        }

        styles = source.Worksheets.cjfi();
        // Styles are scanned from the last down to index 16. Index 15 and below, and styles whose
        // chyt() is not null, get no styleMap entry.
        for (styleIndex = styles.yao() - 1; styleIndex > 15; styleIndex--) {
            style = styles.yan(styleIndex);
            if (style != null && style.chyt() == null) {
                style.chyb = -1;
                int newStyleIndex = workbook.Worksheets.cjef(style);
                styleMap.Add(styleIndex, newStyleIndex);
            }
        }

        stringMap = new System.Collections.Hashtable();
        stringMaps.Add(stringMap);

        items = source.Worksheets.cjbz;
        {
            // Each non-null shared string gets an entry mapping its source index to its new index
            // (Extra). Items whose IsFormula() is true keep their font runs after remapping; the
            // rest are added by text only.
            int itemCount = items.Count();
            for (itemIndex = 0; itemIndex < itemCount; itemIndex++) {
                item = items.GetItem(itemIndex);
                if (item != null) {
                    if (item.IsFormula()) {
                        CellData2 formatted = (CellData2) item;
                        int newKey = RemapFormattedString(formatted, fontMap);
                        stringMap.Add(itemIndex, newKey);
                    }
                    else {
                        item = workbook.Worksheets.cjbz.Convert(item.Text);
                        stringMap.Add(itemIndex, item.Extra);
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Run data is read as 4-byte entries whose last two bytes are a font index. Indexes found in
    /// fontMap are rewritten in place, and the rest stay as they are. Example: an entry with font 5
    /// and fontMap mapping 5 to 9 gets 9. The text and runs are then interned in the target table,
    /// and the new index is returned.
    /// </summary>
    private int RemapFormattedString(CellData2 text, System.Collections.Hashtable fontMap) {
        byte[] runs = text.ahxc();
        for (int offset = 0; offset < runs.Length; offset += 4) {
            int fontIndex = System.BitConverter.ToUInt16(runs, offset + 2);
            object mapped = fontMap[fontIndex];
            if (mapped != null) {
                int newIndex = (int) mapped;
                if (newIndex != fontIndex) {
                    System.Array.Copy(System.BitConverter.GetBytes((ushort) newIndex), 0, runs, offset + 2, 2);
                }
            }
        }

        return ((ReferenceTable) workbook.Worksheets.cjbz).Intern(text.Text, runs).Extra;
    }
    
    /// <summary>
    /// Expects the 2-byte type to have been read already. It reads the length, steps back 4 bytes
    /// to the record start, and copies the whole record including its header. Example: a length
    /// field of 10 gives recordLength 14.
    /// </summary>
    private void CopyRecord(System.IO.Stream input, System.IO.Stream output) {
        input.Read(header, 0, 2);

        recordLength = System.BitConverter.ToUInt16(header, 0) + 4;
        record = new byte[recordLength];
        input.Seek(-4L, System.IO.SeekOrigin.Current);
        input.Read(record, 0, recordLength);

        output.Write(record, 0, recordLength);
    }
    
    /// <summary>
    /// Reads the same way as CopyRecord but keeps the record in the record field for editing,
    /// leaving the caller to write it.
    /// </summary>
    private void ReadRecord(System.IO.Stream input) {
        input.Read(header, 0, 2);

        recordLength = System.BitConverter.ToUInt16(header, 0) + 4;
        record = new byte[recordLength];
        input.Seek(-4L, System.IO.SeekOrigin.Current);
        input.Read(record, 0, recordLength);
    }
    
    /// <summary>
    /// Copies the rest of input into a new file at path in 4096-byte chunks, flushing every 10
    /// chunks. It returns the open file rewound to 0, and the caller must close it.
    /// </summary>
    private System.IO.Stream CopyToFile(System.IO.Stream input, string path) {
        System.IO.FileStream file = System.IO.File.Create(path);
        byte[] buffer = new byte[4096];
        int chunks = 0;

        while (true) {
            int read = input.Read(buffer, 0, 4096);
            if (read <= 0) {
                break;
            }
            file.Write(buffer, 0, read);
            chunks++;
            if (chunks % 10 == 0) {
                file.Flush();
            }
        }

        file.Seek(0L, System.IO.SeekOrigin.Begin);
        return file;
    }

    /// <summary>
    /// Walks each source's stream from the saved position and writes every record to output,
    /// changing only the types handled below. sheetCounter runs across all files, so the n-th
    /// top-level sheet start of the output is patched into sheetOffsets[n]. indexPosition and
    /// cellBlockCount belong to the current sheet only.
    /// </summary>
    private void CopySheetRecords(string[] files, System.IO.Stream output, string outputPath, int[] sheetOffsets) {
        System.IO.Stream stream;
        int recordCode;
        int fileIndex;
        EncryptionContext context;
        System.Collections.Hashtable styleMap;
        
        int sheetCounter = 0;
        long indexPosition = 0L;
        int cellBlockCount = 0;
        long position = 0L;

        for (fileIndex = 0; fileIndex < files.Length; fileIndex++) {
            using (System.IO.FileStream file = System.IO.File.OpenRead(files[fileIndex])) {
                context = new EncryptionContext(file);
                
                // The stream is looked up under the same two names as in LoadSources.
                stream = context.udu().anyf(StringTable.xjd(-301338789));
                if (stream == null) {
                    stream = context.udu().anyf(StringTable.xjd(-301338796));
                    context.udu().Remove(StringTable.xjd(-301338796));
                }
                else {
                    context.udu().Remove(StringTable.xjd(-301338789));
                }

                context = null;

                stream.Seek((long) dataPositions[fileIndex], System.IO.SeekOrigin.Begin);
                // depth counts open substreams: type 2057 opens one and type 10 closes one, and
                // only a 2057 at depth 0 starts a new sheet.
                int depth = 0;
                System.Collections.Hashtable stringMap = (System.Collections.Hashtable) stringMaps[fileIndex];
                styleMap = (System.Collections.Hashtable) styleMaps[fileIndex];
                System.Collections.Hashtable sheetMap = (System.Collections.Hashtable) sheetMaps[fileIndex];
                System.Collections.Hashtable nameMap = (System.Collections.Hashtable) nameMaps[fileIndex];
                
        while (stream.Position < stream.Length) {
            stream.Read(header, 0, 2);
            recordType = System.BitConverter.ToUInt16(header, 0);
            recordCode = recordType;
            switch (recordCode) {
            case 2057:
                    // This record's output position is written as 4 bytes into the field at
                    // sheetOffsets[slot], and writing then resumes at the end. The per-sheet index
                    // state is reset here.
                    if (depth == 0) {
                        position = output.Position;
                        int slot = sheetCounter;
                        sheetCounter = slot + 1;
                        int offset = sheetOffsets[slot];
                        output.Seek(offset, System.IO.SeekOrigin.Begin);
                        output.Write(System.BitConverter.GetBytes((uint) position), 0, 4);
                        output.Seek(position, System.IO.SeekOrigin.Begin);
                        cellBlockCount = 0;
                        indexPosition = 0L;
                    }

                    depth++;
                    CopyRecord(stream, output);
                    break;
                case 523:
                    // Remembers where this record starts in the output, so later records of the
                    // same sheet can fill fields inside it.
                    indexPosition = output.Position;
                    CopyRecord(stream, output);
                    break;
                case 85:
                    // Writes this record's output position at byte 16 of the remembered record;
                    // nothing is patched when the sheet had no such record.
                    if (indexPosition > 0L) {
                        position = output.Position;
                        output.Seek(indexPosition + 16L, System.IO.SeekOrigin.Begin);
                        output.Write(System.BitConverter.GetBytes((uint) position), 0, 4);
                        output.Seek(position, System.IO.SeekOrigin.Begin);
                    }
                    CopyRecord(stream, output);
                    break;
                case 215:
                    // The n-th record of this type in the sheet has its position stored at byte 16
                    // + 4n of the remembered record, so the first goes to byte 20.
                    cellBlockCount++;
                    if (indexPosition > 0L) {
                        position = output.Position;
                        output.Seek(indexPosition + 16L + (4L * cellBlockCount), System.IO.SeekOrigin.Begin);
                        output.Write(System.BitConverter.GetBytes((uint) position), 0, 4);
                        output.Seek(position, System.IO.SeekOrigin.Begin);
                    }
                    CopyRecord(stream, output);
                    break;
                case 520:
                    ReadRecord(stream);
                    // Offsets count from the record start, header included. When bit 0x80 of byte
                    // 0x10 is set, the low 12 bits at 0x12 are a style index, which is remapped
                    // while the top 4 bits of byte 0x13 are kept. Example: bytes 0x17 0x20 give
                    // index 23, and if styleMap maps 23 to 40, the bytes become 0x28 0x20.
                    if ((record[0x10] & 0x80) != 0) {
                        int rowStyle = System.BitConverter.ToUInt16(record, 0x12) & 0xfff;
                        if (rowStyle != 15) {
                            byte[] styleBytes = System.BitConverter.GetBytes((ushort) ((int) styleMap[rowStyle]));
                            styleBytes[1] = (byte) (styleBytes[1] | ((byte) (record[0x13] & 240)));
                            System.Array.Copy(styleBytes, 0, record, 0x12, 2);
                        }
                    }
                    output.Write(record, 0, record.Length);
                    break;
                case 513:
                case 515:
                case 0x204:
                case 0x205:
                case 0x27e:
                    ReadRecord(stream);
                    // The style index sits at byte 8. Index 15 is written unchanged, and any other
                    // index must be a key of styleMap.
                    int cellStyle = System.BitConverter.ToUInt16(record, 8);
                    if (cellStyle != 15) {
                        System.Array.Copy(System.BitConverter.GetBytes((ushort) ((int) styleMap[cellStyle])), 0, record, 8, 2);
                    }
                    output.Write(record, 0, record.Length);
                    break;
                case 6:
                case 0x206:
                    ReadRecord(stream);
                    int formulaStyle = System.BitConverter.ToUInt16(record, 8);
                    if (formulaStyle != 15) {
                        System.Array.Copy(System.BitConverter.GetBytes((ushort) ((int) styleMap[formulaStyle])), 0, record, 8, 2);
                    }
                    // Everything from byte 0x18 to the end is treated as formula tokens,
                    // renumbered with this file's sheetMap and nameMap, and copied back.
                    int length = record.Length - 0x18;
                    byte[] expr = new byte[length];
                    System.Array.Copy(record, 0x18, expr, 0, length);
                    FormulaTokenEditor.RenumberCellReferences(expr, -1, -1, sheetMap, nameMap);
                    System.Array.Copy(expr, 0, record, 0x18, length);
                    output.Write(record, 0, record.Length);
                    break;
                case 0xbd:
                    ReadRecord(stream);
                    // The entry count is the last column (the final two bytes) minus the first
                    // column (byte 6) plus one. Entries are 6 bytes long, start at byte 8, and
                    // begin with the style index. Example: columns 2 to 4 give 3 entries, with
                    // styles at 8, 14 and 20.
                    int numberCount = (System.BitConverter.ToUInt16(record, record.Length - 2) - System.BitConverter.ToUInt16(record, 6)) + 1;
                    for (int cell = 0; cell < numberCount; cell++) {
                        int multiStyle = System.BitConverter.ToUInt16(record, 8 + (6 * cell));
                        if (multiStyle != 15) {
                            System.Array.Copy(System.BitConverter.GetBytes((ushort) ((int) styleMap[multiStyle])), 0, record, 8 + (6 * cell), 2);
                        }
                    }
                    output.Write(record, 0, record.Length);
                    break;
                case 190:
                    ReadRecord(stream);
                    // Same layout, but the entries are 2 bytes long and hold only a style index.
                    int blankCount = (System.BitConverter.ToUInt16(record, record.Length - 2) - System.BitConverter.ToUInt16(record, 6)) + 1;
                    for (int cell = 0; cell < blankCount; cell++) {
                        int multiStyle = System.BitConverter.ToUInt16(record, 8 + (2 * cell));
                        if (multiStyle != 15) {
                            System.Array.Copy(System.BitConverter.GetBytes((ushort) ((int) styleMap[multiStyle])), 0, record, 8 + (2 * cell), 2);
                        }
                    }
                    output.Write(record, 0, record.Length);
                    break;
                case 0xfd:
                    ReadRecord(stream);
                    int labelStyle = System.BitConverter.ToUInt16(record, 8);
                    if (labelStyle != 15) {
                        System.Array.Copy(System.BitConverter.GetBytes((ushort) ((int) styleMap[labelStyle])), 0, record, 8, 2);
                    }
                    // The 4-byte string index at byte 10 is remapped through stringMap, and a
                    // missing entry becomes 0. The target item's Position is incremented once for
                    // each record that uses it.
                    int stringIndex = System.BitConverter.ToInt32(record, 10);
                    object mapped = stringMap[stringIndex];
                    int newStringIndex = (mapped == null) ? 0 : ((int) mapped);
                    workbook.Worksheets.cjbz.GetItem(newStringIndex).Position++;
                    System.Array.Copy(System.BitConverter.GetBytes(newStringIndex), 0, record, 10, 4);
                    output.Write(record, 0, record.Length);
                    break;
                case 10:
                    depth--;
                    CopyRecord(stream, output);
                    break;
                case 0xb0:
                case 0xec:
                    // Records of these types, and all that follow them, are skipped until the next
                    // record of type 0x23e. The stream is then stepped back to that record's type,
                    // so the main loop reads it next.
                    while (true) {
                        stream.Read(header, 0, 2);
                        recordLength = System.BitConverter.ToUInt16(header, 0);
                        stream.Seek((long) recordLength, System.IO.SeekOrigin.Current);
                        stream.Read(header, 0, 2);
                        recordType = System.BitConverter.ToUInt16(header, 0);
                        if (recordType != 0x23e) {
                            continue;
                        }
                        stream.Seek(-2L, System.IO.SeekOrigin.Current);
                        break;
                    }
                    break;
                case 0x23e:
                    ReadRecord(stream);
                    // sheetCounter - 1 is the merged index of the sheet being copied. Bits 0x06 of
                    // byte 5 are set only for the active sheet and cleared for every other sheet.
                    if ((sheetCounter - 1) == workbook.Worksheets.ActiveSheetIndex) {
                        record[5] = (byte) (record[5] | 6);
                    }
                    else {
                        record[5] = (byte) (record[5] & 0xf9);
                    }
                    output.Write(record, 0, record.Length);
                    break;
                default:
                    CopyRecord(stream, output);
                    break;
                }
            }
            // After each file, output is flushed and that source's stream is closed.
            output.Flush();
            context = null;
            stream.Close();
            stream = null;
        }
        }
    }
}
