/*
 * Reads the segments of one style sheet record and spreads their contents over the style sheet's
 * sections. Execute2 walks the segment list in order and sends each segment, by its section kind,
 * to a Read method. Most of those methods build a formula record reader for one section, run it in
 * the default mode and append it to the shared items list. For version 5 and older, list-style
 * segments carry several packed sub-records, which are cut out using a trailer of offsets and sent
 * on by numeric type through DispatchBytes. For newer versions, char, para and tab lists instead
 * gather their entries from other segments through RecordPruner.
 */
using System;
using Aspose.Diagram;
using System.Drawing;

namespace Aspose.Diagram {
internal sealed class RecordDispatcher : ExecutableStep {
    ShapeList4 shapes;
    Aspose.Diagram.StyleSheet styleSheet;
    DocumentContext2 context;
    /// <summary>
    /// Built in the constructor from the context's resources. ReadConnectionRecord loads string
    /// references into it, and ReadConnectionWithName hands it to its readers, so it is shared by
    /// all segments of this record.
    /// </summary>
    StyleCollection2 styles;
    /// <summary>
    /// Name collection built once from the full segment list and the file version. It is passed to
    /// the misc, para and connection readers.
    /// </summary>
    LocalizedNameCollection names;
    /// <summary>
    /// Caller-supplied list that collects the readers run here. Segments handled through a plain
    /// Execute call (print props, page props and foreign data) and the style sheet header add
    /// nothing to it.
    /// </summary>
    ItemList2 items;
    Aspose.Diagram.Diagram diagram;

    /// <summary>
    /// The base step is tied to the style sheet's owner. The styles and names collections are
    /// created only here, so every segment read by this dispatcher works with the same two
    /// instances.
    /// </summary>
    public RecordDispatcher(Aspose.Diagram.StyleSheet styleSheet, ShapeList4 shapes, DocumentContext2 context, ItemList2 items, Aspose.Diagram.Diagram diagram) : 
        base(styleSheet.GetOwner()) {
        this.styleSheet = styleSheet;
        this.shapes = shapes;
        this.context = context;
        this.styles = new StyleCollection2(context.GetResources());
        this.names = new LocalizedNameCollection(this.shapes, context.GetVersion());
        this.items = items;
        this.diagram = diagram;
    }

    /// <summary>
    /// No setup is needed, because all the work happens in Execute2.
    /// </summary>
    protected override void Initialize() {}

    /// <summary>
    /// Segments are handled strictly in list order, so later segments find the style sheet as
    /// earlier ones left it. Kinds not named in the switch are skipped here, and the list handlers
    /// below pick out Char, Para and Tab segments themselves.
    /// </summary>
    protected override void Execute2() {
        for (int i = 0; i < this.shapes.Count; i++) {
            BlockSegment segment = this.shapes[i];
            switch (segment.GetChunkObject()) {
            // Tab lists get the position because ReadFollowingTabs inspects the segment right
            // after this one.
            case VisioSectionType.TabsList:
                this.ReadFollowingTabs(segment, i);
                break;

            case VisioSectionType.ParaList:
                this.ReadParaList(segment);
                break;

            case VisioSectionType.CharList:
                this.ReadCharList(segment);
                break;

            case VisioSectionType.StyleSheet:
                this.ReadStyleSheet(segment);
                break;

            case VisioSectionType.VersionFour:
                this.ReadVersionFour(segment);
                break;

            case VisioSectionType.ConnectionWithName:
                this.ReadConnectionWithName(segment);
                break;

            case VisioSectionType.Connection:
                this.ReadConnection(segment);
                break;

            case VisioSectionType.Line:
                this.ReadLine(segment);
                break;

            case VisioSectionType.Fill:
                this.ReadFill(segment);
                break;

            case VisioSectionType.Event:
                this.ReadEvent(segment);
                break;

            case VisioSectionType.StyleProp:
                this.ReadStyleProp(segment);
                break;

            case VisioSectionType.TextBlock:
                this.ReadTextBlock(segment);
                break;

            case VisioSectionType.Protection:
                this.ReadProtection(segment);
                break;

            case VisioSectionType.Help:
                this.ReadHelp(segment);
                break;

            case VisioSectionType.Misc:
                this.ReadMisc(segment);
                break;

            case VisioSectionType.PageProps:
                this.ReadPageProps(segment);
                break;

            case VisioSectionType.RulerGrid:
                this.ReadRulerGrid(segment);
                break;

            case VisioSectionType.Image:
                this.ReadImage(segment);
                break;

            case VisioSectionType.Group:
                this.ReadGroup(segment);
                break;

            case VisioSectionType.Layout:
                this.ReadLayout(segment);
                break;

            case VisioSectionType.PageLayout:
                this.ReadPageLayout(segment);
                break;

            case VisioSectionType.Foreign:
                this.ReadForeign(segment);
                break;

            case VisioSectionType.ForeignData:
                this.ReadForeignData(segment);
                break;

            case VisioSectionType.StringRefs:
                this.ReadConnectionRecord(segment, i);
                break;

            case VisioSectionType.LayerMem:
                this.ReadLayerMembership(segment);
                break;

            case VisioSectionType.PrintProps:
                this.ReadPrintProps(segment);
                break;
            }
        }
    }

    /// <summary>
    /// Data shorter than 42 bytes holds the three style ids as 16-bit values at offsets 10, 12 and
    /// 14, but only files of version 5 or older are read that way, so a short record from a newer
    /// file sets only the ID. Longer data holds 32-bit ids: fill at offset 34 is always read, line
    /// at 42 needs 46 bytes and text at 50 needs 54. For example, 50 bytes of data set the line and
    /// fill styles but leave the text style as it was.
    /// </summary>
    public void ReadStyleSheet(BlockSegment segment) {
        this.styleSheet.ID = segment.GetHeader().GetId();
        if (segment.GetData().Length < 42) {
            if (this.context.GetVersion() <= 5) {
                this.styleSheet.SetLineStyle((int) BinaryConverter.ReadInt16(segment.GetData(), 10));
                this.styleSheet.SetFillStyle((int) BinaryConverter.ReadInt16(segment.GetData(), 12));
                this.styleSheet.SetTextStyle((int) BinaryConverter.ReadInt16(segment.GetData(), 14));
            }
        }
        else {
            if (segment.GetData().Length >= 46) {
                this.styleSheet.SetLineStyle(BinaryConverter.ReadInt32(segment.GetData(), 42));
            }
            this.styleSheet.SetFillStyle(BinaryConverter.ReadInt32(segment.GetData(), 34));
            if (segment.GetData().Length >= 54) {
                this.styleSheet.SetTextStyle(BinaryConverter.ReadInt32(segment.GetData(), 50));
            }
        }
    }

    /// <summary>
    /// Print and page properties are written through a one-off Execute call, and their writers are
    /// not kept in items.
    /// </summary>
    public void ReadPrintProps(BlockSegment segment) {
        new PrintPropsWriter(this.context, this.styleSheet.GetPrintProps(), segment).Execute();
    }

    public void ReadPageProps(BlockSegment segment) {
        new PagePropsWriter(this.context, this.styleSheet.GetPageProps(), segment).Execute();
    }

    /// <summary>
    /// Old files (version 5 or less) pack several sub-records into one segment. The last four bytes
    /// hold a 16-bit entry count and a 16-bit data end. Above them sit 4-byte directory entries,
    /// read backwards, each holding a 16-bit type and a 16-bit start offset. Newer files hand the
    /// whole segment to StyleRecordReader instead.
    /// </summary>
    public void ReadVersionFour(BlockSegment segment) {
        if (this.context.GetVersion() <= 5) {
            int length = segment.GetData().Length;
            short count = BinaryConverter.ReadInt16(segment.GetData(), length - 4);
            short dataEnd = BinaryConverter.ReadInt16(segment.GetData(), length - 2);
            // An empty directory leaves nothing to dispatch. A negative count also dispatches
            // nothing, because the loop below then does not run.
            if (count == 0) {
                return;
            }
            // The trailer plus one 4-byte entry per record must fit in the data. For example, a
            // count of 2 needs at least 12 bytes.
            int minLength = 4 + count * 4;
            if (length < minLength) {
                return;
            }
            for (int j = 0; j < count; j++) {
                // Entries count down from the trailer. With 40 bytes of data, entry 0 sits at
                // offset 32 (type at 32, start at 34) and entry 1 at offset 28 (start at 30).
                int entryOffset = length - 4 - (j + 1) * 4;
                int recordType = BinaryConverter.ReadInt16(segment.GetData(), entryOffset);
                int start = BinaryConverter.ReadInt16(segment.GetData(), entryOffset + 2);
                // Starts are aligned up to a multiple of 4, so a stored start of 6 becomes 8 while
                // a start of 20 stays 20.
                int remainder = start % 4;
                if (remainder != 0) {
                    start += 4 - remainder;
                }
                int end;
                // A record ends at the following entry's start as stored, without alignment, and
                // the last record ends at the data end from the trailer.
                if (j == count - 1) {
                    end = (int) dataEnd;
                }
                else {
                    int nextOffset = length - 4 - (j + 2) * 4;
                    end = BinaryConverter.ReadInt16(segment.GetData(), nextOffset + 2);
                }
                // A start past the data end, an empty or reversed range, or an end past the buffer
                // stops the whole walk, so later entries are dropped as well. For example, a start
                // of 8 with an end of 20 passes and copies 12 bytes.
                if (start > dataEnd || start >= end || end > length) {
                    break;
                }
                int size = end - start;
                byte[] buffer = new byte[size];
                Array.Copy(segment.GetData(), start, buffer, 0, size);
                // Each sub-record gets its own buffer, so its reader sees offsets counted from
                // zero.
                this.DispatchBytes(recordType, buffer);
            }
        }
        else {
            // This reader also receives the items list itself before it is appended to that list.
            StyleRecordReader reader = new StyleRecordReader(this.context, this.styleSheet, segment, this.items);
            reader.ProcessMode(ExecutionMode.Default);
            this.items.Add(reader);
        }
    }

    /// <summary>
    /// The section readers below share one pattern: build a reader bound to one style sheet
    /// section, run it in the default mode, then keep it in items. If ProcessMode throws, the
    /// reader is never added.
    /// </summary>
    public void ReadLine(BlockSegment segment) {
        FormulaRecordReader reader = new LineFormatRecord(this.context, this.styleSheet.Line, segment);
        reader.ProcessMode(ExecutionMode.Default);
        this.items.Add(reader);
    }

    public void ReadFill(BlockSegment segment) {
        // Unlike the other segment readers, the fill reader is given the raw data bytes rather
        // than the segment.
        FormulaRecordReader reader = new FillWriter2(this.context, this.styleSheet.Fill, segment.GetData());
        reader.ProcessMode(ExecutionMode.Default);
        this.items.Add(reader);
    }

    public void ReadEvent(BlockSegment segment) {
        FormulaRecordReader reader = new EventSectionRecord(this.context, this.styleSheet.Event, segment);
        reader.ProcessMode(ExecutionMode.Default);
        this.items.Add(reader);
    }

    public void ReadLayerMembership(BlockSegment segment) {
        FormulaRecordReader reader = new LayerMemberSerializer(this.context, this.styleSheet.GetLayerMem(), segment);
        reader.ProcessMode(ExecutionMode.Default);
        this.items.Add(reader);
    }

    public void ReadStyleProp(BlockSegment segment) {
        FormulaRecordReader reader = new StylePropReader(this.context, this.styleSheet.StyleProp, segment);
        reader.ProcessMode(ExecutionMode.Default);
        this.items.Add(reader);
    }

    public void ReadTextBlock(BlockSegment segment) {
        FormulaRecordReader reader = new TextBlockSection(this.context, this.styleSheet.TextBlock, segment);
        reader.ProcessMode(ExecutionMode.Default);
        this.items.Add(reader);
    }

    public void ReadProtection(BlockSegment segment) {
        FormulaRecordReader reader = new ProtectionReader(this.context, this.styleSheet.Protection, segment);
        reader.ProcessMode(ExecutionMode.Default);
        this.items.Add(reader);
    }

    public void ReadHelp(BlockSegment segment) {
        FormulaRecordReader reader = new HelpReader(this.context, this.styleSheet.Help, segment);
        reader.ProcessMode(ExecutionMode.Default);
        this.items.Add(reader);
    }

    public void ReadMisc(BlockSegment segment) {
        // Misc also receives the shared name collection.
        FormulaRecordReader reader = new MiscDataParser(this.context, this.styleSheet.Misc, segment, this.names);
        reader.ProcessMode(ExecutionMode.Default);
        this.items.Add(reader);
    }

    public void ReadRulerGrid(BlockSegment segment) {
        FormulaRecordReader reader = new RulerGridRecord(this.context, this.styleSheet.RulerGrid, segment);
        reader.ProcessMode(ExecutionMode.Default);
        this.items.Add(reader);
    }

    public void ReadImage(BlockSegment segment) {
        FormulaRecordReader reader = new PictureEffectsMapper(this.context, this.styleSheet.Image, segment);
        reader.ProcessMode(ExecutionMode.Default);
        this.items.Add(reader);
    }

    public void ReadGroup(BlockSegment segment) {
        FormulaRecordReader reader = new ShapeFlagsRecord(this.context, this.styleSheet.Group, segment);
        reader.ProcessMode(ExecutionMode.Default);
        this.items.Add(reader);
    }

    public void ReadLayout(BlockSegment segment) {
        FormulaRecordReader reader = new LayoutFlagsSection(this.context, this.styleSheet.Layout, segment);
        reader.ProcessMode(ExecutionMode.Default);
        this.items.Add(reader);
    }

    public void ReadPageLayout(BlockSegment segment) {
        FormulaRecordReader reader = new PageLayoutReader(this.context, this.styleSheet.PageLayout, segment);
        reader.ProcessMode(ExecutionMode.Default);
        this.items.Add(reader);
    }

    /// <summary>
    /// IX is set to the current count before the reader runs, and the Char is appended afterwards.
    /// IX therefore equals the Char's zero-based position in Chars, as long as nothing else adds to
    /// Chars in between.
    /// </summary>
    public void ReadChar(BlockSegment segment) {
        Aspose.Diagram.Char @char = new Aspose.Diagram.Char(this.styleSheet.GetOwner());
        FormulaRecordReader reader = new CharFormatRecord(this.context, @char, segment, this.diagram);
        @char.IX = this.styleSheet.Chars.Count;
        reader.ProcessMode(ExecutionMode.Default);
        this.styleSheet.Chars.Add(@char);
        this.items.Add(reader);
    }

    /// <summary>
    /// Version 5 and older use the same trailer directory as ReadVersionFour. Newer versions take
    /// Char segments from the segment list, which RecordPruner filters against this list segment,
    /// and read only the ones it selects.
    /// </summary>
    public void ReadCharList(BlockSegment segment) {
        if (this.context.GetVersion() <= 5) {
            int length = segment.GetData().Length;
            short count = BinaryConverter.ReadInt16(segment.GetData(), length - 4);
            short dataEnd = BinaryConverter.ReadInt16(segment.GetData(), length - 2);
            if (count == 0) {
                return;
            }
            int minLength = 4 + count * 4;
            if (length < minLength) {
                return;
            }

            for (int i = 0; i < count; i++) {
                int entryOffset = length - 4 - (i + 1) * 4;
                int recordType = BinaryConverter.ReadInt16(segment.GetData(), entryOffset);
                int start = BinaryConverter.ReadInt16(segment.GetData(), entryOffset + 2);
                int remainder = start % 4;
                if (remainder != 0) {
                    start += 4 - remainder;
                }
                int end;
                if (i == count - 1) {
                    end = (int) dataEnd;
                }
                else {
                    int nextOffset = length - 4 - (i + 2) * 4;
                    end = BinaryConverter.ReadInt16(segment.GetData(), nextOffset + 2);
                }
                if (start > dataEnd || start >= end || end > length) {
                    break;
                }
                int size = end - start;
                byte[] buffer = new byte[size];
                Array.Copy(segment.GetData(), start, buffer, 0, size);
                // Type 148 is the only type that becomes a Char. Buffers of any other type are
                // discarded without ending the walk.
                if (recordType == 148) {
                    Aspose.Diagram.Char @char = new Aspose.Diagram.Char(this.styleSheet.GetOwner());
                    // IX is assigned before the reader runs and the Char is added after it, as in
                    // ReadChar.
                    @char.IX = this.styleSheet.Chars.Count;
                    FormulaRecordReader reader = new CharFormatRecord2(this.context, @char, buffer, this.diagram);
                    reader.ProcessMode(ExecutionMode.Default);
                    this.items.Add(reader);
                    this.styleSheet.Chars.Add(@char);
                }
            }
        }
        else {
            ShapeList4 charShapes = this.shapes.SelectShapesOfKind(VisioSectionType.Char);
            ShapeList4 selected = new ShapeList4();

            if(this.context.GetVersion() < 6)
            {
                this.ReadChar(segment);
                return;
            }

            // RecordPruner fills selected from charShapes using this list segment, and the
            // selected segments are read in the order it produces.
            new RecordPruner(this.styleSheet.GetOwner(), segment, charShapes, selected).Execute();

            foreach(BlockSegment item in selected)
            {
                this.ReadCharItem(item);
            }
        }
    }

    /// <summary>
    /// Uses the same indexing as ReadChar but reads with CharacterUpdater. The Char is appended
    /// only after its reader has processed.
    /// </summary>
    public void ReadCharItem(BlockSegment segment) {
        Aspose.Diagram.Char @char = new Aspose.Diagram.Char(this.styleSheet.GetOwner());
        @char.IX = this.styleSheet.Chars.Count;
        FormulaRecordReader reader = new CharacterUpdater(this.context, @char, segment, this.diagram);
        reader.ProcessMode(ExecutionMode.Default);
        this.items.Add(reader);
        this.styleSheet.Chars.Add(@char);
    }

    /// <summary>
    /// Mirrors ReadCharList. For old versions, sub-records of type 149 become Para entries through
    /// ParagraphMapper with the name collection. Newer versions read the Para segments that
    /// RecordPruner selects.
    /// </summary>
    public void ReadParaList(BlockSegment segment) {
        if (this.context.GetVersion() <= 5) {
            int length = segment.GetData().Length;
            short count = BinaryConverter.ReadInt16(segment.GetData(), length - 4);
            short dataEnd = BinaryConverter.ReadInt16(segment.GetData(), length - 2);
            if (count == 0) {
                return;
            }
            int minLength = 4 + count * 4;
            if (length < minLength) {
                return;
            }
            for (int i = 0; i < count; i++) {
                int entryOffset = length - 4 - (i + 1) * 4;
                int recordType = BinaryConverter.ReadInt16(segment.GetData(), entryOffset);
                int start = BinaryConverter.ReadInt16(segment.GetData(), entryOffset + 2);
                int remainder = start % 4;
                if (remainder != 0) {
                    start += 4 - remainder;
                }
                int end;
                if (i == count - 1) {
                    end = (int) dataEnd;
                }
                else {
                    int nextOffset = length - 4 - (i + 2) * 4;
                    end = BinaryConverter.ReadInt16(segment.GetData(), nextOffset + 2);
                }
                if (start > dataEnd || start >= end || end > length) {
                    break;
                }
                int size = end - start;
                byte[] buffer = new byte[size];
                Array.Copy(segment.GetData(), start, buffer, 0, size);
                // Type 149 is the only type that becomes a Para. Other types are skipped without
                // ending the walk.
                if (recordType == 149) {
                    Aspose.Diagram.Para para = new Aspose.Diagram.Para(this.styleSheet.GetOwner());
                    para.IX = this.styleSheet.Paras.Count;
                    FormulaRecordReader reader = new ParagraphMapper(this.context, para, buffer, this.names);
                    reader.ProcessMode(ExecutionMode.Default);
                    this.items.Add(reader);
                    this.styleSheet.Paras.Add(para);
                }
            }
        }
        else {
            ShapeList4 paraShapes = this.shapes.SelectShapesOfKind(VisioSectionType.Para);
            ShapeList4 selected = new ShapeList4();
            new RecordPruner(this.styleSheet.GetOwner(), segment, paraShapes, selected).Execute();
            foreach(BlockSegment item in selected)
            {
                this.ReadParaItem(item);
            }
        }
    }

    /// <summary>
    /// Para indexes follow the same rule as Char: IX is the count of Paras before this one is
    /// added.
    /// </summary>
    public void ReadParaItem(BlockSegment segment) {
        Aspose.Diagram.Para para = new Aspose.Diagram.Para(this.styleSheet.GetOwner());
        para.IX = this.styleSheet.Paras.Count;
        FormulaRecordReader reader = new ParaRecord(this.context, para, segment, this.names);
        reader.ProcessMode(ExecutionMode.Default);
        this.items.Add(reader);
        this.styleSheet.Paras.Add(para);
    }

    /// <summary>
    /// Tabs are read only when the segment right after the tab list is a Tabs, Tabs2 or Tabs3
    /// segment. A tab list at the end of the segment list, or one followed by any other kind, reads
    /// nothing. When it qualifies, segments of all three tab kinds are gathered and RecordPruner
    /// narrows them using this list segment.
    /// </summary>
    public void ReadFollowingTabs(BlockSegment segment, int index) {
        if (index + 1 >= this.shapes.Count) {
            return;
        }
        VisioSectionType nextKind = this.shapes[index + 1].GetChunkObject();
        if (nextKind == VisioSectionType.Tabs || nextKind == VisioSectionType.Tabs2 || nextKind == VisioSectionType.Tabs3) {
            ShapeList4 allShapes = this.shapes;
            VisioSectionType[] kinds = new VisioSectionType[]
            {
                VisioSectionType.Tabs,
                VisioSectionType.Tabs2,
                VisioSectionType.Tabs3
            };
            ShapeList4 tabShapes = allShapes.SelectShapesOfKinds(kinds);
            ShapeList4 selected = new ShapeList4();
            new RecordPruner(this.styleSheet.GetOwner(), segment, tabShapes, selected).Execute();
            foreach (BlockSegment current in selected) {
                // Each selected segment is passed its own kind, so the segments selected for one
                // list can mix the three tab formats.
                this.ReadTabs(current, current.GetChunkObject());
            }
        }
    }

    /// <summary>
    /// Tabs and Tabs3 share TabStopsRecord, while Tabs2 uses TabStopsSection. The new collection is
    /// added to TabsCollection for any kind, and for a kind other than these three it stays empty
    /// and no reader is kept.
    /// </summary>
    public void ReadTabs(BlockSegment segment, VisioSectionType kind) {
        Aspose.Diagram.TabCollection tabCollection = new Aspose.Diagram.TabCollection(this.styleSheet.GetOwner());
        if (kind == VisioSectionType.Tabs || kind == VisioSectionType.Tabs3) {
            FormulaRecordReader reader = new TabStopsRecord(this.context, tabCollection, segment);
            reader.ProcessMode(ExecutionMode.Default);
            this.items.Add(reader);
        }
        else if (kind == VisioSectionType.Tabs2) {
            FormulaRecordReader reader = new TabStopsSection(this.context, tabCollection, segment);
            reader.ProcessMode(ExecutionMode.Default);
            this.items.Add(reader);
        }
        this.styleSheet.TabsCollection.Add(tabCollection);
    }

    /// <summary>
    /// Both connection readers create a fresh Connection and append it after processing. The named
    /// variant also receives the styles collection that ReadConnectionRecord loads into.
    /// </summary>
    public void ReadConnection(BlockSegment segment) {
        Aspose.Diagram.Connection connection = new Aspose.Diagram.Connection(this.styleSheet.GetOwner());
        FormulaRecordReader reader = new ConnectionSheet(this.context, connection, segment, this.names);
        reader.ProcessMode(ExecutionMode.Default);
        this.items.Add(reader);
        this.styleSheet.Connections.Add(connection);
    }

    public void ReadConnectionWithName(BlockSegment segment) {
        Aspose.Diagram.Connection connection = new Aspose.Diagram.Connection(this.styleSheet.GetOwner());
        FormulaRecordReader reader = new ConnectionBuilder(this.context, connection, segment, this.styles, this.names);
        reader.ProcessMode(ExecutionMode.Default);
        this.items.Add(reader);
        this.styleSheet.Connections.Add(connection);
    }

    public void ReadForeign(BlockSegment segment) {
        FormulaRecordReader reader = new ForeignImageWriter2(this.context, this.styleSheet.Foreign, segment);
        reader.ProcessMode(ExecutionMode.Default);
        this.items.Add(reader);
    }

    /// <summary>
    /// Foreign data is read with the full segment list through a plain Execute call, so no reader
    /// is kept in items.
    /// </summary>
    public void ReadForeignData(BlockSegment segment) {
        new ForeignDataReader(this.styleSheet.ForeignData, segment, this.shapes).Execute();
    }

    /// <summary>
    /// String reference segments are ignored for version 5 files. For other versions they are
    /// loaded into the shared styles collection, with the file version passed through.
    /// </summary>
    public void ReadConnectionRecord(BlockSegment segment, int index) {
        if (this.context.GetVersion() == 5) {
            return;
        }
        this.styles.LoadReplacing(segment, true, this.context.GetVersion());
    }

    /// <summary>
    /// Maps a sub-record type from the old-format directory to its byte reader: 147 to style props,
    /// 133 to line, 134 to fill, 135 to text block, 160 to protection, 164 to misc, 167 to layer
    /// membership, 163 to help and 132 to event. Any other type is ignored.
    /// </summary>
    public void DispatchBytes(int recordType, byte[] data) {
        if (recordType == 147) {
            this.ReadStylePropBytes(data);
            return;
        }
        if (recordType == 133) {
            this.ReadLineBytes(data);
            return;
        }
        if (recordType == 134) {
            this.ReadFillBytes(data);
            return;
        }
        if (recordType == 135) {
            this.ReadTextBlockBytes(data);
            return;
        }
        if (recordType == 160) {
            this.ReadProtectionBytes(data);
            return;
        }
        if (recordType == 164) {
            this.ReadMiscBytes(data);
            return;
        }
        if (recordType == 167) {
            this.ReadLayerBytes(data);
            return;
        }
        if (recordType == 163) {
            this.ReadHelpBytes(data);
            return;
        }
        if (recordType == 132) {
            this.ReadEventBytes(data);
        }
    }

    /// <summary>
    /// The byte readers mirror the segment readers above but take a copied sub-record buffer. They
    /// write into the same style sheet sections and are kept in items in the same way.
    /// </summary>
    public void ReadLineBytes(byte[] data) {
        FormulaRecordReader reader = new LineStyleApplier(this.context, this.styleSheet.Line, data);
        reader.ProcessMode(ExecutionMode.Default);
        this.items.Add(reader);
    }

    public void ReadFillBytes(byte[] data) {
        FormulaRecordReader reader = new FillStyleRecord(this.context, this.styleSheet.Fill, data);
        reader.ProcessMode(ExecutionMode.Default);
        this.items.Add(reader);
    }

    public void ReadTextBlockBytes(byte[] data) {
        FormulaRecordReader reader = new TextBlockRecord3(this.context, this.styleSheet.TextBlock, data);
        reader.ProcessMode(ExecutionMode.Default);
        this.items.Add(reader);
    }

    public void ReadStylePropBytes(byte[] data) {
        FormulaRecordReader reader = new StylePropertyRecord(this.context, this.styleSheet.StyleProp, data);
        reader.ProcessMode(ExecutionMode.Default);
        this.items.Add(reader);
    }

    public void ReadProtectionBytes(byte[] data) {
        // Protection reuses ProtectionReader through its byte-array constructor, while the other
        // byte paths use their own reader types.
        FormulaRecordReader reader = new ProtectionReader(this.context, this.styleSheet.Protection, data);
        reader.ProcessMode(ExecutionMode.Default);
        this.items.Add(reader);
    }

    public void ReadMiscBytes(byte[] data) {
        // Misc bytes also receive the name collection, as in ReadMisc.
        FormulaRecordReader reader = new MiscFlagsApplier(this.context, this.styleSheet.Misc, data, this.names);
        reader.ProcessMode(ExecutionMode.Default);
        this.items.Add(reader);
    }

    public void ReadLayerBytes(byte[] data) {
        FormulaRecordReader reader = new LayerMemberHandler(this.context, this.styleSheet.GetLayerMem(), data);
        reader.ProcessMode(ExecutionMode.Default);
        this.items.Add(reader);
    }

    public void ReadHelpBytes(byte[] data) {
        FormulaRecordReader reader = new HelpSection(this.context, this.styleSheet.Help, data);
        reader.ProcessMode(ExecutionMode.Default);
        this.items.Add(reader);
    }

    public void ReadEventBytes(byte[] data) {
        FormulaRecordReader reader = new EventBytesReader(this.context, this.styleSheet.Event, data);
        reader.ProcessMode(ExecutionMode.Default);
        this.items.Add(reader);
    }
}
}
