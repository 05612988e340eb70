/*
 * Imports one master from its binary stream records. The steps run in a fixed order: the header
 * bytes set the master's properties, then the page sheet, shapes and icon are read, and the
 * connections are completed last. Foreign shapes are first rewritten so that their nested records
 * become flat BlockSegment lists on the shape node, which lets them go through the same
 * ShapeBuilder path as other shapes. One shape collection and one style collection serve the
 * page-sheet loader and every ShapeBuilder. Work deferred by the builders collects in one list
 * that is applied after all shapes are built.
 */
using System;
using Aspose.Diagram;

internal sealed class MasterImporter2 : ExecutableStep
{
    private Diagram diagram;
    private Master master;
    /// <summary>
    /// Shared by the page sheet and every shape of this master; FindOrAddShape keys it by shape ID.
    /// </summary>
    private ShapeCollection4 shapes;
    /// <summary>
    /// Styles loaded from StringRefs segments in ReadShapes and passed to every ShapeBuilder.
    /// </summary>
    private StyleCollection2 styles;
    private DocumentContext2 context;

    public MasterImporter2(Diagram diagram, Master master, RecordNode node, DocumentContext2 context)
        : base(master.GetDocument(), node)
    {
        this.diagram = diagram;
        shapes = new ShapeCollection4(diagram);
        this.master = master;
        this.context = context;
        styles = new StyleCollection2(context.GetStringTable());
    }

    protected override void Execute2()
    {
        // CompleteConnects runs only after every ShapeBuilder has been handed master.Connects.
        ReadMasterProperties();
        ReadPageSheet();
        ReadShapes();
        ReadIcon();
        CompleteConnects();
    }

    private void ReadMasterProperties()
    {
        if (GetContext().GetReader() == null)
        {
            return;
        }
        byte[] data = GetContext().GetReader().GetBytes();
        // A record shorter than 48 bytes leaves every master property at its default, including
        // Prompt.
        if (data.Length < 48)
        {
            return;
        }
        // Fields come from fixed byte offsets: 12 for align name, 40 for icon update, 42 for icon
        // size and 46 for match by name. Any non-zero flag byte counts as true.
        master.AlignName = (AlignNameValue)data[12];
        master.UniqueID = CreateUniqueId(data);
        master.IconSize = (IconSizeValue)data[42];
        master.IconUpdate = data[40] == 0 ? BOOL.False : BOOL.True;
        master.MatchByName = data[46] == 0 ? BOOL.False : BOOL.True;
        // The extended fields need 60 bytes because BaseID reads a 32-bit value at offset 56.
        if (data.Length >= 60)
        {
            master.PatternFlags = BinaryConverter.ReadInt32(data, 48);
            // Byte 49 is also the second byte of PatternFlags, and Hidden is true only when it
            // equals exactly 128.
            master.Hidden = data[49] == 128 ? BOOL.True : BOOL.False;
            master.BaseID = CreateBaseId(data);
        }
        RecordNode prompt = GetContext().FindChild(VisioStreamRecord.Prompt);
        if (prompt != null)
        {
            // Version 6 and earlier store the prompt as a null-terminated string; later versions
            // store it as Unicode.
            if (context.GetVersion() <= 6)
            {
                master.Prompt = BinaryConverter.ReadNullTerminatedString(prompt.GetReader().GetBytes(), 0);
                return;
            }
            master.Prompt = BinaryConverter.ReadUnicodeStringFrom(prompt.GetReader().GetBytes(), 0);
        }
    }

    private Guid CreateUniqueId(byte[] data)
    {
        // Only 6 bytes come from the record, at offsets 18 and 22, and the remaining Guid fields
        // are constants. Two masters that differ only in other bytes therefore get the same
        // UniqueID.
        Guid id = new Guid(BinaryConverter.ReadInt32(data, 18), BinaryConverter.ReadInt16(data, 22), 0, 142, 64, 0, 96, 140, 243, 5, 178);
        return id;
    }

    private Guid CreateBaseId(byte[] data)
    {
        // The parts are taken out of order: the first field from offset 56, the next two from 52
        // and 54, and the last eight bytes from 32 to 39.
        Guid id = new Guid(BinaryConverter.ReadInt32(data, 56), BinaryConverter.ReadInt16(data, 52), BinaryConverter.ReadInt16(data, 54), data[32], data[33], data[34], data[35], data[36], data[37], data[38], data[39]);
        return id;
    }

    private void ReadPageSheet()
    {
        RecordNode pageSheet = GetContext().FindChild(VisioStreamRecord.PageSheet);
        if (pageSheet != null)
        {
            // Skipped when the master has no page sheet record.
            new PageLoader(diagram, master.PageSheet, pageSheet.GetAttributes(), context, shapes, styles).Execute();
        }
    }

    private void ReadShapes()
    {
        // Foreign shapes must get their segments before the loop below reads node attributes.
        ImportForeignShapes();
        BinaryConverter.RenumberPageShapes(GetContext());
        ItemList2 pending = new ItemList2();
        RecordNode group = GetContext().FindChild(VisioStreamRecord.ShapeGroup);
        if (group != null)
        {
            for (int index = 0; index < group.GetAttributes().Count; index++)
            {
                BlockSegment segment = group.GetAttributes()[index];
                // A StringRefs segment counts only when it directly follows a ShapeID or
                // ChildShapeID segment. The index > 0 test keeps the lookup of the previous
                // segment in range. Only the single ShapeGroup child returned by FindChild is
                // scanned.
                if (index > 0 && segment.GetChunkObject() == VisioSectionType.StringRefs)
                {
                    VisioSectionType previous = group.GetAttributes()[index - 1].GetChunkObject();
                    if (previous == VisioSectionType.ShapeID || previous == VisioSectionType.ChildShapeID)
                    {
                        styles.Load(segment, context.GetVersion());
                    }
                }
            }
        }
        // position counts every child, including empty and non-shape records, so it always equals
        // the child's index in GetChildren.
        int position = 0;
        foreach (RecordNode node in GetContext().GetChildren())
        {
            if (node.GetAttributes().Count > 0)
            {
                if (node.GetTypedHeader() == VisioStreamRecord.Shape
                    || node.GetTypedHeader() == VisioStreamRecord.ShapeGroup
                    || node.GetTypedHeader() == VisioStreamRecord.ShapeForeign
                    || node.GetTypedHeader() == VisioStreamRecord.ShapeGuide)
                {
                    int shapeId = node.GetAttributes()[0].GetHeader().GetLeft();
                    // Version 5 and earlier may store 65535 instead of an ID, and then the child
                    // index is used instead; the third child, for example, gets ID 2.
                    if (shapeId == 65535 && context.GetVersion() <= 5)
                    {
                        shapeId = position;
                    }
                    Shape shape = shapes.FindOrAddShape(shapeId);
                    new ShapeBuilder(diagram, shape, master.Connects, node.GetAttributes(), context, shapes, styles, pending).Execute();
                }
            }
            position++;
        }
        // Applied once after the loop, so the work the builders queued sees every shape of the
        // master.
        pending.ApplyToAll();
    }

    private void CompleteConnects()
    {
        master.Connects.Complete();
    }

    private void ReadIcon()
    {
        RecordNode icon = GetContext().FindChild(VisioStreamRecord.Icon);
        if (icon != null)
        {
            master.Icon = IconConverter.FromRecord(icon);
        }
    }

    private void ImportForeignShapes()
    {
        // Each call appends segments in this order. AddForeignHeader runs first so that, on a node
        // with no attributes yet, its segment becomes attribute 0, which is where ReadShapes reads
        // the shape ID.
        ChunkCollection foreignShapes = GetContext().FindChildren(VisioStreamRecord.ShapeForeign);
        foreach (RecordNode node in foreignShapes)
        {
            AddForeignHeader(node);
            AddPropList(node);
            AddUserList(node);
            AddGeometry(node);
            AddOleInfo(node);
            AddForeignData(node);
            AddText(node);
            AddConnections(node);
            AddCharList(node);
        }
    }

    private void AddForeignHeader(RecordNode node)
    {
        // In version 5 and earlier the record's first 32 bytes become the header, zero-filled if
        // the record is shorter. The header carries the 65535 ID that ReadShapes replaces with the
        // child index.
        if (context.GetVersion() <= 5)
        {
            byte[] header = new byte[32];
            byte[] source = node.GetReader().GetBytes();
            Array.Copy(source, 0, header, 0, Math.Min(source.Length, 32));
            BlockSegment segment = new BlockSegment(new ChunkHeader(VisioSectionType.ShapeForeign, header.Length), header, 0);
            segment.GetHeader().SetLeft(65535);
            node.GetAttributes().Add(segment);
            return;
        }
        // Newer records of 68 bytes or fewer get no header segment.
        if (node.GetReader().GetBytes().Length <= 68)
        {
            return;
        }
        byte[] record = node.GetReader().GetBytes();
        // Byte 64 gives a count. The header keeps the first 76 bytes and appends that many 32-bit
        // indices, so count 3 makes 88 bytes with 0, 1 and 2 at offsets 76, 80 and 84. A record of
        // 69 to 75 bytes leaves the missing bytes zero.
        int count = record[64];
        byte[] data = new byte[76 + count * 4];
        Array.Copy(record, 0, data, 0, Math.Min(record.Length, 76));
        for (int index = 0; index < count; index++)
        {
            BinaryConverter.WriteInt32(index, data, 76 + index * 4);
        }
        BlockSegment block = new BlockSegment(new ChunkHeader(VisioSectionType.ShapeForeign, data.Length), data, 0);
        node.GetAttributes().Add(block);
    }

    private void AddPropList(RecordNode node)
    {
        RecordNode propList = node.FindChild(VisioStreamRecord.PropList);
        if (propList != null)
        {
            // Version 5 and earlier copy the whole property list as one VersionFour segment. Newer
            // versions copy each child that has a reader, tagged with the child's own record type.
            if (context.GetVersion() <= 5)
            {
                byte[] data = propList.GetReader().GetBytes();
                BlockSegment segment = new BlockSegment(new ChunkHeader(VisioSectionType.VersionFour, data.Length), data, 0);
                node.GetAttributes().Add(segment);
                return;
            }
            foreach (RecordNode child in propList.GetChildren())
            {
                if (child.GetReader() != null)
                {
                    byte[] bytes = child.GetReader().GetBytes();
                    BlockSegment segment = new BlockSegment(new ChunkHeader((VisioSectionType)child.GetHeader().GetRecordType(), bytes.Length), bytes, 0);
                    node.GetAttributes().Add(segment);
                }
            }
        }
    }

    private void AddCharList(RecordNode node)
    {
        RecordNode charList = node.FindChild(VisioStreamRecord.CharList);
        if (charList != null)
        {
            foreach (RecordNode child in charList.GetChildren())
            {
                // Each child becomes a segment tagged with its record type. Unlike AddPropList,
                // this method reads every child's reader with no null test.
                byte[] bytes = child.GetReader().GetBytes();
                BlockSegment segment = new BlockSegment(new ChunkHeader((VisioSectionType)child.GetHeader().GetRecordType(), bytes.Length), bytes, 0);
                node.GetAttributes().Add(segment);
            }
        }
    }

    private void AddConnections(RecordNode node)
    {
        RecordNode connections = node.FindChild(VisioStreamRecord.ConnectionList);
        if (connections != null)
        {
            foreach (RecordNode child in connections.GetChildren())
            {
                byte[] bytes = child.GetReader().GetBytes();
                BlockSegment segment = new BlockSegment(new ChunkHeader((VisioSectionType)child.GetHeader().GetRecordType(), bytes.Length), bytes, 0);
                node.GetAttributes().Add(segment);
            }
        }
    }

    private void AddUserList(RecordNode node)
    {
        RecordNode userList = node.FindChild(VisioStreamRecord.UserList);
        if (userList != null)
        {
            // User rows get Left values numbered from 1 in list order, while other row types keep
            // the header's default. For example, User, other, User gives 1, default, 2.
            int userIndex = 1;
            foreach (RecordNode child in userList.GetChildren())
            {
                VisioSectionType type = (VisioSectionType)child.GetHeader().GetRecordType();
                byte[] bytes = child.GetReader().GetBytes();
                BoundsBase header = new ChunkHeader(type, bytes.Length);
                if (type == VisioSectionType.User)
                {
                    header.SetLeft(userIndex);
                    userIndex++;
                }
                BlockSegment segment = new BlockSegment(header, bytes, 0);
                node.GetAttributes().Add(segment);
            }
        }
    }

    private void AddGeometry(RecordNode node)
    {
        ChunkCollection geometries = node.FindChildren(VisioStreamRecord.GeomList);
        for (int index = 0; index < geometries.Count; index++)
        {
            RecordNode geometry = geometries[index];
            // Version 5 and earlier copy each geometry record as a single segment.
            if (context.GetVersion() <= 5)
            {
                byte[] bytes = geometry.GetReader().GetBytes();
                BlockSegment segment = new BlockSegment(new ChunkHeader(VisioSectionType.GeomList, bytes.Length), bytes, 0);
                node.GetAttributes().Add(segment);
            }
            else
            {
                // The list segment is the record's first 32 bytes plus one 32-bit row index per
                // child. Two rows make 40 bytes, holding 0 and 1 at offsets 32 and 36. Its Left is
                // the geometry's position among the GeomList children.
                byte[] listData = new byte[32 + geometry.GetChildren().Count * 4];
                byte[] geometryData = geometry.GetReader().GetBytes();
                Array.Copy(geometryData, 0, listData, 0, Math.Min(geometryData.Length, 32));
                BoundsBase header = new ChunkHeader(VisioSectionType.GeomList, listData.Length);
                header.SetLeft(index);
                BlockSegment listSegment = new BlockSegment(header, listData, 0);
                node.GetAttributes().Add(listSegment);
                for (int rowIndex = 0; rowIndex < geometry.GetChildren().Count; rowIndex++)
                {
                    BinaryConverter.WriteInt32(rowIndex, listSegment.GetData(), 32 + rowIndex * 4);
                    RecordNode row = geometry.GetChildren()[rowIndex];
                    VisioSectionType rowType = (VisioSectionType)row.GetHeader().GetRecordType();
                    byte[] rowData = row.GetReader().GetBytes();
                    header = new ChunkHeader(rowType, rowData.Length);
                    // A row's Left is its index within its own geometry and restarts at 0 for the
                    // next geometry.
                    header.SetLeft(rowIndex);
                    BlockSegment rowSegment = new BlockSegment(header, rowData, 0);
                    node.GetAttributes().Add(rowSegment);
                }
            }
        }
    }

    private void AddOleInfo(RecordNode node)
    {
        RecordNode oleInfo = node.FindChild(VisioStreamRecord.OleInfo);
        if (oleInfo != null)
        {
            // The OLE record's own segment comes before its children's segments; AddText follows
            // the same parent-then-children order.
            byte[] bytes = oleInfo.GetReader().GetBytes();
            BlockSegment segment = new BlockSegment(new ChunkHeader(VisioSectionType.OleInfo, bytes.Length), bytes, 0);
            node.GetAttributes().Add(segment);
            foreach (RecordNode child in oleInfo.GetChildren())
            {
                bytes = child.GetReader().GetBytes();
                BlockSegment childSegment = new BlockSegment(new ChunkHeader((VisioSectionType)child.GetHeader().GetRecordType(), bytes.Length), bytes, 0);
                node.GetAttributes().Add(childSegment);
            }
        }
    }

    private void AddText(RecordNode node)
    {
        RecordNode text = node.FindChild(VisioStreamRecord.Text);
        if (text != null)
        {
            byte[] bytes = text.GetReader().GetBytes();
            BlockSegment segment = new BlockSegment(new ChunkHeader(VisioSectionType.Text, bytes.Length), bytes, 0);
            node.GetAttributes().Add(segment);
            foreach (RecordNode child in text.GetChildren())
            {
                bytes = child.GetReader().GetBytes();
                BlockSegment childSegment = new BlockSegment(new ChunkHeader((VisioSectionType)child.GetHeader().GetRecordType(), bytes.Length), bytes, 0);
                node.GetAttributes().Add(childSegment);
            }
        }
    }

    private void AddForeignData(RecordNode node)
    {
        RecordNode foreignData = node.FindChild(VisioStreamRecord.ForeignData);
        if (foreignData != null)
        {
            byte[] bytes = foreignData.GetReader().GetBytes();
            BlockSegment segment = new BlockSegment(new ChunkHeader(VisioSectionType.ForeignData, bytes.Length), bytes, 0);
            node.GetAttributes().Add(segment);
        }
    }
}
