/*
 * Builds one diagram shape from its list of binary records. It walks the records in order and
 * sends each to a reader by its section kind; the readers fill sections of the shape, and each
 * reader created here is queued in the shared readers list. Files of version 5 or lower pack
 * several sub-records into one record, indexed by a table at its end. Later versions keep
 * sub-records as separate records, which RecordPruner groups under their parent. After the walk it
 * builds text, applies names, copies master sub-shapes, and adds connectors to the shared connects
 * collection.
 */
using System;

using Aspose.Diagram;

internal sealed class ShapeBuilder : ExecutableStep
{
    /// <summary>
    /// Document the shape belongs to; its style sheets and masters are looked up while reading the
    /// header.
    /// </summary>
    private Diagram diagram;
    private Shape shape;
    /// <summary>
    /// Connector collection shared with the caller; connect entries from Misc and connection
    /// records are added here, skipping any that FindConnect already finds.
    /// </summary>
    private ConnectCollection connects;
    /// <summary>
    /// Registry used to turn a child shape id into a Shape, creating the shape when the id is not
    /// yet known.
    /// </summary>
    private ShapeCollection4 shapeRegistry;
    /// <summary>
    /// All records of this shape in file order; sub-records are found by kind in this list, and
    /// ReadChildSection and ReadTabsList also index into it by position.
    /// </summary>
    private ShapeList4 records;
    private DocumentContext2 context;
    /// <summary>
    /// Names keyed by shape id, used for this shape in ReadShapeHeader and for its children in
    /// ApplyShapeNames.
    /// </summary>
    private StyleCollection2 shapeNames;
    /// <summary>
    /// Names for sections such as Prop, User, Act and named connections, filled by ApplyNameRecord
    /// and read by the section readers.
    /// </summary>
    private StyleCollection2 sectionNames;
    private LocalizedNameCollection localizedNames;
    /// <summary>
    /// Shared list that collects each formula reader created here after its ProcessMode(0) call.
    /// </summary>
    private ItemList2 readers;
    /// <summary>
    /// Raw bytes of the last legacy Foreign sub-record, kept so a later version 5 OleInfo record
    /// can pass them to OleForeignData; it stays null until ReadLegacyForeign runs.
    /// </summary>
    private byte[] foreignBytes;
    public ShapeBuilder(Diagram diagram, Shape shape, ConnectCollection connects, ShapeList4 records, DocumentContext2 context, ShapeCollection4 shapeRegistry, StyleCollection2 shapeNames, ItemList2 readers) : base(shape.GetOwner())
    {
        this.diagram = diagram;
        this.shape = shape;
        this.connects = connects;
        this.records = records;
        this.context = context;
        this.shapeRegistry = shapeRegistry;
        this.shapeNames = shapeNames;
        // Section names share the string table of the shape names but are a separate collection,
        // so the two lookups do not mix.
        sectionNames = new StyleCollection2(this.shapeNames.GetStringTable());
        // Built from this shape's records and the file version, then passed to the section readers
        // that need localized names.
        localizedNames = new LocalizedNameCollection(this.records, context.GetVersion());
        this.readers = readers;
    }
    /// <summary>
    /// No setup is needed here; all state comes from the constructor.
    /// </summary>
    protected override void Initialize()
    {
    }
    /// <summary>
    /// Handles every record in a single pass, in file order. Each Read method reads through the
    /// shared fields, so a record can depend on one read earlier in the loop. Examples are the
    /// section names loaded by StringRefs records and the foreign bytes kept from VersionFour
    /// records.
    /// </summary>
    protected override void Execute2()
    {
        BlockSegment record;
        VisioSectionType kind;
        // Set once a CharList record has been seen, so that later standalone Char records are not
        // read a second time.
        var hasCharList = false;
        for (var index = 0; index < records.Count; index++)
        {
            record = records[index];
            kind = record.GetChunkObject();
            switch (kind)
            {
                case VisioSectionType.ForeignData:
                    ReadForeignData(record);
                    break;
                case VisioSectionType.OleInfo:
                    ReadForeignDataLegacy(record);
                    break;
                case VisioSectionType.Data1:
                    ReadData1(record);
                    break;
                case VisioSectionType.Data2:
                    ReadData2(record);
                    break;
                case VisioSectionType.Data3:
                    ReadData3(record);
                    break;
                case VisioSectionType.Guid:
                    ReadUniqueId(record);
                    break;
                case VisioSectionType.ShapeGroup:
                    ReadShapeGroup(record);
                    break;
                case VisioSectionType.Shape:
                    ReadShape(record);
                    break;
                case VisioSectionType.ShapeGuide:
                    ReadGuideShape(record);
                    break;
                case VisioSectionType.ShapeForeign:
                    ReadForeignShape(record);
                    break;
                case VisioSectionType.Shapes:
                    ReadChildShapes(record);
                    break;
                case VisioSectionType.FieldList:
                    ReadFieldList(record);
                    break;
                case VisioSectionType.VersionFour:
                    ReadVersionFourRecord(record);
                    break;
                case VisioSectionType.CharList:
                    hasCharList = true;
                    ReadCharList(record);
                    break;
                case VisioSectionType.ParaList:
                    ReadParaList(record);
                    break;
                case VisioSectionType.TabsList:
                    ReadTabsList(record, index);
                    break;
                case VisioSectionType.ConnectionList:
                    ReadConnectionList(record);
                    break;
                case VisioSectionType.Event:
                    ReadEvent(record);
                    break;
                case VisioSectionType.Line:
                    ReadLine(record);
                    break;
                case VisioSectionType.Fill:
                    ReadFill(record);
                    break;
                case VisioSectionType.TextBlock:
                    ReadTextBlock(record);
                    break;
                case VisioSectionType.Char:
                    // A lone Char record is read only when no CharList came before it and the
                    // shape has no chars yet; otherwise the chars come from ReadCharList.
                    if (!hasCharList && shape.Chars.Count == 0)
                    {
                        ReadCharEntry(record);
                    }
                    break;
                case VisioSectionType.Foreign:
                    ReadForeign(record);
                    break;
                case VisioSectionType.XForm:
                    ReadXForm(record);
                    break;
                case VisioSectionType.TextXForm:
                    ReadTextXForm(record);
                    break;
                case VisioSectionType.XForm1D:
                    ReadXForm1D(record);
                    break;
                case VisioSectionType.Scratch:
                    ReadScratch(record);
                    break;
                case VisioSectionType.Align:
                    ReadAlign(record);
                    break;
                case VisioSectionType.Protection:
                    ReadProtection(record);
                    break;
                case VisioSectionType.Control:
                    ReadControl(record);
                    break;
                case VisioSectionType.Help:
                    ReadHelp(record);
                    break;
                case VisioSectionType.Misc:
                    ReadMisc(record);
                    break;
                case VisioSectionType.LayerMem:
                    ReadLayerMem(record);
                    break;
                case VisioSectionType.Act:
                    ReadAct(record);
                    break;
                case VisioSectionType.ControlWithName:
                    ReadControlWithName(record);
                    break;
                case VisioSectionType.User:
                    ReadUser(record);
                    break;
                case VisioSectionType.Prop:
                    ReadProp(record);
                    break;
                case VisioSectionType.StringRefs:
                    // The index is passed because ApplyNameRecord looks at the record just before
                    // this one to choose which name table to load.
                    ApplyNameRecord(record, index);
                    break;
                case VisioSectionType.Image:
                    ReadImage(record);
                    break;
                case VisioSectionType.Group:
                    ReadGroup(record);
                    break;
                case VisioSectionType.Layout:
                    ReadLayout(record);
                    break;
                case VisioSectionType.ConnectionWithName:
                    ReadConnectionWithName(record);
                    break;
                case VisioSectionType.Hyperlink:
                    ReadHyperlink(record);
                    break;
                case VisioSectionType.SmartTagDef:
                    ReadSmartTagDef(record);
                    break;
                default:
                    break;
            }
        }

        // Text is built after the loop, once all other sections of the shape have been read from
        // the records.
        BlockSegment text = records.FindShapeOfKind(VisioSectionType.Text);

        // Assign text to the Shape
        if (text != null)
        {
            shape.Text = new Text(shape.GetOwner());
            new TextBlockBuilder(shape, records).Execute();
        }

        // Default names are set first, so the names from shapeNames applied next take precedence
        // for child shapes.
        ShapeFormulaUpdater.SetDefaultNames(shape);

        ApplyShapeNames();

        // A shape with a master shape and Type 0 that has no children of its own gets copies of
        // the master shape's children. Each copy is marked deleted, gets ID 4294967295, and points
        // back to its master sub-shape.
        if (shape.MasterShape != null && shape.Type == 0)
        {
            // Copy the sub-shape information

            if ((shape.Shapes == null || shape.Shapes.Count == 0) && (shape.MasterShape.Shapes != null && shape.MasterShape.Shapes.Count > 0))
            {
                // The collection is created only when missing; an existing empty collection is
                // reused.
                if (shape.Shapes == null)
                {
                    shape.SetSection(new ShapeCollection(shape.GetOwner()));
                }
                foreach (Shape masterSubShape in shape.MasterShape.Shapes)
                {
                    var childShape = new Shape(shape.GetOwner());
                    childShape.Copy(masterSubShape);
                    childShape.Del = BOOL.True;
                    childShape.ID = 4294967295L;
                    childShape.MasterShape = masterSubShape;
                    shape.Shapes.Add(childShape);
                }
            }
        }
        else if (shape.Master != null && shape.Type == 0)
        {
            if (shape.Shapes != null && shape.Shapes.Count > 0 && shape.Master.Shapes != null && shape.Master.Shapes.Count > 0)
            {
                foreach (Shape masterSubShape in shape.Master.Shapes)
                {
                    var childShape = new Shape(shape.GetOwner());
                    childShape.Copy(masterSubShape);
                    childShape.Del = BOOL.True;
                    childShape.ID = 4294967295L;
                    childShape.MasterShape = masterSubShape;
                    shape.Shapes.Add(childShape);
                }
            }
        }
    }
    /// <summary>
    /// Sets Name and NameU on each child, at any depth, whose id matches an entry in shapeNames.
    /// Entries whose id matches no child are ignored. Nothing happens when the shape has no Shapes
    /// collection.
    /// </summary>
    public void ApplyShapeNames()
    {
        Shape child;

        foreach (EntryData entry in shapeNames)
        {
            if (shape.Shapes != null)
            {
                child = shape.Shapes.GetShapeIncludingChild(entry.GetId());

                if (child != null)
                {
                    child.Name = entry.GetName();
                    child.NameU = entry.GetValue();
                }
            }
        }
    }
    /// <summary>
    /// Adds the child shapes listed by this record to this shape's Shapes collection, creating the
    /// collection on first use. Version 5 and lower read ids from the packed sub-records; later
    /// versions take the ShapeID records that RecordPruner places under this record.
    /// </summary>
    public void ReadChildShapes(BlockSegment record)
    {
        if (shape.Shapes == null)
        {
            shape.SetSection(new ShapeCollection(shape.GetOwner()));
        }

        int start;
        int length, index;
        short count;
        int end, dataEnd, entryOffset, padding, size;
        byte[] chunk;
        ShapeList4 children;
        int minLength, recordType, nextOffset, shapeId;
        Shape child;


        // Legacy layout: the last 4 bytes hold the sub-record count at length-4 and the end of the
        // data area at length-2. Before them comes one 4-byte entry per sub-record, each a type
        // then a start offset, with entry i at length-4-(i+1)*4.
        if (context.GetVersion() <= 5)
        {
            length = record.GetData().Length;
            count = BinaryConverter.ReadInt16(record.GetData(), length - 4);
            dataEnd = BinaryConverter.ReadInt16(record.GetData(), length - 2);
            if (count == 0)
            {
                return;
            }

            // The table needs 4 bytes for each entry plus the 4-byte trailer. Example: count 3
            // needs at least 16 bytes, or nothing is read.
            minLength = 4 + count * 4;
            if (length < minLength)
            {
                return;
            }

            for (index = 0; index < count; index++)
            {
                entryOffset = length - 4 - (index + 1) * 4;
                recordType = BinaryConverter.ReadInt16(record.GetData(), entryOffset);
                start = BinaryConverter.ReadInt16(record.GetData(), entryOffset + 2);
                // Start offsets are rounded up to a multiple of 4. Example: start 13 has padding 1
                // and becomes 13+4-1=16, while start 12 stays 12.
                padding = start % 4;
                if (padding != 0)
                {
                    start = start + 4 - padding;
                }

                // A sub-record ends where the next entry's start offset points, taken before
                // rounding. The last one ends at the data-end value from the trailer.
                if (index == count - 1)
                {
                    end = dataEnd;
                }
                else
                {
                    nextOffset = length - 4 - (index + 2) * 4;
                    end = BinaryConverter.ReadInt16(record.GetData(), nextOffset + 2);
                }

                // A start past the data end, an empty or reversed range, or an end past the record
                // stops the whole table, not just this entry. Sub-records read before it are kept.
                if (start > dataEnd || start >= end || end > length)
                {
                    return;
                }

                size = end - start;
                chunk = new byte[size];
                Array.Copy(record.GetData(), start, chunk, 0, size);
                // Only sub-records of type 131 name a child; their first two bytes give the child
                // shape id.
                if (recordType == 131)
                {
                    shapeId = BinaryConverter.ReadInt16(chunk, 0);
                    child = shapeRegistry.FindOrAddShape(shapeId);
                    shape.Shapes.Add(child);
                }
            }

            return;
        }

        // Newer versions: all ShapeID records of the shape are candidates. RecordPruner selects
        // those that belong under this record into children.
        ShapeList4 add = records.SelectShapesOfKind(VisioSectionType.ShapeID);
        children = new ShapeList4();
        new RecordPruner(shape.Shapes.GetOwner(), record, add, children).Execute();
        foreach (BlockSegment childRecord in children)
        {
            AddShapeFromRecord(childRecord);
        }
    }

    /// <summary>
    /// Adds the shape whose 16-bit id is at offset, with a 16-bit type after it. For version 5 and
    /// lower it skips a reference to this shape itself and any type other than 71 or 72. Later
    /// versions add the shape without these checks.
    /// </summary>
    public void AddReferencedShape(byte[] data, int offset)
    {
        var shapeId = BinaryConverter.ReadInt16(data, offset);
        var recordType = BinaryConverter.ReadInt16(data, offset + 2);

        if (context.GetVersion() <= 5 && (shapeId == shape.ID || recordType != 72 && recordType != 71))
        {
            return;
        }

        Shape child = shapeRegistry.FindOrAddShape(shapeId);
        shape.Shapes.Add(child);
    }
    /// <summary>
    /// The first four bytes of a ShapeID record hold the child id.
    /// </summary>
    public void AddShapeFromRecord(BlockSegment record)
    {
        var id = BinaryConverter.ReadInt32(record.GetData(), 0);
        Shape child = shapeRegistry.FindOrAddShape(id);
        shape.Shapes.Add(child);
    }
    /// <summary>
    /// Chooses the name table for a StringRefs record by looking at the record just before it in
    /// records. After a ShapeID, ChildShapeID, Scratch or User record, or when the header id is
    /// nonzero, the names go to shapeNames. Otherwise they replace the contents of sectionNames.
    /// </summary>
    public void ApplyNameRecord(BlockSegment record, int index)
    {
        var previousKind = records[index - 1].GetChunkObject();
        if (previousKind == VisioSectionType.ShapeID || previousKind == VisioSectionType.ChildShapeID || previousKind == VisioSectionType.Scratch || previousKind == VisioSectionType.User || record.GetHeader().GetId() != 0)
        {
            shapeNames.Load(record, context.GetVersion());
        }
        else
        {
            sectionNames.LoadReplacing(record, true, context.GetVersion());
        }
    }
    /// <summary>
    /// ReadShape, ReadShapeGroup, ReadForeignShape and ReadGuideShape run the same steps. They make
    /// sure a Geoms collection exists, read the header, then read the geometry sections.
    /// </summary>
    public void ReadShape(BlockSegment record)
    {
        if (shape.Geoms == null)
        {
            shape.SetSection(new GeomCollection(shape.GetOwner()));
        }
        ReadShapeHeader(record);
        ReadGeomList(record);
    }
    public void ReadShapeGroup(BlockSegment record)
    {
        if (shape.Geoms == null)
        {
            shape.SetSection(new GeomCollection(shape.GetOwner()));
        }
        ReadShapeHeader(record);
        ReadGeomList(record);
    }
    public void ReadForeignShape(BlockSegment record)
    {
        if (shape.Geoms == null)
        {
            shape.SetSection(new GeomCollection(shape.GetOwner()));
        }
        ReadShapeHeader(record);
        ReadGeomList(record);
    }
    public void ReadGuideShape(BlockSegment record)
    {
        if (shape.Geoms == null)
        {
            shape.SetSection(new GeomCollection(shape.GetOwner()));
        }
        ReadShapeHeader(record);
        ReadGeomList(record);
    }
    /// <summary>
    /// Sets the shape type from the record kind before ReadMasterLink runs, because ReadMasterLink
    /// checks that type when deciding whether to copy master props.
    /// </summary>
    public void ReadShapeHeader(BlockSegment record)
    {
        shape.Type = DiagramValueConverter.ConvertShapeKind(record.GetChunkObject());
        ReadMasterLink(record);

        var fill = -1;
        var line = -1;
        var text = -1;

        // Offsets differ by version. Legacy records hold 16-bit line, fill and text style ids at
        // 10, 12 and 14. Later records hold 32-bit fill, line and text ids at 34, 42 and 50; note
        // that fill comes before line there.
        if (context.GetVersion() <= 5)
        {
            line = BinaryConverter.ReadInt16(record.GetData(), 10);
            fill = BinaryConverter.ReadInt16(record.GetData(), 12);
            text = BinaryConverter.ReadInt16(record.GetData(), 14);
        }
        else
        {
            fill = BinaryConverter.ReadInt32(record.GetData(), 34);
            line = BinaryConverter.ReadInt32(record.GetData(), 42);
            text = BinaryConverter.ReadInt32(record.GetData(), 50);
        }

        // The ids start at -1 and are looked up even when no style was read.
        shape.FillStyle = diagram.StyleSheets.GetStyleSheet(fill);
        shape.LineStyle = diagram.StyleSheets.GetStyleSheet(line);
        shape.TextStyle = diagram.StyleSheets.GetStyleSheet(text);

        EntryData iforeightname;
        // The shape's own name comes from the shape-id names loaded so far, so it is found only if
        // the matching StringRefs record came earlier.
        iforeightname = shapeNames.FindById(shape.ID);
        if (iforeightname != null)
        {

            shape.Name = shapeNames.FindById(shape.ID).GetName();
            shape.NameU = shapeNames.FindById(shape.ID).GetValue();
        }
    }
    /// <summary>
    /// Links the shape to its master and master shape by id. An id of -1 means none. Legacy records
    /// hold 16-bit ids at 6 and 8; later records hold 32-bit ids at 18 and 26.
    /// </summary>
    public void ReadMasterLink(BlockSegment record)
    {
        int masterId = -1;
        int masterShapeId = -1;

        if (context.GetVersion() <= 5)
        {
            masterId = BinaryConverter.ReadInt16(record.GetData(), 6);
            masterShapeId = BinaryConverter.ReadInt16(record.GetData(), 8);
        }
        else
        {
            masterId = BinaryConverter.ReadInt32(record.GetData(), 18);
            masterShapeId = BinaryConverter.ReadInt32(record.GetData(), 26);
        }

        if (masterId != -1)
        {
            shape.Master = diagram.Masters.GetMaster(masterId);
        }

        // The master shape is looked up only inside the master that was found. Without a master,
        // the master shape id is ignored.
        if (masterShapeId != -1 && shape.Master != null)
        {
            shape.MasterShape = shape.Master.Shapes.FindShapeById(masterShapeId);

            // A master shape whose type is Undefined means the id did not point to a real shape.
            // Both links are cleared, which also skips the prop copy below.
            if (shape.MasterShape != null && shape.MasterShape.Type == TypeValue.Undefined)
            {
                // Wrong MasterShape id
                shape.Master = null;
                shape.MasterShape = null;
            }

            // For shapes whose type is not 0, the master shape's props are cloned into a new
            // collection that replaces any existing one. ReadProp later reuses a clone with the
            // same name, so the shape's own Prop records update these clones.
            if (shape.MasterShape != null && shape.Type != 0 && shape.MasterShape.Props != null)
            {

                // Copy the MasterShape props to New shape

                shape.Props = new PropCollection(shape.GetOwner());
                foreach (Prop p in shape.MasterShape.Props)
                {
                    var newProp = new Prop();
                    newProp = p.Clone();
                    shape.Props.Add(newProp);
                }
            }
        }
    }
    /// <summary>
    /// Reads the geometry sections of the shape. Later versions prune GeomList records under this
    /// record, starting at byte 76 with 64-byte chunks, and read each as a child section. Version 5
    /// and lower read every GeomList record in records directly.
    /// </summary>
    public void ReadGeomList(BlockSegment record)
    {
        RecordPruner pruner;

        var geomIndices = records.SelectShapesOfKind(VisioSectionType.GeomList);
        var geomChildren = new ShapeList4();
        if (context.GetVersion() > 5)
        {
            pruner = new RecordPruner(shape.GetOwner(), record, geomIndices, geomChildren);
            pruner.SetChunkSize(64);
            pruner.SetStartOffset(76);
            pruner.Execute();
        }

        if (context.GetVersion() <= 5)
        {
            foreach (BlockSegment geomModel in geomIndices)
            {
                // Each record's position in records is needed because the section readers look at
                // the records that follow it.
                var geomModelIX = records.IndexOf(geomModel);
                if (geomModelIX != -1)
                {
                    ReadGeomSection(geomModel, geomModelIX);
                }
            }
            return;
        }

        foreach (BlockSegment geomModel in geomChildren)
        {
            var geomModelIX = records.IndexOf(geomModel);
            if (geomModelIX != -1)
            {
                ReadChildSection(geomModel, geomModelIX);
            }
        }
    }
    /// <summary>
    /// Hands the record to GeometrySectionParser, which shares the context, shape and readers list;
    /// the index is not used.
    /// </summary>
    public void ReadCellSection(BlockSegment record, int index)
    {
        new GeometrySectionParser(context, shape, record, readers).Execute();
    }
    /// <summary>
    /// Hands the record to ShapeGeometryParser in the same way; the index is not used.
    /// </summary>
    public void ReadRowSection(BlockSegment record, int index)
    {
        new ShapeGeometryParser(context, shape, record, readers).Execute();
    }
    public void ReadGeomSection(BlockSegment record, int index)
    {
        new GeometrySectionReader(context, shape, record, readers).Execute();
    }
    /// <summary>
    /// The 32-bit value at offset 20 gives how many of the records directly after this one belong
    /// to it. Example: index 10 and count 3 take records 11, 12 and 13, stopping early at the end
    /// of the list. These are pruned into a tree and built by GeometryBuilder.
    /// </summary>
    public void ReadChildSection(BlockSegment record, int index)
    {
        var childCount = BinaryConverter.ReadInt32(record.GetData(), 20);
        var geomModels = new ShapeList4();
        for (var offset = 1; offset <= childCount && index + offset < records.Count; offset++)
        {
            geomModels.AddShape(records[index + offset]);
        }

        var geomModelsTree = new ShapeList4();
        new RecordPruner(shape.GetOwner(), record, geomModels, geomModelsTree).Execute();

        new GeometryBuilder(context, shape, geomModelsTree, readers).Execute();
    }
    public void ReadUniqueId(BlockSegment record)
    {
        // The GUID bytes start at the beginning of the record.
        shape.UniqueID = new Guid(BinaryConverter.ReadGuid(record.GetData(), 0));
    }
    /// <summary>
    /// Only files of version 5 or lower are handled. The packed sub-records are split with the same
    /// trailing table as ReadChildSheets, and each one is passed to DispatchLegacyRecord with its
    /// type id. Later versions do nothing here.
    /// </summary>
    public void ReadVersionFourRecord(BlockSegment record)
    {
        int start, length, index, count, end, dataEnd, entryOffset, padding;
        byte[] chunk;

        if (context.GetVersion() <= 5)
        {
            length = record.GetData().Length;
            count = BinaryConverter.ReadInt16(record.GetData(), length - 4);
            dataEnd = BinaryConverter.ReadInt16(record.GetData(), length - 2);
            if (count == 0)
            {
                return;
            }

            var idListLength = 4 + count * 4;
            if (length < idListLength)
            {
                return;
            }

            for (index = 0; index < count; index++)
            {
                entryOffset = length - 4 - (index + 1) * 4;
                var id = BinaryConverter.ReadInt16(record.GetData(), entryOffset);
                start = BinaryConverter.ReadInt16(record.GetData(), entryOffset + 2);

                padding = start % 4;
                if (padding != 0)
                {
                    start = start + 4 - padding;
                }

                if (index == count - 1)
                {
                    end = dataEnd;
                }
                else
                {
                    var nextOffset = length - 4 - (index + 2) * 4;
                    end = BinaryConverter.ReadInt16(record.GetData(), nextOffset + 2);
                }

                if (start > dataEnd || start >= end || end > length)
                {
                    return;
                }

                var size = end - start;
                chunk = new byte[size];
                Array.Copy(record.GetData(), start, chunk, 0, size);
                DispatchLegacyRecord(id, chunk);
            }
        }
    }
    /// <summary>
    /// Each XForm record replaces the transform, so only the last one in the file is kept.
    /// </summary>
    public void ReadXForm(BlockSegment record)
    {
        shape.XForm = new XForm(shape.GetOwner());

        // Each section reader below follows the same pattern: it is built over the shape's section
        // and the record, runs ProcessMode(0), and is added to the shared readers list.
        var rse = new XFormRecord(context, shape.XForm, record);
        rse.ProcessMode(0);
        readers.Add(rse);
    }
    /// <summary>
    /// Line, Fill, XForm1D, Event and LayerMem reuse an existing section, so several records write
    /// into the same object. Most other single sections are replaced on each record.
    /// </summary>
    public void ReadLine(BlockSegment record)
    {
        if (shape.Line == null)
        {
            shape.SetSection(new Line(shape.GetOwner()));
        }
        FormulaRecordReader rse = new LineFormatRecord(context, shape.Line, record);
        rse.ProcessMode(0);
        readers.Add(rse);
    }
    public void ReadFill(BlockSegment record)
    {
        if (shape.Fill == null)
        {
            shape.SetSection(new Fill(shape.GetOwner()));
        }

        // The fill reader gets the raw data bytes, not the record itself.
        var rse = new FillWriter2(context, shape.Fill, record.GetData());
        rse.ProcessMode(0);
        readers.Add(rse);
    }
    public void ReadXForm1D(BlockSegment record)
    {
        if (shape.XForm1D == null)
        {
            shape.XForm1D = new XForm1D(shape.GetOwner());
        }

        var rse = new Line1DFormulas(context, shape.XForm1D, record);
        rse.ProcessMode(0);
        readers.Add(rse);
    }
    public void ReadEvent(BlockSegment record)
    {
        if (shape.Event == null)
        {
            shape.Event = new Aspose.Diagram.Event(shape.GetOwner());
        }

        var rse = new EventSectionRecord(context, shape.Event, record);
        rse.ProcessMode(0);
        readers.Add(rse);
    }
    public void ReadLayerMem(BlockSegment record)
    {
        if (shape.LayerMem == null)
        {
            shape.SetSection(new LayerMem(shape.GetOwner()));
        }

        var rse = new LayerMemberSerializer(context, shape.LayerMem, record);
        rse.ProcessMode(0);
        readers.Add(rse);
    }
    /// <summary>
    /// Foreign, TextBlock, TextXForm, Align, Protection, Help, Misc, Image, Group and Layout
    /// sections are always replaced by a new object before reading.
    /// </summary>
    public void ReadForeign(BlockSegment record)
    {
        shape.SetSection(new Foreign(shape.GetOwner()));

        var rse = new ForeignImageWriter2(context, shape.Foreign, record);
        rse.ProcessMode(0);
        readers.Add(rse);
    }
    public void ReadTextBlock(BlockSegment record)
    {
        shape.SetSection(new TextBlock(shape.GetOwner()));

        var rse = new TextBlockSection(context, shape.TextBlock, record);
        rse.ProcessMode(0);
        readers.Add(rse);
    }
    public void ReadTextXForm(BlockSegment record)
    {
        shape.SetSection(new TextXForm(shape.GetOwner()));

        var rse = new TextTransformSection(context, shape.TextXForm, record);
        rse.ProcessMode(0);
        readers.Add(rse);
    }
    public void ReadAlign(BlockSegment record)
    {
        shape.SetSection(new Align(shape.GetOwner()));

        var rse = new AlignmentMapperXML(context, shape.Align, record);
        rse.ProcessMode(0);
        readers.Add(rse);
    }
    public void ReadProtection(BlockSegment record)
    {
        shape.SetSection(new Protection(shape.GetOwner()));

        var rse = new ProtectionReader(context, shape.Protection, record);
        rse.ProcessMode(0);
        readers.Add(rse);
    }
    public void ReadHelp(BlockSegment record)
    {
        shape.SetSection(new Help(shape.GetOwner()));

        var rse = new HelpReader(context, shape.Help, record);
        rse.ProcessMode(0);
        readers.Add(rse);
    }
    /// <summary>
    /// After the Misc section is read, the same bytes are also scanned for connector end points.
    /// </summary>
    public void ReadMisc(BlockSegment record)
    {
        shape.SetSection(new Misc(shape.GetOwner()));

        var rse = new MiscDataParser(context, shape.Misc, record, localizedNames);
        rse.ProcessMode(0);
        readers.Add(rse);
        AddMiscConnections(record.GetData());
    }
    /// <summary>
    /// Turns the two glued ends stored in a Misc record into Connect entries. Data shorter than 81
    /// bytes, or with byte 2 equal to 0, is skipped.
    /// </summary>
    public void AddMiscConnections(byte[] data)
    {
        if (data.Length < 81)
        {
            return;
        }
        if (data[2] == 0)
        {
            return;
        }

        int offset, size;
        var from = -1;
        var to = -1;
        // Entries start at byte 45. Each begins with a 32-bit size, and the walk stops at a size
        // of 0 or less, or at the end of the data. Example: a size of 21 at 45 moves to 66, then a
        // size of 21 there moves to 87.
        offset = 45;

        for (size = BinaryConverter.ReadInt32(data, offset); size > 0; size = BinaryConverter.ReadInt32(data, offset))
        {
            // Only 21-byte entries count. Byte +5 set to 11 marks the begin target and 12 marks
            // the end target; the 32-bit shape id sits at +11. A later entry of the same kind
            // overwrites an earlier one.
            if (size == 21)
            {
                if (data[offset + 5] == 11)
                {
                    from = BinaryConverter.ReadInt32(data, offset + 11);
                }
                else if (data[offset + 5] == 12)
                {
                    to = BinaryConverter.ReadInt32(data, offset + 11);
                }
            }

            offset += size;
            if (offset >= data.Length)
            {
                break;
            }
        }

        // Both ends must be found. A connector whose end target is the shape itself adds nothing.
        if (from < 0 || to < 0)
        {
            return;
        }

        if (shape.ID == to)
        {
            return;
        }

        // Begin connect: from part code 1 on this shape to the whole begin-target shape. It is
        // added only if an equal one is not already in connects.
        var begin = new Connect(connects.GetOwner());
        begin.FromSheet = (int)shape.ID;
        begin.FromPart = ConnectSectionParser.MapFromPartCode(1);
        begin.FromCell = ConnectSectionParser.GetFromPartName(begin.FromPart);
        begin.ToSheet = from;
        begin.ToCell = StringTable.GetString2(-231455103);
        begin.ToPart = ToPartValue.WholeShape;
        if (connects.FindConnect(begin) == null)
        {
            connects.Add(begin);
        }

        // End connect: from part code 513 on this shape to the whole end-target shape, again added
        // only when not already present.
        var end = new Connect(connects.GetOwner());
        end.FromSheet = (int)shape.ID;
        end.FromPart = ConnectSectionParser.MapFromPartCode(513);
        end.FromCell = ConnectSectionParser.GetFromPartName(end.FromPart);
        end.ToSheet = to;
        end.ToCell = StringTable.GetString2(-231455103);
        end.ToPart = ToPartValue.WholeShape;
        if (connects.FindConnect(end) == null)
        {
            connects.Add(end);
        }
    }
    /// <summary>
    /// Legacy form of AddMiscConnections with the same guards and the same two connects. It walks
    /// 16-bit entry sizes from byte 45, uses 13-byte entries with the kind at +3 and the id at +7,
    /// and reads the begin id as 16 bits and the end id as 32 bits.
    /// </summary>
    public void AddLegacyConnections(byte[] data)
    {
        if (data.Length < 81)
        {
            return;
        }
        if (data[2] == 0)
        {
            return;
        }

        int offset, size;
        var c1 = -1;
        var c2 = -1;
        offset = 45;
        size = BinaryConverter.ReadInt16(data, offset);
        for (; size > 0; size = BinaryConverter.ReadInt16(data, offset))
        {
            if (size == 13)
            {
                if (data[offset + 3] == 11)
                {
                    c1 = BinaryConverter.ReadInt16(data, offset + 7);
                }
                else if (data[offset + 3] == 12)
                {
                    c2 = BinaryConverter.ReadInt32(data, offset + 7);
                }
            }
            offset += size;
            if (offset >= data.Length)
            {
                break;
            }
        }

        if (c1 < 0 || c2 < 0)
        {
            return;
        }

        if (shape.ID == c2)
        {
            return;
        }

        var w = new Connect(connects.GetOwner());
        w.FromSheet = (int)shape.ID;
        w.FromPart = ConnectSectionParser.MapFromPartCode(1);
        w.FromCell = ConnectSectionParser.GetFromPartName(w.FromPart);
        w.ToSheet = c1;
        w.ToCell = StringTable.GetString2(-231455103);
        w.ToPart = ToPartValue.WholeShape;
        if (connects.FindConnect(w) == null)
        {
            connects.Add(w);
        }

        var w2 = new Connect(connects.GetOwner());
        w2.FromSheet = (int)shape.ID;
        w2.FromPart = ConnectSectionParser.MapFromPartCode(513);
        w2.FromCell = ConnectSectionParser.GetFromPartName(w2.FromPart);
        w2.ToSheet = c2;
        w2.ToCell = StringTable.GetString2(-231455103);
        w2.ToPart = ToPartValue.WholeShape;
        if (connects.FindConnect(w2) == null)
        {
            connects.Add(w2);
        }
    }
    public void ReadImage(BlockSegment record)
    {
        shape.SetSection(new Image(shape.GetOwner()));

        var rse = new PictureEffectsMapper(context, shape.Image, record);
        rse.ProcessMode(0);
        readers.Add(rse);
    }
    public void ReadGroup(BlockSegment record)
    {
        shape.SetSection(new Group(shape.GetOwner()));

        var rse = new ShapeFlagsRecord(context, shape.Group, record);
        rse.ProcessMode(0);
        readers.Add(rse);
    }
    public void ReadLayout(BlockSegment record)
    {
        shape.SetSection(new Layout(shape.GetOwner()));

        var rse = new LayoutFlagsSection(context, shape.Layout, record);
        rse.ProcessMode(0);
        readers.Add(rse);
    }
    /// <summary>
    /// Reads the character formats of the shape into Chars, creating the collection on first use.
    /// The IX of each char is the count of chars before it is added, so indices follow the order of
    /// addition.
    /// </summary>
    public void ReadCharList(BlockSegment record)
    {
        if (shape.Chars == null)
        {
            shape.SetSection(new CharCollection(shape.GetOwner()));
        }

        int start, length, index;
        short count;
        int end;
        Aspose.Diagram.Char character;
        int charIndex;
        Aspose.Diagram.Char padChar;
        short dataEnd;
        int entryOffset, padding, size;
        byte[] chunk;
        FormulaRecordReader reader;
        int minLength, recordType, nextOffset;

        if (context.GetVersion() <= 5)
        {
            length = record.GetData().Length;
            count = BinaryConverter.ReadInt16(record.GetData(), length - 4);
            dataEnd = BinaryConverter.ReadInt16(record.GetData(), length - 2);

            if (count == 0)
            {
                return;
            }

            minLength = 4 + count * 4;
            if (length < minLength)
            {
                return;
            }

            for (index = 0; index < count; index++)
            {
                entryOffset = length - 4 - (index + 1) * 4;
                recordType = BinaryConverter.ReadInt16(record.GetData(), entryOffset);
                start = BinaryConverter.ReadInt16(record.GetData(), entryOffset + 2);
                padding = start % 4;
                if (padding != 0)
                {
                    start = start + 4 - padding;
                }

                if (index == count - 1)
                {
                    end = dataEnd;
                }
                else
                {
                    nextOffset = length - 4 - (index + 2) * 4;
                    end = BinaryConverter.ReadInt16(record.GetData(), nextOffset + 2);
                }

                if (start > dataEnd || start >= end || end > length)
                {
                    return;
                }

                size = end - start;
                chunk = new byte[size];
                Array.Copy(record.GetData(), start, chunk, 0, size);

                // In the legacy table, only sub-records of type 148 are characters; each is read
                // and its font names are updated at once.
                if (recordType == 148)
                {
                    character = new Aspose.Diagram.Char(shape.GetOwner());
                    reader = new CharFormatRecord2(context, character, chunk, diagram);
                    character.IX = shape.Chars.Count;
                    reader.ProcessMode(0);
                    shape.Chars.Add(character);
                    readers.Add(reader);
                    new ShapeFormulaUpdater(shape).UpdateCharFontNames(diagram, character);
                }
            }

            return;
        }

        // Newer versions: the Char records that belong under this CharList are pruned out of all
        // Char records of the shape and read one by one.
        ShapeList4 col = records.SelectShapesOfKind(VisioSectionType.Char);

        var col_models = new ShapeList4();
        new RecordPruner(shape.GetOwner(), record, col, col_models).Execute();
        foreach (BlockSegment char_model in col_models)
        {
            ReadCharEntry(char_model);
        }

        // The master shape may contain more chars than this shape; pad with deleted chars.
        if (shape.MasterShape != null && shape.MasterShape.Chars != null && shape.MasterShape.Chars.Count > 0)
        {
            if (col_models.Count < shape.MasterShape.Chars.Count)
            {
                for (charIndex = col_models.Count; charIndex < shape.MasterShape.Chars.Count; charIndex++)
                {
                    padChar = new Aspose.Diagram.Char(shape.GetOwner());
                    padChar.IX = shape.Chars.Count;
                    padChar.Del = BOOL.True;
                    shape.Chars.Add(padChar);
                }
            }
        }
    }
    /// <summary>
    /// Reads one character with CharFormatRecord; ReadCharEntry does the same with
    /// CharacterUpdater. Both set IX to the current count, add the char, queue the reader and
    /// update font names.
    /// </summary>
    public void ReadSingleChar(BlockSegment record)
    {
        var character = new Aspose.Diagram.Char(shape.GetOwner());

        var rse = new CharFormatRecord(context, character, record, diagram);
        character.IX = shape.Chars.Count;
        rse.ProcessMode(0);
        shape.Chars.Add(character);

        readers.Add(rse);

        new ShapeFormulaUpdater(shape).UpdateCharFontNames(diagram, character);
    }
    public void ReadCharEntry(BlockSegment record)
    {
        var character = new Aspose.Diagram.Char(shape.GetOwner());

        var rse = new CharacterUpdater(context, character, record, diagram);
        character.IX = shape.Chars.Count;
        rse.ProcessMode(0);
        shape.Chars.Add(character);

        readers.Add(rse);

        new ShapeFormulaUpdater(shape).UpdateCharFontNames(diagram, character);
    }
    /// <summary>
    /// Reads paragraph formats the same way as ReadCharList. Legacy sub-records of type 149 become
    /// paras; later versions prune the Para records under this record. IX is again the count before
    /// adding.
    /// </summary>
    public void ReadParaList(BlockSegment record)
    {
        if (shape.Paras == null)
        {
            shape.SetSection(new ParaCollection(shape.GetOwner()));
        }

        int start, length, index;
        short count;
        int end;
        Para para;
        short dataEnd;
        int entryOffset, padding, size;
        byte[] chunk;
        FormulaRecordReader reader;
        ShapeList4 children;
        int minLength, recordType, nextOffset;

        if (context.GetVersion() <= 5)
        {
            length = record.GetData().Length;
            count = BinaryConverter.ReadInt16(record.GetData(), length - 4);
            dataEnd = BinaryConverter.ReadInt16(record.GetData(), length - 2);

            if (count == 0)
            {
                return;
            }

            minLength = 4 + count * 4;
            if (length < minLength)
            {
                return;
            }

            for (index = 0; index < count; index++)
            {
                entryOffset = length - 4 - (index + 1) * 4;
                recordType = BinaryConverter.ReadInt16(record.GetData(), entryOffset);
                start = BinaryConverter.ReadInt16(record.GetData(), entryOffset + 2);
                padding = start % 4;
                if (padding != 0)
                {
                    start = start + 4 - padding;
                }

                if (index == count - 1)
                {
                    end = dataEnd;
                }
                else
                {
                    nextOffset = length - 4 - (index + 2) * 4;
                    end = BinaryConverter.ReadInt16(record.GetData(), nextOffset + 2);
                }

                if (start > dataEnd || start >= end || end > length)
                {
                    return;
                }

                size = end - start;
                chunk = new byte[size];
                Array.Copy(record.GetData(), start, chunk, 0, size);

                if (recordType == 149)
                {
                    para = new Para(shape.GetOwner());
                    para.IX = shape.Paras.Count;
                    reader = new ParagraphMapper(context, para, chunk, localizedNames);
                    reader.ProcessMode(0);
                    readers.Add(reader);
                    shape.Paras.Add(para);
                }

            }

            return;
        }

        ShapeList4 add = records.SelectShapesOfKind(VisioSectionType.Para);
        children = new ShapeList4();
        new RecordPruner(shape.GetOwner(), record, add, children).Execute();
        foreach (BlockSegment childRecord in children)
        {
            ReadParaEntry(childRecord);
        }
    }

    public void ReadParaEntry(BlockSegment record)
    {
        var para = new Para(shape.GetOwner());
        para.IX = shape.Paras.Count;

        var rse = new ParaRecord(context, para, record, localizedNames);
        rse.ProcessMode(0);
        readers.Add(rse);
        shape.Paras.Add(para);
    }
    /// <summary>
    /// Tab stops are read only when the record right after the TabsList is a Tabs, Tabs2 or Tabs3
    /// record. All such records of the shape are then pruned under this one.
    /// </summary>
    public void ReadTabsList(BlockSegment record, int index)
    {
        if (shape.TabsCollection == null)
        {
            shape.SetSection(new TabsCollection(shape.GetOwner()));
        }

        if (index + 1 < records.Count)
        {
            var cur_ou = records[index + 1].GetChunkObject();
            if (cur_ou == VisioSectionType.Tabs || cur_ou == VisioSectionType.Tabs2 || cur_ou == VisioSectionType.Tabs3)
            {
                // get Tabs from Tabs2/Tabs list
                var tabsList = records.SelectShapesOfKinds(new VisioSectionType[] { VisioSectionType.Tabs, VisioSectionType.Tabs2, VisioSectionType.Tabs3 });

                // Construct the tree
                var tabsTree = new ShapeList4();
                new RecordPruner(shape.GetOwner(), record, tabsList, tabsTree).Execute();
                foreach (BlockSegment tabRecord in tabsTree)
                {
                    ReadTabEntry(tabRecord, tabRecord.GetChunkObject());
                }
            }
        }
    }
    /// <summary>
    /// Tabs and Tabs3 records use TabStopsRecord and Tabs2 uses TabStopsSection. The tab collection
    /// is added even for any other kind, in which case it stays empty.
    /// </summary>
    public void ReadTabEntry(BlockSegment record, VisioSectionType kind)
    {
        var tabs = new TabCollection(shape.GetOwner());
        if (kind == VisioSectionType.Tabs || kind == VisioSectionType.Tabs3)
        {
            var tabsReader = new TabStopsRecord(context, tabs, record);
            tabsReader.ProcessMode(0);
            readers.Add(tabsReader);
        }
        else if (kind == VisioSectionType.Tabs2)
        {
            var tabsSection = new TabStopsSection(context, tabs, record);
            tabsSection.ProcessMode(0);
            readers.Add(tabsSection);
        }

        shape.TabsCollection.Add(tabs);
    }
    /// <summary>
    /// Scratch, Control, Act, User, Hyperlink and SmartTagDef rows are added to their collection
    /// before the reader runs, so each row is already in place while its reader processes it.
    /// </summary>
    public void ReadScratch(BlockSegment record)
    {
        if (shape.Scratchs == null)
        {
            shape.SetSection(new ScratchCollection(shape.GetOwner()));
        }
        var scratch = new Scratch(shape.GetOwner());

        var rse = new ScratchReader(context, scratch, record, localizedNames);
        shape.Scratchs.Add(scratch);
        rse.ProcessMode(0);
        readers.Add(rse);
    }
    /// <summary>
    /// Reads connection points. Legacy sub-records of type 153 become connections, and each is also
    /// passed to ConnectSectionReader with its bytes. Later versions return early when the shape
    /// has no Connection records at all.
    /// </summary>
    public void ReadConnectionList(BlockSegment record)
    {
        if (shape.Connections == null)
        {
            shape.SetSection(new ConnectionCollection(shape.GetOwner()));
        }

        int start, length, index, count, end;
        Connection connection;
        byte[] chunk;
        int dataEnd, entryOffset, padding, size;
        FormulaRecordReader reader;
        ShapeList4 connectionRecords;
        ShapeList4 children;

        if (context.GetVersion() <= 5)
        {
            length = record.GetData().Length;
            count = BinaryConverter.ReadInt16(record.GetData(), length - 4);
            dataEnd = BinaryConverter.ReadInt16(record.GetData(), length - 2);

            if (count == 0)
            {
                return;
            }

            var connectionListLength = 4 + count * 4;
            if (length < connectionListLength)
            {
                return;
            }

            for (index = 0; index < count; index++)
            {
                entryOffset = length - 4 - (index + 1) * 4;
                var recordType = BinaryConverter.ReadInt16(record.GetData(), entryOffset);
                start = BinaryConverter.ReadInt16(record.GetData(), entryOffset + 2);
                padding = start % 4;
                if (padding != 0)
                {
                    start = start + 4 - padding;
                }

                if (index == count - 1)
                {
                    end = dataEnd;
                }
                else
                {
                    var nextOffset = length - 4 - (index + 2) * 4;
                    end = BinaryConverter.ReadInt16(record.GetData(), nextOffset + 2);
                }

                if (start > dataEnd || start >= end || end > length)
                {
                    return;
                }

                size = end - start;
                chunk = new byte[size];
                Array.Copy(record.GetData(), start, chunk, 0, size);

                if (recordType == 153)
                {
                    connection = new Connection(shape.GetOwner());
                    connection.IX = shape.Connections.Count;
                    reader = new ConnectionLoaderBase(context, connection, chunk, localizedNames);
                    shape.Connections.Add(connection);
                    reader.ProcessMode(0);
                    readers.Add(reader);
                    new ConnectSectionReader(shape, connection, connects, chunk).Execute();
                }
            }

            return;
        }

        connectionRecords = records.SelectShapesOfKind(VisioSectionType.Connection);
        if (connectionRecords.Count == 0)
        {
            return;
        }

        children = new ShapeList4();
        new RecordPruner(shape.GetOwner(), record, connectionRecords, children).Execute();
        foreach (BlockSegment childRecord in children)
        {
            ReadConnectionEntry(childRecord);
        }
    }

    /// <summary>
    /// Adds a connection point with IX equal to its position, then lets ConnectSectionParser read
    /// connect data from the same record.
    /// </summary>
    public void ReadConnectionEntry(BlockSegment record)
    {
        var connection = new Connection(shape.GetOwner());
        connection.IX = shape.Connections.Count;

        var rse = new ConnectionSheet(context, connection, record, localizedNames);
        shape.Connections.Add(connection);
        rse.ProcessMode(0);
        readers.Add(rse);

        new ConnectSectionParser(shape, connection, connects, record).Execute();
    }
    /// <summary>
    /// Named connection rows take their names from sectionNames as loaded so far. Legacy files use
    /// the header id and raw bytes; later files use the record itself.
    /// </summary>
    public void ReadConnectionWithName(BlockSegment record)
    {
        if (shape.Connections == null)
        {
            shape.SetSection(new ConnectionCollection(shape.GetOwner()));
        }

        var connection = new Connection(shape.GetOwner());
        FormulaRecordReader rse;
        if (context.GetVersion() <= 5)
        {
            rse = new ConnectionLoader(context, connection, record.GetData(), record.GetHeader().GetId(), sectionNames, localizedNames);
        }
        else
        {
            rse = new ConnectionBuilder(context, connection, record, sectionNames, localizedNames);
        }

        shape.Connections.Add(connection);
        rse.ProcessMode(0);
        readers.Add(rse);

        new ConnectSectionParser(shape, connection, connects, record).Execute();
    }
    /// <summary>
    /// Reads text fields. Legacy sub-records of type 161 become fields; later versions prune the
    /// Field records under this record. IX is the count before adding.
    /// </summary>
    public void ReadFieldList(BlockSegment record)
    {
        if (shape.Fields == null)
        {
            shape.SetSection(new FieldCollection(shape.GetOwner()));
        }

        int start, length, index, count, end;
        Field field;
        int dataEnd, entryOffset, padding, size;
        byte[] chunk;
        FormulaRecordReader reader;
        ShapeList4 children;
        int minLength, recordType, nextOffset;

        if (context.GetVersion() <= 5)
        {
            length = record.GetData().Length;
            count = BinaryConverter.ReadInt16(record.GetData(), length - 4);
            dataEnd = BinaryConverter.ReadInt16(record.GetData(), length - 2);

            if (count == 0)
            {
                return;
            }

            minLength = 4 + count * 4;
            if (length < minLength)
            {
                return;
            }

            for (index = 0; index < count; index++)
            {
                entryOffset = length - 4 - (index + 1) * 4;
                recordType = BinaryConverter.ReadInt16(record.GetData(), entryOffset);
                start = BinaryConverter.ReadInt16(record.GetData(), entryOffset + 2);
                padding = start % 4;
                if (padding != 0)
                {
                    start = start + 4 - padding;
                }

                if (index == count - 1)
                {
                    end = dataEnd;
                }
                else
                {
                    nextOffset = length - 4 - (index + 2) * 4;
                    end = BinaryConverter.ReadInt16(record.GetData(), nextOffset + 2);
                }

                if (start > dataEnd || start >= end || end > length)
                {
                    return;
                }

                size = end - start;
                chunk = new byte[size];
                Array.Copy(record.GetData(), start, chunk, 0, size);

                if (recordType == 161)
                {
                    field = new Field(shape.GetOwner());
                    reader = new FieldPropertyRecord(context, field, chunk, localizedNames);
                    field.IX = shape.Fields.Count;
                    shape.Fields.Add(field);
                    reader.ProcessMode(0);
                    readers.Add(reader);
                }
            }

            return;
        }

        ShapeList4 add = records.SelectShapesOfKind(VisioSectionType.Field);
        children = new ShapeList4();
        new RecordPruner(shape.GetOwner(), record, add, children).Execute();
        foreach (BlockSegment childRecord in children)
        {
            ReadFieldEntry(childRecord);
        }
    }
    public void ReadFieldEntry(BlockSegment record)
    {
        var field = new Field(shape.GetOwner());

        var rse = new FieldRecord2(context, field, record, localizedNames);
        field.IX = shape.Fields.Count;
        shape.Fields.Add(field);
        rse.ProcessMode(0);
        readers.Add(rse);
    }
    public void ReadControl(BlockSegment record)
    {
        if (shape.Controls == null)
        {
            shape.SetSection(new ControlCollection(shape.GetOwner()));
        }
        var control = new Control(shape.GetOwner());

        // The value 41 is passed to the reader as given.
        var rse = new ControlRecordReader(context, control, record, localizedNames, 41);
        shape.Controls.Add(control);
        rse.ProcessMode(0);
        readers.Add(rse);
    }
    public void ReadControlWithName(BlockSegment record)
    {
        if (shape.Controls == null)
        {
            shape.SetSection(new ControlCollection(shape.GetOwner()));
        }

        var control = new Control(shape.GetOwner());

        var rse = new ControlMapperXML(context, control, record, localizedNames, sectionNames);
        shape.Controls.Add(control);
        rse.ProcessMode(0);
        readers.Add(rse);
    }
    public void ReadAct(BlockSegment record)
    {
        if (shape.Acts == null)
        {
            shape.SetSection(new ActCollection(shape.GetOwner()));
        }
        var act = new Act(shape.GetOwner());

        var rse = new MenuActRecord(context, act, record, localizedNames, sectionNames);
        shape.Acts.Add(act);
        rse.ProcessMode(0);
        readers.Add(rse);
    }
    public void ReadUser(BlockSegment record)
    {
        if (shape.Users == null)
        {
            shape.SetSection(new UserCollection(shape.GetOwner()));
        }
        var user = new User(shape.GetOwner());


        FormulaRecordReader rse;
        if (context.GetVersion() <= 5)
        {
            rse = new ActiveXUserSection(context, user, record, localizedNames, sectionNames);
        }
        else
        {
            rse = new UserSectionWriter2(context, user, record, localizedNames, sectionNames);
        }

        shape.Users.Add(user);
        rse.ProcessMode(0);
        readers.Add(rse);
    }
    /// <summary>
    /// The prop id comes from the record header and the name from sectionNames. If a prop with that
    /// name already exists, such as one cloned from the master shape in ReadMasterLink, the reader
    /// writes into it instead of adding a duplicate.
    /// </summary>
    public void ReadProp(BlockSegment record)
    {
        if (shape.Props == null)
        {
            // The props collection is set through the property here, not through SetSection.
            shape.Props = new PropCollection(shape.GetOwner());
        }
        var prop = new Prop(shape.GetOwner());
        prop.ID = record.GetHeader().GetId();

        var iforeightname = sectionNames.FindById(prop.ID);
        if (iforeightname != null)
        {
            prop.Name = iforeightname.GetName();
            prop.NameU = iforeightname.GetValue();
        }

        var sh = shape.Props.FindByName(prop.Name);

        if (sh == null)
        {
            shape.Props.Add(prop);
        }
        else
        { //MasterShape already add a same Prop
            prop = sh;
        }

        FormulaRecordReader rse;
        // Versions 4 and 5 use ShapeDataPropWriter; every other version uses PropReader.
        if (context.GetVersion() == 5 || context.GetVersion() == 4)
        {
            rse = new ShapeDataPropWriter(context, prop, record, localizedNames, sectionNames);
        }
        else
        {
            rse = new PropReader(context, prop, record, localizedNames, sectionNames);
        }

        rse.ProcessMode(0);

        readers.Add(rse);
    }
    public void ReadHyperlink(BlockSegment record)
    {
        if (shape.Hyperlinks == null)
        {
            shape.SetSection(new HyperlinkCollection(shape.GetOwner()));
        }
        var hyperlink = new Hyperlink(shape.GetOwner());

        var rse = new HyperlinkSection(context, hyperlink, record, localizedNames, sectionNames);
        shape.Hyperlinks.Add(hyperlink);
        rse.ProcessMode(0);
        readers.Add(rse);
    }
    public void ReadSmartTagDef(BlockSegment record)
    {
        if (shape.SmartTagDefs == null)
        {
            shape.SetSection(new SmartTagDefCollection(shape.GetOwner()));
        }

        var smartTagDef = new SmartTagDef(shape.GetOwner());

        var rse = new SmartTagRecord(context, smartTagDef, record, localizedNames, sectionNames);
        shape.SmartTagDefs.Add(smartTagDef);
        rse.ProcessMode(0);
        readers.Add(rse);
    }
    public void ReadData1(BlockSegment record)
    {
        // Data1, Data2 and Data3 are Unicode strings read from byte 2 of their records.
        shape.Data1 = BinaryConverter.ReadUnicodeStringFrom(record.GetData(), 2);
    }
    public void ReadData2(BlockSegment record)
    {
        shape.Data2 = BinaryConverter.ReadUnicodeStringFrom(record.GetData(), 2);
    }
    public void ReadData3(BlockSegment record)
    {
        shape.Data3 = BinaryConverter.ReadUnicodeStringFrom(record.GetData(), 2);
    }
    /// <summary>
    /// Reads embedded object data into a ForeignData section that is reused if present. When the
    /// object type has the Control flag, an ActiveX context is built over the object data, named
    /// with the shape's name as it stands at this point.
    /// </summary>
    public void ReadForeignData(BlockSegment record)
    {
        if (shape.ForeignData == null)
        {
            shape.SetSection(new ForeignData(shape.GetOwner()));
        }

        new ForeignDataReader(shape.ForeignData, record, records).Execute();

        if ((shape.ForeignData.ObjectType & ObjectType.Control) != 0)
        {
            // make ActiveX Control visible
            var generator = new ActiveXControlContext(shape, false);
            generator.control = new Aspose.Diagram.ActiveXControls.UnknownControl(shape, shape.ForeignData.ObjectData, Aspose.Diagram.ActiveXControls.ActiveXPersistenceType.StreamInit);
            generator.Name = shape.Name;
            shape.ActiveXContext = generator;
        }
    }
    /// <summary>
    /// Version 5 uses OleForeignData with the bytes kept by ReadLegacyForeign; these are non-null
    /// only if a VersionFour record with a type 152 sub-record came earlier in the loop. Other
    /// versions use ForeignDataLoader.
    /// </summary>
    public void ReadForeignDataLegacy(BlockSegment record)
    {
        if (shape.ForeignData == null)
        {
            shape.SetSection(new ForeignData(shape.GetOwner()));
        }
        if (context.GetVersion() == 5)
        {
            new OleForeignData(shape.ForeignData, record, records, foreignBytes).Execute();
        }
        else
        {
            new ForeignDataLoader(shape.ForeignData, record, records).Execute();
        }
    }
    /// <summary>
    /// Sends a legacy sub-record to its reader by type id. Example: type 133 is line, 134 fill, 164
    /// Misc and 152 Foreign. Any id not listed here is ignored.
    /// </summary>
    public void DispatchLegacyRecord(int recordType, byte[] data)
    {
        if (recordType == 133)
        {
            ReadLegacyLine(data);
        }
        else if (recordType == 134)
        {
            ReadLegacyFill(data);
        }
        else if (recordType == 135)
        {
            ReadLegacyTextBlock(data);
        }
        else if (recordType == 155)
        {
            ReadLegacyXForm(data);
        }
        else if (recordType == 157)
        {
            ReadLegacyXForm1D(data);
        }
        else if (recordType == 132)
        {
            ReadLegacyEvent(data);
        }
        else if (recordType == 156)
        {
            ReadLegacyTextXForm(data);
        }
        else if (recordType == 160)
        {
            ReadLegacyProtection(data);
        }
        else if (recordType == 164)
        {
            ReadLegacyMisc(data);
        }
        else if (recordType == 167)
        {
            ReadLegacyLayerMem(data);
        }
        else if (recordType == 163)
        {
            ReadLegacyHelp(data);
        }
        else if (recordType == 152)
        {
            ReadLegacyForeign(data);
        }
    }
    public void ReadLegacyLine(byte[] data)
    {
        if (shape.Line == null)
        {
            shape.SetSection(new Line(shape.GetOwner()));
        }

        var rse = new LineStyleApplier(context, shape.Line, data);
        rse.ProcessMode(0);
        readers.Add(rse);
    }
    public void ReadLegacyFill(byte[] data)
    {
        if (shape.Fill == null)
        {
            shape.SetSection(new Fill(shape.GetOwner()));
        }

        var rse = new FillStyleRecord(context, shape.Fill, data);
        rse.ProcessMode(0);
        readers.Add(rse);
    }
    public void ReadLegacyTextBlock(byte[] data)
    {
        shape.SetSection(new TextBlock(shape.GetOwner()));

        var rse = new TextBlockRecord3(context, shape.TextBlock, data);
        rse.ProcessMode(0);
        readers.Add(rse);
    }
    public void ReadLegacyXForm(byte[] data)
    {
        shape.XForm = new XForm(shape.GetOwner());

        var rse = new XFormRecord(context, shape.XForm, data);
        rse.ProcessMode(0);
        readers.Add(rse);
    }
    public void ReadLegacyXForm1D(byte[] data)
    {
        if (shape.XForm1D == null)
        {
            shape.XForm1D = new XForm1D(shape.GetOwner());
        }

        var rse = new Line1DFormulas(context, shape.XForm1D, data);
        rse.ProcessMode(0);
        readers.Add(rse);
    }
    public void ReadLegacyEvent(byte[] data)
    {
        if (shape.Event == null)
        {
            shape.Event = new Event(shape.GetOwner());
        }

        var rse = new EventBytesReader(context, shape.Event, data);
        rse.ProcessMode(0);
        readers.Add(rse);
    }
    public void ReadLegacyTextXForm(byte[] data)
    {
        shape.SetSection(new TextXForm(shape.GetOwner()));

        var rse = new TextTransformSection(context, shape.TextXForm, data);
        rse.ProcessMode(0);
        readers.Add(rse);
    }
    public void ReadLegacyProtection(byte[] data)
    {
        shape.SetSection(new Protection(shape.GetOwner()));

        var rse = new ProtectionReader(context, shape.Protection, data);
        rse.ProcessMode(0);
        readers.Add(rse);
    }
    /// <summary>
    /// After the legacy Misc section is read, the same bytes are scanned for connector ends with
    /// the 16-bit layout.
    /// </summary>
    public void ReadLegacyMisc(byte[] data)
    {
        shape.SetSection(new Misc(shape.GetOwner()));

        var rse = new MiscFlagsApplier(context, shape.Misc, data, localizedNames);
        rse.ProcessMode(0);
        readers.Add(rse);
        AddLegacyConnections(data);
    }
    public void ReadLegacyLayerMem(byte[] data)
    {
        if (shape.LayerMem == null)
        {
            shape.SetSection(new LayerMem(shape.GetOwner()));
        }

        var rse = new LayerMemberHandler(context, shape.LayerMem, data);
        rse.ProcessMode(0);
        readers.Add(rse);
    }
    public void ReadLegacyHelp(byte[] data)
    {
        shape.SetSection(new Help(shape.GetOwner()));

        var rse = new HelpSection(context, shape.Help, data);
        rse.ProcessMode(0);
        readers.Add(rse);
    }
    /// <summary>
    /// The bytes are also kept in foreignBytes for a later OleInfo record; each new Foreign
    /// sub-record overwrites them.
    /// </summary>
    public void ReadLegacyForeign(byte[] data)
    {
        shape.SetSection(new Foreign(shape.GetOwner()));

        var rse = new ForeignImageWriter2(context, shape.Foreign, data);
        rse.ProcessMode(0);
        readers.Add(rse);
        foreignBytes = data;
    }
}
