/*
 * Parses a byte buffer of sections into a tree of ChartBook nodes, reading protobuf-style wire
 * types (varint, fixed32, fixed64 and length-delimited) against message templates from a catalog.
 * ReadSection sets the shared static Reader, loads the catalog from an embedded zipped resource on
 * first use and caches it in a static field. For each section it then builds a group holding the
 * section id and one child record per row. Each row's payload is either copied as raw bytes or,
 * when the catalog maps its row count to a type name, parsed by ReadMessage, which sends each tag
 * to ReadField or ReadUnknownField. All read helpers pull from the static Reader, so ReadSection
 * must set it before any of them run.
 */
using System.Collections;
using System.IO;

internal sealed class FormulaRecordReader2
{
    /// <summary>
    /// Replaced on every ReadSection call, and every helper below reads from whichever reader was
    /// set last.
    /// </summary>
    internal static RecordReader4 Reader;
    /// <summary>
    /// Loaded once and then reused by later calls; its groups, constants and tables maps supply
    /// message templates, row-count type names and enum tables.
    /// </summary>
    internal static IniLoader Catalog;

    internal static FileTarget NewToken(int index, string folderPath, string fileName)
    {
        return new FileTarget { Index = index, FolderPath = folderPath, FileName = fileName };
    }

    internal static CellValueNode NewRecord(FileTarget field, ParseToken token, object value)
    {
        // The initializer sets Token and Value again after the constructor receives them.
        return new CellValueNode(field, token, value) { Token = token, Value = value };
    }

    internal static ExpressionToken NewExpressionRecord(FileTarget field, ParseToken token, object value)
    {
        return new ExpressionToken { Token = token, Value = value };
    }

    private static void AddHeaderValue(ChildRecordSet group, int id)
    {
        // The section id is stored as field 1 with varint payload, and the node's kind is taken
        // from the field index.
        FileTarget field = NewToken(1, StringTable.GetString(-301425531), StringTable.GetString(-301283493));
        var node = new CellValueNode(field);
        node.Token.Payload = FormatCode.Varint;
        node.Token.Kind = field.Index;
        node.Value = (long)id;
        group.Values.Add(node);
    }

    private static void AddRow(ChildRecordSet group, int rowCount, ArrayList items, int length)
    {
        // Each row becomes a child record built from a catalog template, holding field 1 (row
        // count), field 2 (items) and field 3 (payload length).
        var row = new ChildRecordSet((PropertyBag2)Catalog.groups[StringTable.GetString(-301324536)]);

        FileTarget countField = NewToken(1, StringTable.GetString(-301357884), StringTable.GetString(-301283519));
        var countNode = new CellValueNode(countField);
        countNode.Token.Payload = FormatCode.Varint;
        countNode.Token.Kind = countField.Index;
        countNode.Value = (uint)rowCount;
        row.Values.Add(countNode);

        FileTarget itemsField = NewToken(2, StringTable.GetString(-301424990), StringTable.GetString(-301283519));
        // Marks field 2 as packed, so ReadLengthDelimitedValue reads such a field as a list of
        // values.
        itemsField.IsEnabled = true;
        var itemsNode = new CellValueNode(itemsField);
        itemsNode.Token.Payload = FormatCode.LengthDelimited;
        itemsNode.Token.Kind = itemsField.Index;
        itemsNode.Value = items;
        row.Values.Add(itemsNode);

        FileTarget lengthField = NewToken(3, StringTable.GetString(-301324431), StringTable.GetString(-301283519));
        var lengthNode = new CellValueNode(lengthField);
        lengthNode.Token.Payload = FormatCode.Varint;
        lengthNode.Token.Kind = lengthField.Index;
        lengthNode.Value = (uint)length;
        row.Values.Add(lengthNode);

        // The row record is length-delimited field 2 of its section group, and its size is
        // computed after all three values are added.
        row.Token.Payload = FormatCode.LengthDelimited;
        row.Token.Kind = 2;
        row.Size = row.ComputeSize();
        group.Children.Add(row);
    }

    private static ChartBook AppendNode(ChartBook parent, ChildNode node)
    {
        var book = new ChartBook(node);
        // With a null parent the node is created but attached nowhere.
        if (parent != null)
        {
            parent.AddChild(book);
        }
        return book;
    }

    internal static void ReadSection(byte[] data, ChartBook root)
    {
        Reader = new RecordReader4(data, null);
        var sectionReader = new SectionReader(Reader);

        // The catalog loads only on the first call and is reused after that.
        if (Catalog == null)
        {
            using (Stream stream = PlatformProbe.OpenManifestResource(StringTable.GetString(-301324436)))
            {
                Catalog = IniLoader.Load(ZipArchive.Open(stream));
            }
        }

        while (!Reader.IsAtEnd())
        {
            SectionHeader header = sectionReader.ReadHeader();
            var group = new ChildRecordSet((PropertyBag2)Catalog.groups[StringTable.GetString(-301279014)]);
            AddHeaderValue(group, header.Id);

            // A section with no rows skips the steps below, so its group is never attached to the
            // root.
            if (header.Rows.Count == 0)
            {
                continue;
            }

            int index = 0;
            // One ChartBook per section wraps the group, and each row's record is added to it as a
            // child.
            var parent = new ChartBook(group);
            foreach (RecordBuffer2 row in header.Rows)
            {
                index++;
                int length = row.Length;
                int rowCount = row.RowCount;
                string typeName = null;

                AddRow(group, row.RowCount, row.Items, row.Length);
                // The group's size is computed once, after the last row record has been added.
                if (header.Rows.Count == index)
                {
                    group.Size = group.ComputeSize();
                }

                // index - 1 picks the row record AddRow just appended, because rows are added in
                // order.
                parent.AddChild(new ChartBook((ChildRecordSet)group.Children[index - 1]));
                if (index == 1)
                {
                    // The section node is attached to the root once, on its first row, so sections
                    // appear in read order.
                    root.AddChild(parent);
                }

                // The row count picks the payload type; a count with no entry in the catalog
                // leaves typeName null.
                if (Catalog.constants.ContainsKey(rowCount))
                {
                    typeName = (string)Catalog.constants[rowCount];
                }

                if (typeName == null)
                {
                    var literal = new LiteralItem();
                    // An unknown payload type is kept as exactly length raw bytes, so the reader
                    // still moves to the next row.
                    literal.Data = Reader.ReadRawBytes(length);
                    AppendNode(root, literal);
                }
                else
                {
                    // A known type is parsed as a top-level message bounded by length; both
                    // branches attach the result to the root, not to the section node.
                    ChildRecordSet message = ReadMessage(typeName, null, null, length, true);
                    AppendNode(root, message);
                }
            }
        }
    }

    private static CellValueNode ReadVarintValue(ParseToken token, FileTarget field)
    {
        var node = new CellValueNode(field);
        node.Token.Payload = FormatCode.Varint;
        node.Token.Kind = field.Index;

        // Fields with an extension read an enum number, and that raw number is stored whether or
        // not the catalog's table names it.
        if (field.HasExtension())
        {
            int value = Reader.ReadEnum();
            if (Catalog.tables.ContainsKey(field.FileName)
                && ((NamedProperties)Catalog.tables[field.FileName]).properties.ContainsKey(value))
            {
                node.Value = value;
            }
            if (node.Value == null)
            {
                node.Value = value;
            }
            return node;
        }

        // Other varint fields choose their reader by the field's type name; booleans are read as
        // an Int32 and become true when nonzero.
        string typeName = field.FileName;
        if (typeName == StringTable.GetString(-301284197))
        {
            node.Value = Reader.ReadInt32();
        }
        else if (typeName == StringTable.GetString(-301284177))
        {
            node.Value = Reader.ReadInt64();
        }
        else if (typeName == StringTable.GetString(-301283519))
        {
            node.Value = Reader.ReadUInt32();
        }
        else if (typeName == StringTable.GetString(-301283493))
        {
            node.Value = Reader.ReadUInt64();
        }
        else if (typeName == StringTable.GetString(-301284164))
        {
            node.Value = Reader.ReadSInt32();
        }
        else if (typeName == StringTable.GetString(-301283498))
        {
            node.Value = Reader.ReadSInt64();
        }
        else if (typeName == StringTable.GetString(-301284133))
        {
            node.Value = Reader.ReadInt32() != 0;
        }
        else
        {
            // A type name with no varint reader is rejected instead of being guessed.
            throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.DataType, StringTable.GetString(-301324475));
        }

        return node;
    }

    private static ArrayList ReadPackedValues(FileTarget field)
    {
        var values = new ArrayList();
        // A length prefix gives the byte span; values are read until the position reaches its end,
        // so a length of 0 gives an empty list.
        int length = Reader.ReadInt32();
        int end = Reader.Position + length;

        while (Reader.Position < end)
        {
            // The type is checked for each value, and any name without a reader throws, even
            // partway through the list.
            string typeName = field.FileName;
            if (typeName == StringTable.GetString(-301284197))
            {
                values.Add(Reader.ReadInt32());
            }
            else if (typeName == StringTable.GetString(-301284177))
            {
                values.Add(Reader.ReadInt64());
            }
            else if (typeName == StringTable.GetString(-301406199))
            {
                values.Add(Reader.ReadFloat());
            }
            else if (typeName == StringTable.GetString(-301365089))
            {
                values.Add(Reader.ReadDouble());
            }
            else if (typeName == StringTable.GetString(-301284164))
            {
                values.Add(Reader.ReadSInt32());
            }
            else if (typeName == StringTable.GetString(-301283498))
            {
                values.Add(Reader.ReadSInt64());
            }
            else if (typeName == StringTable.GetString(-301283519))
            {
                values.Add(Reader.ReadUInt32());
            }
            else if (typeName == StringTable.GetString(-301283493))
            {
                values.Add(Reader.ReadUInt64());
            }
            else if (typeName == StringTable.GetString(-301284119))
            {
                values.Add(Reader.ReadFixed32());
            }
            else if (typeName == StringTable.GetString(-301284097))
            {
                values.Add(Reader.ReadFixed64());
            }
            else if (typeName == StringTable.GetString(-301284144))
            {
                values.Add(Reader.ReadSFixed32());
            }
            else if (typeName == StringTable.GetString(-301284159))
            {
                values.Add(Reader.ReadSFixed64());
            }
            else if (typeName == StringTable.GetString(-301284133))
            {
                values.Add(Reader.ReadInt32() != 0);
            }
            else
            {
                throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.DataType, StringTable.GetString(-301324475));
            }
        }

        return values;
    }

    private static CellValueNode ReadLengthDelimitedValue(ParseToken token, FileTarget field)
    {
        var node = new CellValueNode(field);
        node.Token.Payload = FormatCode.LengthDelimited;
        node.Token.Kind = field.Index;

        // Packed fields are checked first, then nested messages, and only then string or bytes.
        if (field.IsEnabled)
        {
            node.Value = ReadPackedValues(field);
            return node;
        }

        if (field.HasExtension())
        {
            // Passing -1 makes ReadMessage take the nested message's length from a prefix in the
            // stream.
            node.Value = ReadMessage(field.FileName, field.FolderPath, token, -1, false);
            return node;
        }

        string typeName = field.FileName;
        if (typeName == StringTable.GetString(-301353596))
        {
            node.Value = Reader.ReadString();
        }
        else if (typeName == StringTable.GetString(-301284221))
        {
            node.Value = Reader.ReadBytes();
        }
        else
        {
            throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.DataType, StringTable.GetString(-301324475));
        }

        return node;
    }

    private static CellValueNode ReadFixed64Value(ParseToken token, FileTarget field)
    {
        var node = new CellValueNode(field);
        node.Token.Payload = FormatCode.Fixed64;
        node.Token.Kind = field.Index;

        string typeName = field.FileName;
        // Only 8-byte types are accepted for fixed64 payloads: unsigned, signed and double.
        if (typeName == StringTable.GetString(-301284097))
        {
            node.Value = Reader.ReadFixed64();
        }
        else if (typeName == StringTable.GetString(-301284159))
        {
            node.Value = Reader.ReadSFixed64();
        }
        else if (typeName == StringTable.GetString(-301365089))
        {
            node.Value = Reader.ReadDouble();
        }
        else
        {
            throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.DataType, StringTable.GetString(-301324475));
        }

        return node;
    }

    private static CellValueNode ReadFixed32Value(ParseToken token, FileTarget field)
    {
        var node = new CellValueNode(field);
        node.Token.Payload = FormatCode.Fixed32;
        node.Token.Kind = field.Index;

        string typeName = field.FileName;
        // Only 4-byte types are accepted for fixed32 payloads: unsigned, signed and float.
        if (typeName == StringTable.GetString(-301284119))
        {
            node.Value = Reader.ReadFixed32();
        }
        else if (typeName == StringTable.GetString(-301284144))
        {
            node.Value = Reader.ReadSFixed32();
        }
        else if (typeName == StringTable.GetString(-301406199))
        {
            node.Value = Reader.ReadFloat();
        }
        else
        {
            throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.DataType, StringTable.GetString(-301325149));
        }

        return node;
    }

    private static void ReadField(ChildRecordSet group, ParseToken token, FileTarget field)
    {
        CellValueNode node;
        // The wire type in the tag, not the field's declared type, chooses the reader; an
        // unsupported wire type throws.
        switch (token.Payload)
        {
            case FormatCode.Varint:
                node = ReadVarintValue(token, field);
                break;
            case FormatCode.Fixed64:
                node = ReadFixed64Value(token, field);
                break;
            case FormatCode.LengthDelimited:
                node = ReadLengthDelimitedValue(token, field);
                break;
            case FormatCode.Fixed32:
                node = ReadFixed32Value(token, field);
                break;
            default:
                throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.DataType, StringTable.GetString(-301325175));
        }

        node.Token.Kind = field.Index;
        // A nested message result goes to the group's child records, and every other value goes to
        // its value list.
        if (node.Descriptor.HasExtension() && node.Value is ChildNode)
        {
            group.Children.Add((ChildNode)node.Value);
            return;
        }

        group.Values.Add(node);
    }

    /// <summary>
    /// Fields missing from the template are kept with their tag and a raw value, so they are not
    /// dropped from the tree.
    /// </summary>
    private static void ReadUnknownField(ChildRecordSet group, ParseToken token)
    {
        var item = new ExpressionToken();
        switch (token.Payload)
        {
            case FormatCode.LengthDelimited:
                item.Value = Reader.ReadBytes();
                break;
            case FormatCode.Varint:
                item.Value = Reader.ReadRawVarint64();
                break;
            case FormatCode.Fixed32:
                // Unknown 4- and 8-byte fields are read as float and double; any other wire type
                // adds the item with a null value.
                item.Value = Reader.ReadFloat();
                break;
            case FormatCode.Fixed64:
                item.Value = Reader.ReadDouble();
                break;
        }

        item.Token.Payload = token.Payload;
        item.Token.Kind = token.Kind;
        group.Values.Add(item);
    }

    private static ChildRecordSet ReadMessage(string typeName, string path, ParseToken token, int length, bool topLevel)
    {
        // A null type name is treated like a name missing from the catalog.
        PropertyBag2 template = typeName == null ? null : (PropertyBag2)Catalog.groups[typeName];
        if (template == null)
        {
            // The message bytes are skipped before the throw, using the given length or, when it
            // is -1, a length prefix.
            if (length != -1)
            {
                Reader.Skip(length);
            }
            else
            {
                Reader.Skip(Reader.ReadInt32());
            }
            throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.DataType, StringTable.GetString(-301278388));
        }

        // Reading is bounded by the given length or by a prefixed length, so the tag loop stays
        // inside this message.
        if (length != -1)
        {
            Reader.PushLimit(length);
        }
        else
        {
            Reader.PushLengthLimit();
        }

        // A new property bag is built from the template's name, full name and fields, so setting
        // FullName below does not touch the catalog entry.
        var group = new ChildRecordSet(new PropertyBag2(template.Name, template.FullName, template.Fields));
        group.IsTopLevel = topLevel;
        group.Properties.FullName = path;
        if (token != null)
        {
            // The group gets its own token carrying the same kind and payload as the caller's.
            group.Token = new ParseToken(token.Kind, token.Payload);
        }

        while (true)
        {
            ParseToken tag = Reader.ReadTag();
            // A tag whose Kind is 0 ends the message.
            if (tag.Kind == 0)
            {
                break;
            }

            FileTarget field = null;
            // Tag numbers are looked up in the template's fields; numbers not found there go to
            // ReadUnknownField.
            if (template.Fields.ContainsKey(tag.Kind))
            {
                field = (FileTarget)template.Fields[tag.Kind];
            }

            if (field == null)
            {
                ReadUnknownField(group, tag);
            }
            else
            {
                ReadField(group, tag, field);
            }
        }

        // The size is computed after every field has been read, so it covers both values and child
        // records.
        group.Size = group.ComputeSize();
        return group;
    }
}
