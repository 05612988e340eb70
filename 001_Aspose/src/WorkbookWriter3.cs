/*
 * Writes the workbook-level records of a binary workbook stream in one fixed sequence: the header,
 * password or encryption data, code page, sheet tab ids, book options, fonts, number formats, cell
 * formats with their extension data, named styles, table styles, pivot caches, one entry per
 * sheet, external links, defined names, theme colors and a few final records. The data comes from
 * the workbook, its worksheet collection and the export context, and encryption objects created
 * here are stored on the context. WriteWorkbookRecords is the only non-private method. Each
 * private helper emits one group at its place in that sequence, so moving a call changes the
 * stream layout.
 */
using System;
using System.Collections;
using System.Text;
using Aspose.Cells;

internal sealed class WorkbookWriter3 {
    [FieldFlag]
    private Aspose.Cells.Workbook workbook;
    [FieldFlag]
    private Aspose.Cells.WorksheetCollection worksheets;
    [FieldFlag]
    private ExportContext3 context;
    /// <summary>
    /// The sheet count is read once in the constructor, and the tab id and sheet entry loops use it
    /// rather than the live collection.
    /// </summary>
    private readonly int sheetCount = 0;
    public WorkbookWriter3(Aspose.Cells.Workbook wb, ExportContext3 ctrl) {
        workbook = wb;
        worksheets = wb.Worksheets;
        sheetCount = worksheets.Count;
        context = ctrl;
    }
    /// <summary>
    /// positions must hold at least sheetCount entries. For each sheet it receives the stream
    /// position 4 bytes past the point where that sheet's entry record starts. recordWriter is used
    /// only for external connections.
    /// </summary>
    internal void WriteWorkbookRecords(BinaryStreamWriter stream, BinaryRecordWriter recordWriter, int[] positions) {
        new BiffHeaderRecord().Serialize(stream);
        if (workbook.Settings.cive != null && workbook.Settings.cive.IsWriteProtected) {
            stream.WriteInt(134);
        }
        //Workbook Password
        if (!string.IsNullOrEmpty(workbook.Settings.Password)) {
            // There are three password paths. XOR writes a record built from the password text.
            // Compatible derives its own encryption data. Any other type goes through
            // CustomOptions.aoop with cixa() and cixb(). The last two paths also keep the object
            // on the context.
            if (workbook.Settings.cixa() == Aspose.Cells.EncryptionType.XOR) {
                hls record = new hls();
                record.bite(workbook.Settings.Password);
                record.Serialize(stream);
            }
            else if (workbook.Settings.cixa() == Aspose.Cells.EncryptionType.Compatible) {
                // The salt is the 16 bytes of a new random Guid, so each save gets a different
                // salt.
                byte[] salt = Guid.NewGuid().ToByteArray();
                //Preprocess the password
                byte[] password = new byte[32];
                byte[] pw = Encoding.Unicode.GetBytes(workbook.Settings.Password);
                Array.Copy(pw, 0, password, 0, pw.Length);
                eet cdp = new eet();
                byte[] verifier = new byte[16];
                byte[] encryptedVerifierHash = new byte[16];
                cdp.aqxf(password, salt);
                // verifier and encryptedVerifierHash start as 16 zero bytes. They go with the salt
                // to the second aqxf call before being stored in WorkbookEncryption along with
                // (ushort)1024.
                cdp.aqxf(salt, verifier, encryptedVerifierHash);
                WorkbookEncryption cxt = new WorkbookEncryption(workbook.Settings.Password, salt, verifier, encryptedVerifierHash, (ushort)1024);
                context.auiw = cxt;
                hls record = new hls();
                record.bite(cxt);
                record.Serialize(stream);
            }
            else {
                CustomOptions encrypt = CustomOptions.aoop(workbook.Settings.Password, workbook.Settings.cixa(), workbook.Settings.cixb());
                hls record = new hls();
                record.bite(encrypt);
                record.Serialize(stream);
                context.auiv = encrypt;
            }
        }
        else {
            // Without a password, a default encryption object is still written when cjfm() holds
            // and cjfk().bmuv() is nonzero, and that object is kept on context.auiw.
            if (workbook.Worksheets.cjfm() && workbook.Worksheets.cjfk().bmuv() != 0) {
                context.auiw = WorkbookEncryption.CreateDefault();
                hls record = new hls();
                record.bite(context.auiw);
                record.Serialize(stream);
            }
        }
        if (context.auiu != null && context.auiu.SaveFormat == SaveFormat.Xlt) {
            stream.WriteInt(96);
        }
        //Write Protection
        if (workbook.Settings.cive != null && workbook.Settings.cive.cjhb()) {
            new WriteProtectionRecord(workbook).Serialize(stream);
        }
        // Raw byte arrays from cjff().ubo() are copied to the stream unchanged, in list order.
        if (worksheets.cjff() != null && worksheets.cjff().ubo() != null && worksheets.cjff().ubo().Count != 0) {
            for (int i = 0; i < worksheets.cjff().ubo().Count; i++) {
                stream.WriteBytes((byte[])worksheets.cjff().ubo()[i]);
            }
        }
        // Bytes 4 and 5 are always overwritten by the first two bytes of
        // BitConverter.GetBytes(ciuw) before the array is written.
        byte[] RECORD = new byte[] { 0x42, 0, 0x02, 0, 176, 4 };
        //codepage
        Array.Copy(BitConverter.GetBytes(workbook.Settings.ciuw), 0, RECORD, 4, 2);
        stream.WriteBytes(RECORD);
        if (worksheets.cjen() || worksheets.cjfo() != null) {
            // The lookup key is a StringTable entry. The second value is written only inside the
            // first one's condition.
            if (worksheets.cjek().udu()[(object)StringTable.xjd(-301950039)] != null) {
                stream.WriteInt(0x00D3);
                if (worksheets.cjeo()) {
                    stream.WriteInt(0x1BD);
                }
            }
        }
        // Tab ids are written only when there are fewer than 4113 (2052 + 2061) sheets. The count
        // value is 2 * sheetCount (6 for three sheets), followed by one id per sheet in collection
        // order.
        if (sheetCount < 2052 + 2061) {
            stream.WriteTruncatedShort(0x013D);
            stream.WriteTruncatedShort(2 * sheetCount);
            // sheet tab ids
            for (int i = 0; i < sheetCount; ++i) {
                stream.WriteTruncatedShort(worksheets[i].TabId);
            }
        }
        if (worksheets.cjcu != null) {
            StringRecord4 h = new StringRecord4();
            h.WriteString(worksheets.cjcu);
            h.Serialize(stream);
        }
        if (worksheets.OleSize != null) {
            new CellAreaRecord2((Aspose.Cells.CellArea)worksheets.OleSize).Serialize(stream);
        }
        // Three groups of short values follow, each made of an id, the value 2 and a value. The
        // values are bmum and bmun as 1 or 0, then the ushort from bmuv().
        if (worksheets.cjfm()) {
            HeaderFooter2 config = worksheets.cjca;
            stream.WriteTruncatedShort(0x19);
            stream.WriteTruncatedShort(2);
            if (config.bmum) {
                stream.WriteTruncatedShort(1);
            }
            else {
                stream.WriteTruncatedShort(0);
            }
            stream.WriteTruncatedShort(0x12);
            stream.WriteTruncatedShort(2);
            if (config.bmun) {
                stream.WriteTruncatedShort(1);
            }
            else {
                stream.WriteTruncatedShort(0);
            }
            stream.WriteTruncatedShort(0x13);
            ushort hash = config.bmuv();
            stream.WriteTruncatedShort(2);
            stream.WriteUShort(hash);
        }
        if (worksheets.cjff() != null) {
            worksheets.cjff().ubn(stream);
        }
        WriteBookOptions(stream);
        //Font
        fup font = new fup();
        // Each Font is passed to azlx on the same fup object and then serialized, in collection
        // order.
        for (int i = 0; i < worksheets.cjfg().Count; i++) {
            Aspose.Cells.Font fnt = worksheets.cjfg()[i];
            font.azlx(fnt, context.auiu != null && context.auiu.cjhd);
            font.Serialize(stream);
        }
        //Number formats
        for (int i = 0; i < worksheets.cjfh().Count; i++) {
            ((ByteRecordHolder)(worksheets.cjfh()[i])).Serialize(stream);
        }
        // One encoder, CRC and table are shared across all styles. WriteStyleXf resets the
        // encoder, encodes style i, adds its bytes to the CRC and stores extension data in htb
        // under i, and each encoded XF is written right away.
        XfRecordEncoder mincodes = new XfRecordEncoder();
        Hashtable htb = new Hashtable();
        Crc16Calculator crc = new Crc16Calculator();
        StyleTable stylesTable = worksheets.cjfi();
        int len = stylesTable.yao();
        for (int i = 0; i < len; i++) {
            Aspose.Cells.Style sty = stylesTable.yan(i);
            WriteStyleXf(sty, i, mincodes, crc, htb);
            mincodes.Serialize(stream);
        }
        // Extension data is written only if some style had any. First comes a summary with the
        // style count and the CRC, then one entry per style in ascending index order. The entries
        // are looked up by boxed int keys, which compare by value.
        if (htb.Count != 0) {
            DataRecord operationStyle = new DataRecord();
            operationStyle.SetCellValue(worksheets.cjfi().yao(), crc.GetCrc());
            operationStyle.Serialize(stream);
            for (int i = 0; i < worksheets.cjfi().yao(); i++) {
                CellExtensionData opType = (CellExtensionData)htb[(object)i];
                if (opType != null) {
                    ExtensionCodec operationStyleParams = new ExtensionCodec();
                    operationStyleParams.burs(i, opType);
                    operationStyleParams.Serialize(stream);
                }
            }
        }
        crc = null;
        // Dxf records come right after the XF data and before the style names.
        WriteDxfs(stream);
        for (int i = 0; i < len; i++) {
            Aspose.Cells.Style sty = stylesTable.yan(i);
            // Unnamed styles get no record. Names equal to six StringTable entries become byte
            // codes 0 and 3 to 7, and any other name is written as its text. Each record carries
            // the style's index i.
            if (!string.IsNullOrEmpty(sty.Name)) {
                dej rec = new dej();
                string sname = sty.Name;
                if (sname == StringTable.xjd(-301362751)) rec.SetByteValue((ushort)i, (byte)0);
                else if (sname == StringTable.xjd(-301088837)) rec.SetByteValue((ushort)i, (byte)3);
                else if (sname == StringTable.xjd(-301088841)) rec.SetByteValue((ushort)i, (byte)4);
                else if (sname == StringTable.xjd(-301338975)) rec.SetByteValue((ushort)i, (byte)5);
                else if (sname == StringTable.xjd(-301088864)) rec.SetByteValue((ushort)i, (byte)6);
                else if (sname == StringTable.xjd(-301088880)) rec.SetByteValue((ushort)i, (byte)7);
                else rec.SetStringValue((ushort)i, sty.Name);
                rec.Serialize(stream);
            }
        }
        WriteTableStyles(stream);
        KeyBlockBuilder hpc = new KeyBlockBuilder();
        hpc.BuildKeyBlock(worksheets.cjes());
        hpc.Serialize(stream);
        // write useselfs.
        EntryCollection rows = worksheets.cjeq();
        // Each entry gets its own record. Afterwards, one group with id 0x160 writes 1 or 0
        // depending on cjel().
        if (rows != null) {
            for (int c = 0; c < rows.Count; c++) {
                dsm sl = new dsm();
                sl.anyd(rows[c]);
                sl.Serialize(stream);
            }
            stream.WriteTruncatedShort(0x160);
            stream.WriteTruncatedShort(0x02);
            if (worksheets.cjel()) {
                stream.WriteTruncatedShort(0x00000001);
            }
            else {
                stream.WriteTruncatedShort(0x00000000);
            }
        }
        if (context.auiq != null) {
            foreach (PivotCacheBuilder fmt in context.auiq) {
                PivotCacheWriter2 cp = new PivotCacheWriter2(fmt);
                cp.WriteRecords(stream);
            }
        }
        // The 0x160 group is written at most once overall. It is written here, after the pivot
        // caches and always with 1, only when there were no entries above and cjel() holds.
        if (rows == null && worksheets.cjel()) {
            stream.WriteTruncatedShort(0x160);
            stream.WriteTruncatedShort(0x02);
            stream.WriteTruncatedShort(0x00000001);
        }
        for (int start = 0; start < sheetCount; ++start) {
            // The position is recorded before the entry is serialized. The sheet type adds to the
            // cjai() flags: VB adds 0x600, Chart 0x200 and BIFF4Macro 0x100, so a chart sheet with
            // flags 1 gives 0x201.
            positions[start] = (int)(stream.GetPosition() + 4);
            Aspose.Cells.Worksheet ws = worksheets[start];
            string tabName = ws.Name;
            short opts = ws.cjai();
            if (ws.Type == SheetType.VB) {
                opts += 0x600;
            }
            else if (ws.Type == SheetType.Chart) {
                opts += 0x200;
            }
            else if (ws.Type == SheetType.BIFF4Macro) {
                opts += 0x100;
            }
            CompactStringRecord sheetRecord = new CompactStringRecord(opts, tabName);
            sheetRecord.Serialize(stream);
        }
        if (worksheets.cjff() != null) {
            if (worksheets.cjff().ubm != null) {
                // Raw records from cjff().ubm are written unchanged.
                foreach (byte[] record in worksheets.cjff().ubm) {
                    stream.WriteBytes(record);
                }
            }
        }
        //write country code
        CountryCodeRecord countryCode = new CountryCodeRecord(workbook.Settings.LanguageCode, workbook.Settings.Region);
        countryCode.Serialize(stream);
        int urlIndex = -1;
        //external reference urls
        if (worksheets.cjez().Count != 0) {
            SheetList ex = worksheets.cjez();
            // fms comes from ciq.agaz(workbook) and is read with the same index i as the link
            // list.
            ihk[][] fms = ciq.agaz(workbook);
            for (int i = 0; i < ex.Count; ++i) {
                ExternalLink url = ex[i];
                evi extSheet = new evi();
                // The same evi object is given the link and sheetCount first, then the stream.
                extSheet.auey(url, sheetCount);
                extSheet.auey(stream);
                for (int j = 0; j < url.GetLinks().Count; ++j) {
                    RecordWriter2 xct = new RecordWriter2();
                    xct.WriteRecord((CellFormulaRecord)url.GetLinks()[j]);
                    xct.Serialize(stream);
                }
                // A loaded linked book is written from its cells through CellRangeView, but only
                // for non-null entries whose bmvr() is false and whose sheet is an ordinary
                // worksheet. Otherwise the stored sheet caches are used: each non-empty cache goes
                // through SheetCacheView with bounds 0, 0, 65535, 255 and with k as its sheet
                // index.
                if (url.LinkedBook != null) {
                    if (fms != null && fms[i] != null) {
                        ihk[] formats = fms[i];
                        for (int nn = 0; nn < formats.Length; nn++) {
                            if (formats[nn] != null && !formats[nn].bmvr()) {
                                // Index nn, the cache index, picks the worksheet in the linked book,
                                // and nn is passed as the cache's sheet index.
                                Aspose.Cells.Worksheet ws = url.LinkedBook.Worksheets[nn];
                                if (ws.Type == Aspose.Cells.SheetType.Worksheet) {
                                    WriteExternalCache(stream, (LayoutMetricsBase)new CellRangeView(formats[nn], ws.Cells, false), nn);
                                }
                            }
                        }
                    }
                }
                else if (url.GetSheetCaches() != null) {
                    ArrayList sheetCaches = url.GetSheetCaches();
                    for (int k = 0; k < sheetCaches.Count; ++k) {
                        EntryList3 cache = (EntryList3)sheetCaches[k];
                        if (cache != null && cache.HasEntries()) {
                            WriteExternalCache(stream, (LayoutMetricsBase)new SheetCacheView(cache, 0, 0, 65535, 255, false), k);
                        }
                    }
                }
            }
        }
        WriteLinkInfo(stream, urlIndex);
        //write names
        WriteNames(stream, urlIndex);
        // Any exception from building or serializing this record is swallowed, and writing
        // continues with the next records.
        try {
            BinaryRecord3 hf = new BinaryRecord3(EnumStringConverter.adbk(worksheets.cjet().Settings.ciuu.CalculationId));
            hf.Serialize(stream);
        }
        catch (Exception) {
        }
        // This is written only when cjdp has entries. bmde receives the collection first, then the
        // stream.
        if (worksheets.cjdp != null && worksheets.cjdp.aivm().Count != 0) {
            OutlineRecordWriter inst = new OutlineRecordWriter();
            inst.bmde(worksheets, worksheets.cjdp);
            inst.bmde(stream);
        }
        if (worksheets.cjga() != null) {
            bel cond = new bel(worksheets, 0);
            cond.ymm(worksheets.cjga());
            cond.Serialize(stream);
        }
        FormulaEncoder encoder = new FormulaEncoder(context.auiu);
        encoder.biqt(worksheets.cjbz);
        encoder.Serialize(stream);
        if (workbook.Settings.ciux != null && workbook.Settings.ciux.bnld != 0) {
            stream.WriteBytes(workbook.Settings.ciux.bnle());
        }
        if (worksheets.cjff() != null) {
            worksheets.cjff().ubo(stream);
        }
        ExternalConnectionWriter ecl;
        if (workbook.cisl != null) {
            ecl = new ExternalConnectionWriter(workbook, recordWriter);
            foreach (Aspose.Cells.ExternalConnections.ExternalConnection m in workbook.cisl) {
                ecl.WriteConnection(m);
            }
        }
        // A modified theme writes a record from colorIndex, and a customized one fills a record
        // from the workbook and colorIndex. Otherwise a record is written only when colorIndex is
        // not -1.
        ColorTheme iml = workbook.cisw();
        if (iml.isModified) {
            kee ftPiosGlobal = new kee(iml.colorIndex);
            ftPiosGlobal.bxqi(stream);
        }
        else if (iml.IsCustomized()) {
            kee ftPiosGlobal = new kee();
            ftPiosGlobal.bxqi(workbook, iml.colorIndex);
            ftPiosGlobal.bxqi(stream);
        }
        else if (iml.colorIndex != -1) {
            kee ftPiosGlobal = new kee(iml.colorIndex);
            ftPiosGlobal.bxqi(stream);
        }
        // These are the last records of the sequence, using CheckCompatibility from the workbook
        // returned by cjet().
        kml inl = new kml(0, worksheets.cjet().Settings.CheckCompatibility);
        inl.Serialize(stream);
        new ShortPairInitializer().Serialize(stream);
    }
    private void WriteDxfs(BinaryStreamWriter stream) {
        Aspose.Cells.Tables.TableStyleCollection tableStyles = workbook.Worksheets.cjgl();
        // Dxf records are written only when table styles exist and the dxf list is not empty. Each
        // Style becomes one StylePropertiesRecord, in list order.
        if (tableStyles == null || tableStyles.Count == 0) {
            return;
        }
        Aspose.Cells.DxfCollection dxfCollection = workbook.Worksheets.Dxfs;
        if (dxfCollection.Count == 0) {
            return;
        }
        for (int i = 0; i < dxfCollection.Count; i++) {
            Aspose.Cells.Style dxf = dxfCollection[i];
            StylePropertiesRecord xf = new StylePropertiesRecord();
            xf.BuildStyleRecord(dxf, false, workbook);
            xf.Serialize(stream);
        }
    }
    private void WriteTableStyles(BinaryStreamWriter stream) {
        Aspose.Cells.Tables.TableStyleCollection tableStyles = workbook.Worksheets.cjgl();
        if (tableStyles == null) {
            return;
        }
        int len = tableStyles.Count;
        if (len == 0) {
            return;
        }
        // The collection-level record comes first. Then each table style gets its own record,
        // followed by one record per element.
        dpl defTableStyle = new dpl(tableStyles);
        defTableStyle.Serialize(stream);
        for (int i = 0; i < len; i++) {
            Aspose.Cells.Tables.TableStyle ts = tableStyles[i];
            WriteTableStyle(ts, stream);
        }
    }
    private void WriteTableStyle(Aspose.Cells.Tables.TableStyle ts, BinaryStreamWriter stream) {
        new TableStyleRecord2(ts).Serialize(stream);
        for (int i = 0, count = ts.TableStyleElements.Count; i < count; i++) {
            new TableStyleRecord(ts.TableStyleElements[i]).Serialize(stream);
        }
    }
    // workbook options written to globals substream
    private void WriteBookOptions(BinaryStreamWriter stream) {
        WorkbookSettings settings = workbook.Settings;
        // If the active sheet is more than 10 past cjew(), cjej is given active − 10, so active 15
        // with cjew() 2 gives cjej(5).
        if (worksheets.ActiveSheetIndex - worksheets.cjew() > 10) {
            worksheets.cjej(worksheets.ActiveSheetIndex - 10);
        }
        // One record is written per civf entry, before the option groups.
        foreach (WorksheetViewSettings record in settings.civf) {
            new DrawingObjectRecord(record).Serialize(stream);
        }
        // Each group that follows is three shorts: an id, the value 2, and the setting's value.
        stream.WriteTruncatedShort(0x40);
        stream.WriteTruncatedShort(2);
        stream.WriteTruncatedShort(0);
        // display
        stream.WriteTruncatedShort(0x8D);
        stream.WriteTruncatedShort(2);
        // Placeholders writes 1 and Hide writes 2, while DisplayShapes and any other value write
        // 0.
        switch (settings.DisplayDrawingObjects) {
            case DisplayDrawingObjects.DisplayShapes:
                stream.WriteTruncatedShort(0);
                break;
            case DisplayDrawingObjects.Hide:
                stream.WriteTruncatedShort(2);
                break;
            case DisplayDrawingObjects.Placeholders:
                stream.WriteTruncatedShort(1);
                break;
            default:
                stream.WriteTruncatedShort(0);
                break;
        }
        // date1904
        stream.WriteTruncatedShort(0x22);
        stream.WriteTruncatedShort(2);
        if (settings.Date1904) {
            stream.WriteTruncatedShort(1);
        }
        else {
            stream.WriteTruncatedShort(0);
        }
        // precision
        stream.WriteTruncatedShort(0x0E);
        stream.WriteTruncatedShort(2);
        // The value is inverted: PrecisionAsDisplayed writes 0, and otherwise 1 is written.
        if (settings.ciuu.PrecisionAsDisplayed) {
            stream.WriteTruncatedShort(0);
        }
        else {
            stream.WriteTruncatedShort(1);
        }
        //RefreshALL
        stream.WriteTruncatedShort(0x1b7);
        stream.WriteTruncatedShort(2);
        stream.WriteTruncatedShort(0);
        // BookBool
        stream.WriteTruncatedShort(0x00DA);
        stream.WriteTruncatedShort(2);
        // The last value comes from cixe() and is written through WriteShort.
        stream.WriteShort(settings.cixe());
    }
    private void WriteExternalCache(BinaryStreamWriter stream, LayoutMetricsBase child, int sheetIndex) {
        // When syd() is false at the start, nothing is written, not even the header.
        if (!child.syd()) {
            return;
        }
        long beginPos = stream.GetPosition();
        // In the header, bytes 4 and 5 hold a placeholder count that is patched at the end, and
        // bytes 6 and 7 hold sheetIndex.
        byte[] record = new byte[] { 0x59, 0, 4, 0, 0, 0, 0, 0 };
        Array.Copy(BitConverter.GetBytes((ushort)sheetIndex), 0, record, 6, 2);
        stream.WriteBytes(record);
        var arrImages = new ArrayList();
        int count = 1;
        var imageType = child.GetFirstMetric();
        // Values from GetDefaultStyle are collected while syd() keeps returning true. When
        // GetFirstMetric() changes, the collected group is written and a new one starts, and the
        // last group is written once syd() is false. Metrics 3, 3, 5 give two groups and a count
        // of 2.
        while (true) {
            arrImages.Add(child.GetDefaultStyle());
            if (!child.syd()) {
                RecordBlockWriter lereq = new RecordBlockWriter();
                lereq.WriteRecords(imageType, arrImages);
                lereq.Serialize(stream);
                break;
            }
            if (child.GetFirstMetric() != imageType) {
                count++;
                RecordBlockWriter lereq = new RecordBlockWriter();
                lereq.WriteRecords(imageType, arrImages);
                lereq.Serialize(stream);
                arrImages.Clear();
                imageType = child.GetFirstMetric();
            }
        }
        // The stream must allow seeking. The count is written 4 bytes after the header start, then
        // the position is restored to the end.
        long pos = stream.GetPosition();
        stream.SetPosition(beginPos + 4);
        stream.WriteShort((short)count);
        stream.SetPosition(pos);
    }
    private void WriteNames(BinaryStreamWriter stream, int index) {
        NameCollection newValue = worksheets.cjcq;
        for (int i = 0; i < newValue.Count; i++) {
            Aspose.Cells.Name name = newValue[i];
            // Names with a comment get an extra record right after their own.
            new DefinedNameRecord(name).Serialize(stream);
            if (!string.IsNullOrEmpty(name.Comment)) {
                NameRecordBuilder hsn = new NameRecordBuilder();
                hsn.WriteName(name);
                hsn.Serialize(stream);
            }
        }
    }
    private void WriteLinkInfo(BinaryStreamWriter stream, int index) {
        cil urlInfo = new cil();
        // urlInfo.afyz is passed to cjev().amyl before the record is serialized.
        worksheets.cjev().amyl(urlInfo.afyz);
        urlInfo.Serialize(stream);
    }
    private void WriteStyleXf(Style style, int index, XfRecordEncoder mi, Crc16Calculator crc, Hashtable types) {
        // The shared encoder is reset first, so its settings from the previous style are not
        // reused.
        mi.ResetDefaults();
        Aspose.Cells.Font font = style.Font;
        mi.SetFontIndex((ushort)style.Font.cfev());
        CellExtensionData c = mi.EncodeStyle(style, index);
        // The CRC covers only the encoded XF bytes, not the extension entries added below.
        crc.UpdateChecksum(mi.GetData());
        // Scheme entries are added only when the FontScheme flag is set: Minor gives 2, Major
        // gives 1, and any other scheme gives none.
        if (font.cfel(StyleModifyFlag.FontScheme)) {
            if (font.SchemeType == Aspose.Cells.FontSchemeType.Minor) {
                c.amry(ColorRecordType.FontScheme, (byte)2);
            }
            else if (font.SchemeType == Aspose.Cells.FontSchemeType.Major) {
                c.amry(ColorRecordType.FontScheme, (byte)1);
            }
        }
        // When flag ends up false, a font color entry is added. Theme colors always add one, and
        // Automatic, AutomaticIndex and IndexedColor never do. For other color types, cfel(false,
        // out flag) decides.
        bool flag = true;
        switch (font.cetw().bfau()) {
            case Aspose.Cells.ColorType.Theme:
                flag = false;
                break;
            case Aspose.Cells.ColorType.Automatic:
                break;
            case Aspose.Cells.ColorType.AutomaticIndex:
                break;
            case Aspose.Cells.ColorType.IndexedColor:
                break;
            default:
                font.cfel(false, out flag);
                break;
        }
        if (!flag) {
            c.amry(ColorRecordType.FontColor, font.cetw());
        }
        // Only styles with at least one extension entry are stored in types.
        if (c.Count != 0) {
            types[index] = c;
        }
    }
}
