/*
 * Builds chart records as ChildRecordSet trees. Each builder looks up a schema in
 * FormulaRecordReader2.Catalog under a StringTable key, sometimes with a caller-given suffix. It
 * then adds one CellValueNode per value, tagged with its schema field index and a format code,
 * sets the header in most cases, and sets Size last, after every value and child is in place.
 * Nested records get their own sizes before they are added to a parent. CreateIndexBook wraps its
 * result in ChartBook objects, and ToComparisonCode maps operator types to comparison codes.
 */
using System;
using System.Collections;
using System.Drawing;
using Aspose.Cells;

/// <summary>
/// helper for chart records
/// </summary>
internal sealed class ChartFactory
{
    /// <summary>
    /// Splits a new GUID's 16 bytes into two 64-bit halves, bytes 0–7 and 8–15, read in the
    /// machine's byte order by BitConverter, and packs them into a CellRef.
    /// </summary>
    internal static CellRef NewGuidPair()
    {
        Guid myguid = Guid.NewGuid();

        //get the guid as two 64-bit halves
        long id = BitConverter.ToInt64(myguid.ToByteArray(), 0);
        long id2 = BitConverter.ToInt64(myguid.ToByteArray(), 8);

        return new CellRef(id, id2);
    }

    //color
    internal static ChildRecordSet CreateColorRecord(int type, Color color, int flag)
    {
        // Field 1 stores the type; only type 1 is built, and any other type throws a
        // CellsException.
        ChildRecordSet record = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301324874)]);
        // Each value is created from the schema field whose index matches its ParseToken, so the
        // two indices must stay in step whenever fields change.
        CellValueNode node = FormulaRecordReader2.NewRecord((FileTarget)record.Schema.Fields[1], new ParseToken(1, FormatCode.Variable), type);
        record.Values.Add(node);

        // Each 0–255 channel is divided by 255f, so 255 becomes 1.0 and 128 about 0.502. Alpha
        // goes to field 6, and field 12 is set to 1.
        if (type == 1)
        {
            //red
            node = FormulaRecordReader2.NewRecord((FileTarget)record.Schema.Fields[3], new ParseToken(3, FormatCode.Variable), color.R / 255f);
            record.Values.Add(node);
            //green
            node = FormulaRecordReader2.NewRecord((FileTarget)record.Schema.Fields[4], new ParseToken(4, FormatCode.Variable), color.G / 255f);
            record.Values.Add(node);
            //blue
            node = FormulaRecordReader2.NewRecord((FileTarget)record.Schema.Fields[5], new ParseToken(5, FormatCode.Variable), color.B / 255f);
            record.Values.Add(node);
            //opacity
            node = FormulaRecordReader2.NewRecord((FileTarget)record.Schema.Fields[6], new ParseToken(6, FormatCode.Variable), color.A / 255f);
            record.Values.Add(node);

            node = FormulaRecordReader2.NewRecord((FileTarget)record.Schema.Fields[12], new ParseToken(12, FormatCode.Variable), 1);
            record.Values.Add(node);
        }
        else
        {
            throw new CellsException(ExceptionType.IO, StringTable.Get(-301324891));
        }

        // The header kind comes from the caller's flag, as in the other single-value builders.
        record.Header.Payload = FormatCode.Variable;
        record.Header.Kind = flag;
        record.Size = record.ComputeSize();
        return record;
    }

    //long64
    internal static ChildRecordSet CreateLongRecord(long value, int flag)
    {
        // Holds a single 64-bit value in field 1 with the fixed format code.
        ChildRecordSet record = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301324921)]);

        CellValueNode node = FormulaRecordReader2.NewRecord((FileTarget)record.Schema.Fields[1], new ParseToken(1, FormatCode.Fixed), value);
        record.Values.Add(node);
        record.Header.Payload = FormatCode.Variable;
        record.Header.Kind = flag;
        record.Size = record.ComputeSize();
        return record;
    }

    //long64 with name
    internal static ChildRecordSet CreateNamedRecord(long value, string name, int flag)
    {
        // Uses the same catalog key as CreateLinkRecord and differs only in the title. The nested
        // initializer sets Title on the object the record's Schema property returns; it does not
        // assign a new schema.
        ChildRecordSet record = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301278985)]) { Schema = { Title = name } };

        CellValueNode node = FormulaRecordReader2.NewRecord((FileTarget)record.Schema.Fields[1], new ParseToken(1, FormatCode.Fixed), value);
        record.Values.Add(node);
        record.Header.Payload = FormatCode.Variable;
        record.Header.Kind = flag;
        record.Size = record.ComputeSize();
        return record;
    }

    internal static ChildRecordSet CreateLinkRecord(long value, int flag)
    {
        // Same layout as CreateNamedRecord without a title; both CreateLinkedRecord overloads
        // attach one of these as a child.
        ChildRecordSet record = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301278985)]);

        CellValueNode node = FormulaRecordReader2.NewRecord((FileTarget)record.Schema.Fields[1], new ParseToken(1, FormatCode.Fixed), value);
        record.Values.Add(node);
        record.Header.Payload = FormatCode.Variable;
        record.Header.Kind = flag;
        record.Size = record.ComputeSize();
        return record;
    }

    /// <summary>
    /// Appends a three-value child to parent: the count as uint in field 1, the items list in field
    /// 2 and the flags as uint in field 3. The tokens come from NewToken rather than from the
    /// schema, so each node's Token.Kind is copied from its target's Index by hand. parent.Size is
    /// not updated here; the caller must recompute it, as CreateIndexBook does.
    /// </summary>
    internal static void AddIndexList(ChildRecordSet parent, int count, ArrayList items, int flags)
    {
        ChildRecordSet record = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301324536)]);

        // The second StringTable key is shared by all three tokens; only the first key differs
        // between them.
        FileTarget target = FormulaRecordReader2.NewToken(1, StringTable.Get(-301357884), StringTable.Get(-301283519));
        CellValueNode node = new CellValueNode(target);
        node.Token.Payload = FormatCode.Fixed;
        node.Token.Kind = target.Index;
        node.Value = (uint)count;
        record.Values.Add(node);

        target = FormulaRecordReader2.NewToken(2, StringTable.Get(-301424990), StringTable.Get(-301283519));
        // The list is the only value given the variable format and the only token marked enabled.
        target.IsEnabled = true;
        node = new CellValueNode(target);
        node.Token.Payload = FormatCode.Variable;
        node.Token.Kind = target.Index;
        node.Value = items;
        record.Values.Add(node);

        target = FormulaRecordReader2.NewToken(3, StringTable.Get(-301324431), StringTable.Get(-301283519));
        node = new CellValueNode(target);
        node.Token.Payload = FormatCode.Fixed;
        node.Token.Kind = target.Index;
        node.Value = (uint)flags;
        record.Values.Add(node);

        record.Header.Payload = FormatCode.Variable;
        record.Header.Kind = 2;
        record.Size = record.ComputeSize();
        parent.Children.Add(record);
    }

    /// <summary>
    /// Parses indexes as comma-separated unsigned numbers, so "3,5,7" gives 3u, 5u and 7u. An empty
    /// part such as in "3,,7", a trailing comma or a negative number makes Convert.ToUInt32 throw.
    /// The returned ChartBook wraps the record and has one child book for the index list.
    /// </summary>
    internal static ChartBook CreateIndexBook(ChartBook book, long id, int count, string indexes)
    {
        ChildRecordSet record = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301279014)]);

        CellValueNode node = FormulaRecordReader2.NewRecord((FileTarget)record.Schema.Fields[1], new ParseToken(1, FormatCode.Fixed), id);
        record.Values.Add(node);

        ArrayList items = new ArrayList();
        foreach (string index in indexes.Split(new char[] { ',' }))
        {
            items.Add(Convert.ToUInt32(index));
        }
        AddIndexList(record, count, items, 0);
        // Recomputed only after AddIndexList has appended the child.
        record.Size = record.ComputeSize();

        ChartBook result = new ChartBook(record);
        // Children[0] is the index list, because AddIndexList added the only child this record
        // has.
        ChartBook child = new ChartBook((ChildRecordSet)record.Children[0]);
        result.AddChild(child);
        return result;
    }

    /// <summary>
    /// Builds an index book as CreateIndexBook does and merges it into book through
    /// ChartBook.Merge.
    /// </summary>
    internal static void AppendIndexBook(ChartBook book, long id, int count, string indexes)
    {
        ChartBook created = CreateIndexBook(book, id, count, indexes);
        ChartBook.Merge(book, created);
    }

    /// <summary>
    /// The catalog key is a StringTable prefix followed by value, so value selects the schema
    /// variant. The four fields get the fixed values 7u, 99f, 0u and 0u.
    /// </summary>
    internal static ChildRecordSet CreateDefaultStyle(string value)
    {
        ChildRecordSet record = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301356944) + value]);

        CellValueNode node = FormulaRecordReader2.NewRecord((FileTarget)record.Schema.Fields[1], new ParseToken(1, FormatCode.Fixed), 7u);
        record.Values.Add(node);

        node = FormulaRecordReader2.NewRecord((FileTarget)record.Schema.Fields[2], new ParseToken(2, FormatCode.Fixed), 99f);
        record.Values.Add(node);

        node = FormulaRecordReader2.NewRecord((FileTarget)record.Schema.Fields[3], new ParseToken(3, FormatCode.Fixed), 0u);
        record.Values.Add(node);
        node = FormulaRecordReader2.NewRecord((FileTarget)record.Schema.Fields[4], new ParseToken(4, FormatCode.Fixed), 0u);
        record.Values.Add(node);

        record.Header.Payload = FormatCode.Variable;
        record.Header.Kind = 2;
        record.Size = record.ComputeSize();
        return record;
    }

    /// <summary>
    /// Width, height and srcType are cast to uint without a range check, so in the default
    /// unchecked context −1 is stored as 4294967295. The four byte arrays take the variable format,
    /// and the header kind is 5.
    /// </summary>
    internal static ChildRecordSet CreateImageRecord(string value, int width, int height, byte[] data, byte[] data2, int srcType, byte[] value3, byte[] value4)
    {
        ChildRecordSet record = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301356944) + value]);

        CellValueNode node = FormulaRecordReader2.NewRecord((FileTarget)record.Schema.Fields[1], new ParseToken(1, FormatCode.Fixed), (uint)width);
        record.Values.Add(node);

        node = FormulaRecordReader2.NewRecord((FileTarget)record.Schema.Fields[2], new ParseToken(2, FormatCode.Fixed), (uint)height);
        record.Values.Add(node);

        node = FormulaRecordReader2.NewRecord((FileTarget)record.Schema.Fields[3], new ParseToken(3, FormatCode.Variable), data);
        record.Values.Add(node);
        node = FormulaRecordReader2.NewRecord((FileTarget)record.Schema.Fields[4], new ParseToken(4, FormatCode.Variable), data2);
        record.Values.Add(node);
        node = FormulaRecordReader2.NewRecord((FileTarget)record.Schema.Fields[5], new ParseToken(5, FormatCode.Fixed), (uint)srcType);
        record.Values.Add(node);

        node = FormulaRecordReader2.NewRecord((FileTarget)record.Schema.Fields[6], new ParseToken(6, FormatCode.Variable), value3);
        record.Values.Add(node);
        node = FormulaRecordReader2.NewRecord((FileTarget)record.Schema.Fields[7], new ParseToken(7, FormatCode.Variable), value4);
        record.Values.Add(node);

        record.Header.Payload = FormatCode.Variable;
        record.Header.Kind = 5;
        record.Size = record.ComputeSize();
        return record;
    }

    /// <summary>
    /// Two uint values plus a child link record whose header kind is 4. The child's size is
    /// computed inside CreateLinkRecord before it is attached, and this record's size is computed
    /// last.
    /// </summary>
    internal static ChildRecordSet CreateLinkedRecord(string value, int value1, int value2, long id)
    {
        ChildRecordSet record = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301356944) + value]);

        CellValueNode node = FormulaRecordReader2.NewRecord((FileTarget)record.Schema.Fields[1], new ParseToken(1, FormatCode.Fixed), (uint)value1);
        record.Values.Add(node);
        node = FormulaRecordReader2.NewRecord((FileTarget)record.Schema.Fields[2], new ParseToken(2, FormatCode.Fixed), (uint)value2);
        record.Values.Add(node);

        ChildRecordSet link = CreateLinkRecord(id, 4);
        record.Children.Add(link);

        record.Header.Payload = FormatCode.Variable;
        record.Header.Kind = 3;
        record.Size = record.ComputeSize();
        return record;
    }

    /// <summary>
    /// Field 2 is always 1u. The text goes in field 3 under the fixed format code, unlike the byte
    /// arrays in CreateImageRecord, which use the variable one.
    /// </summary>
    internal static ChildRecordSet CreateTextRecord(string value, int value1, string text)
    {
        ChildRecordSet record = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301356944) + value]);

        CellValueNode node = FormulaRecordReader2.NewRecord((FileTarget)record.Schema.Fields[1], new ParseToken(1, FormatCode.Fixed), (uint)value1);
        record.Values.Add(node);
        node = FormulaRecordReader2.NewRecord((FileTarget)record.Schema.Fields[2], new ParseToken(2, FormatCode.Fixed), 1u);
        record.Values.Add(node);
        node = FormulaRecordReader2.NewRecord((FileTarget)record.Schema.Fields[3], new ParseToken(3, FormatCode.Fixed), text);
        record.Values.Add(node);

        record.Header.Payload = FormatCode.Variable;
        record.Header.Kind = 3;
        record.Size = record.ComputeSize();
        return record;
    }

    /// <summary>
    /// Builds a three-level tree: this record, a group of header kind 5 and one item of header kind
    /// 1 inside it. Sizes are computed innermost first, item, then group, then this record, each
    /// after its children are added.
    /// </summary>
    internal static ChildRecordSet CreateGroupRecord(string value, int value1)
    {
        ChildRecordSet record = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301356944) + value]);

        CellValueNode node = FormulaRecordReader2.NewRecord((FileTarget)record.Schema.Fields[1], new ParseToken(1, FormatCode.Fixed), (uint)value1);
        record.Values.Add(node);
        node = FormulaRecordReader2.NewRecord((FileTarget)record.Schema.Fields[2], new ParseToken(2, FormatCode.Fixed), 1u);
        record.Values.Add(node);

        ChildRecordSet group = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301280633)]);
        ChildRecordSet item = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301280532)]);
        item.Header.Kind = 1;
        item.Size = item.ComputeSize();
        group.Children.Add(item);
        group.Header.Kind = 5;
        group.Size = group.ComputeSize();
        record.Children.Add(group);

        record.Header.Payload = FormatCode.Variable;
        record.Header.Kind = 3;
        record.Size = record.ComputeSize();
        return record;
    }

    /// <summary>
    /// Like the other CreateLinkedRecord overload, except that field 2 is fixed at 1u and the
    /// link's header kind comes from flag instead of 4.
    /// </summary>
    internal static ChildRecordSet CreateLinkedRecord(string value, int value1, long id, int flag)
    {
        ChildRecordSet record = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301356944) + value]);

        CellValueNode node = FormulaRecordReader2.NewRecord((FileTarget)record.Schema.Fields[1], new ParseToken(1, FormatCode.Fixed), (uint)value1);
        record.Values.Add(node);
        node = FormulaRecordReader2.NewRecord((FileTarget)record.Schema.Fields[2], new ParseToken(2, FormatCode.Fixed), 1u);
        record.Values.Add(node);

        ChildRecordSet link = CreateLinkRecord(id, flag);
        record.Children.Add(link);

        record.Header.Payload = FormatCode.Variable;
        record.Header.Kind = 3;
        record.Size = record.ComputeSize();
        return record;
    }

    /// <summary>
    /// Holds two 64-bit values in fields 1 and 2.
    /// </summary>
    internal static ChildRecordSet CreatePairRecord(long value, long value2, int flag)
    {
        ChildRecordSet record = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301324818)]);

        CellValueNode node = FormulaRecordReader2.NewRecord((FileTarget)record.Schema.Fields[1], new ParseToken(1, FormatCode.Fixed), value);
        record.Values.Add(node);
        node = FormulaRecordReader2.NewRecord((FileTarget)record.Schema.Fields[2], new ParseToken(2, FormatCode.Fixed), value2);
        record.Values.Add(node);

        record.Header.Payload = FormatCode.Variable;
        record.Header.Kind = flag;
        record.Size = record.ComputeSize();
        return record;
    }

    /// <summary>
    /// Uses the Double format code, while CreatePointRecord and CreateSizeRecord below use Float
    /// for their two fields.
    /// </summary>
    internal static ChildRecordSet CreateDoubleRecord(double value, int flag)
    {
        ChildRecordSet record = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301324834)]);

        CellValueNode node = FormulaRecordReader2.NewRecord((FileTarget)record.Schema.Fields[1], new ParseToken(1, FormatCode.Double), value);
        record.Values.Add(node);

        record.Header.Payload = FormatCode.Variable;
        record.Header.Kind = flag;
        record.Size = record.ComputeSize();
        return record;
    }

    internal static ChildRecordSet CreatePointRecord(float x, float y, int flag)
    {
        ChildRecordSet record = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301324850)]);

        CellValueNode node = FormulaRecordReader2.NewRecord((FileTarget)record.Schema.Fields[1], new ParseToken(1, FormatCode.Float), x);
        record.Values.Add(node);
        node = FormulaRecordReader2.NewRecord((FileTarget)record.Schema.Fields[2], new ParseToken(2, FormatCode.Float), y);
        record.Values.Add(node);

        record.Header.Payload = FormatCode.Variable;
        record.Header.Kind = flag;
        record.Size = record.ComputeSize();
        return record;
    }

    internal static ChildRecordSet CreateSizeRecord(float width, float height, int flag)
    {
        ChildRecordSet record = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301325610)]);

        CellValueNode node = FormulaRecordReader2.NewRecord((FileTarget)record.Schema.Fields[1], new ParseToken(1, FormatCode.Float), width);
        record.Values.Add(node);
        node = FormulaRecordReader2.NewRecord((FileTarget)record.Schema.Fields[2], new ParseToken(2, FormatCode.Float), height);
        record.Values.Add(node);

        record.Header.Payload = FormatCode.Variable;
        record.Header.Kind = flag;
        record.Size = record.ComputeSize();
        return record;
    }

    /// <summary>
    /// Makes a new GUID through NewGuidPair and splits it with CellRef.Unpack into four uint parts
    /// before building the record.
    /// </summary>
    internal static ChildRecordSet CreateGuidRecord(int flag)
    {
        uint index, index2, index3, index4;
        CellRef.Unpack(CellRef.Unpack(NewGuidPair()), out index, out index2, out index3, out index4);
        return CreateGuidRecord(index, index2, index3, index4, flag);
    }

    /// <summary>
    /// CellRef.Unpack splits guid into the four uint parts; the text forms it accepts are set
    /// there.
    /// </summary>
    internal static ChildRecordSet CreateGuidRecord(string guid, int flag)
    {
        uint index, index2, index3, index4;
        CellRef.Unpack(guid, out index, out index2, out index3, out index4);
        return CreateGuidRecord(index, index2, index3, index4, flag);
    }

    /// <summary>
    /// The four parts go into schema fields 2 to 5.
    /// </summary>
    internal static ChildRecordSet CreateGuidRecord(uint index, uint index2, uint index3, uint index4, int flag)
    {
        ChildRecordSet record = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301279037)]);

        CellValueNode node = FormulaRecordReader2.NewRecord((FileTarget)record.Schema.Fields[2], new ParseToken(2, FormatCode.Fixed), index);
        record.Values.Add(node);
        CellValueNode node2 = FormulaRecordReader2.NewRecord((FileTarget)record.Schema.Fields[3], new ParseToken(3, FormatCode.Fixed), index2);
        record.Values.Add(node2);
        CellValueNode node3 = FormulaRecordReader2.NewRecord((FileTarget)record.Schema.Fields[4], new ParseToken(4, FormatCode.Fixed), index3);
        record.Values.Add(node3);
        CellValueNode node4 = FormulaRecordReader2.NewRecord((FileTarget)record.Schema.Fields[5], new ParseToken(5, FormatCode.Fixed), index4);
        record.Values.Add(node4);

        record.Header.Payload = FormatCode.Variable;
        record.Header.Kind = flag;
        record.Size = record.ComputeSize();
        return record;
    }

    /// <summary>
    /// Maps each listed OperatorType to the ComparisonCode of the same name, None included; any
    /// other value throws a CellsException of type DataType.
    /// </summary>
    internal static ComparisonCode ToComparisonCode(OperatorType type)
    {
        ComparisonCode code;
        switch (type)
        {
            case OperatorType.Equal:
                code = ComparisonCode.Equal;
                break;
            case OperatorType.NotEqual:
                code = ComparisonCode.NotEqual;
                break;
            case OperatorType.GreaterThan:
                code = ComparisonCode.GreaterThan;
                break;
            case OperatorType.GreaterOrEqual:
                code = ComparisonCode.GreaterOrEqual;
                break;
            case OperatorType.LessThan:
                code = ComparisonCode.LessThan;
                break;
            case OperatorType.LessOrEqual:
                code = ComparisonCode.LessOrEqual;
                break;
            case OperatorType.None:
                code = ComparisonCode.None;
                break;
            default:
                throw new CellsException(ExceptionType.DataType, StringTable.Get(-301323009));
        }
        return code;
    }
}
