/*
 * Holds several unrelated helpers that share no state. IndexSorter takes values with their caller
 * positions through AddValue, sorts them into one bucket per kind and returns the positions in a
 * fixed group order from GetIndices; Clear lets it be reused. ShortDecoder turns
 * sign-and-magnitude codes into signed counts of thresholds passed, and TypeMapper maps type-name
 * strings to FieldType. ItemMatcher supplies SortedSlotBase with a value comparison and per-slot
 * Tag preparation driven by a flags word. BinaryDataView forwards to a parsed ResultPacket, and
 * ExternalConnectionRecord2 lays out a DBConnection as a byte record.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Text.RegularExpressions;

/// <summary>
/// Uses one bucket per value kind so GetIndices can emit whole groups in a fixed kind order;
/// numbers, texts and keys are sorted as they arrive, booleans and nulls stay in arrival order.
/// </summary>
internal sealed class IndexSorter
{
    /// <summary>
    /// When true, nulls get their own bucket; when false they are sorted as the number 0.
    /// </summary>
    internal bool collectNulls;
    /// <summary>
    /// Sets the group order in GetIndices and decides where AddNumber places a number equal to one
    /// already stored.
    /// </summary>
    internal bool descending;
    private System.Collections.ArrayList texts;
    /// <summary>
    /// NumberEntry values kept in ascending Number order; it is the only bucket created in the
    /// constructor, so Clear and AddNumber use it without a null check.
    /// </summary>
    private System.Collections.ArrayList numbers;
    private System.Collections.ArrayList trueIndices;
    private System.Collections.ArrayList falseIndices;
    private System.Collections.ArrayList nullIndices;
    /// <summary>
    /// Incremented once per AddValue call, nulls included, and used as the length of the GetIndices
    /// result.
    /// </summary>
    private int count;
    /// <summary>
    /// Filled only by AddKey and ordered by AlignmentCode.leq.
    /// </summary>
    private System.Collections.ArrayList keys;

    internal IndexSorter(bool collectNulls, bool descending)
    {
        numbers = new System.Collections.ArrayList();
        this.collectNulls = collectNulls;
        this.descending = descending;
        // AddText also creates texts on demand, so the bucket exists whichever way collectNulls is
        // set.
        if (!collectNulls) texts = new System.Collections.ArrayList();
    }

    /// <summary>
    /// index is the caller's position for the value and is what GetIndices hands back; keepAfter
    /// matters only for numbers.
    /// </summary>
    internal void AddValue(object value, int index, bool keepAfter)
    {
        count++;
        if (value == null)
        {
            if (collectNulls)
            {
                if (nullIndices == null) nullIndices = new System.Collections.ArrayList();
                nullIndices.Add(index);
                return;
            }
            // Without null collection a null falls through to the Double case and sorts among the
            // numbers as 0.
            value = 0.0;
        }

        switch (System.Type.GetTypeCode(value.GetType()))
        {
            case System.TypeCode.String:
                AddText((string)value, index);
                break;

            case System.TypeCode.Boolean:
                AddBoolean((bool)value, index);
                break;

            case System.TypeCode.Int32:
                AddNumber((int)value, index, keepAfter);
                break;

            case System.TypeCode.Double:
                AddNumber((double)value, index, keepAfter);
                break;

            case System.TypeCode.DateTime:
                System.DateTime date = (System.DateTime)value;
                // Dates are turned into doubles so they sort in the same bucket as numbers.
                AddNumber(Aspose.Cells.CellsHelper.GetDoubleFromDateTime(date, false), index, keepAfter);
                break;
        }
    }

    /// <summary>
    /// Linear insertion keeps the list ascending: the entry goes before the first larger number, or
    /// is appended when none is larger.
    /// </summary>
    private void AddNumber(double value, int index, bool keepAfter)
    {
        NumberEntry entry;
        entry.Number = value;
        entry.Index = index;
        entry.keepAfter = keepAfter;

        bool inserted = false;
        for (int i = 0; i < numbers.Count; i++)
        {
            NumberEntry current = (NumberEntry)numbers[i];
            if (value < current.Number)
            {
                numbers.Insert(i, entry);
                inserted = true;
                break;
            }
            // In descending mode equal values skip this branch and land after all equals, so
            // [1,3a] plus 3b gives [1,3a,3b]. Otherwise 3b goes in front of 3a, giving [1,3b,3a];
            // GetIndices reads that list backwards, so both modes emit 3a before 3b.
            if (value == current.Number && !descending)
            {
                // keepAfter on the matched entry moves the new entry past that one entry only, not
                // past every equal entry.
                if (current.keepAfter) i++;
                numbers.Insert(i, entry);
                inserted = true;
                break;
            }
        }
        if (!inserted) numbers.Add(entry);
    }

    /// <summary>
    /// Inserts before the first key for which AlignmentCode.leq is negative, so equal keys keep
    /// their arrival order.
    /// </summary>
    private void AddKey(SubtotalKind key, int index)
    {
        if (keys == null) keys = new System.Collections.ArrayList();
        KeyEntry entry;
        entry.Key = key;
        entry.Index = index;
        bool inserted = false;
        for (int i = 0; i < keys.Count; i++)
        {
            KeyEntry current = (KeyEntry)keys[i];
            if (AlignmentCode.leq(key, current.Key) < 0)
            {
                keys.Insert(i, entry);
                inserted = true;
                break;
            }
        }
        if (!inserted) keys.Add(entry);
    }

    /// <summary>
    /// The entry goes before the first stored text for which string.Compare returns -1; equal
    /// strings keep their arrival order.
    /// </summary>
    private void AddText(string text, int index)
    {
        if (texts == null) texts = new System.Collections.ArrayList();
        TextEntry entry;
        entry.Text = text;
        entry.Index = index;
        bool inserted = false;
        for (int i = 0; i < texts.Count; i++)
        {
            TextEntry current = (TextEntry)texts[i];
            if (string.Compare(text, current.Text) == -1)
            {
                texts.Insert(i, entry);
                inserted = true;
                break;
            }
        }
        if (!inserted) texts.Add(entry);
    }

    /// <summary>
    /// Booleans are not compared; each list only records the indices in the order they came.
    /// </summary>
    private void AddBoolean(bool value, int index)
    {
        if (value)
        {
            if (trueIndices == null) trueIndices = new System.Collections.ArrayList();
            trueIndices.Add(index);
        }
        else
        {
            if (falseIndices == null) falseIndices = new System.Collections.ArrayList();
            falseIndices.Add(index);
        }
    }

    /// <summary>
    /// Resets buckets and count so the sorter can be reused; numbers is emptied rather than dropped
    /// because other methods assume it exists.
    /// </summary>
    internal void Clear()
    {
        texts = null;
        numbers.Clear();
        falseIndices = null;
        trueIndices = null;
        nullIndices = null;
        count = 0;
    }

    /// <summary>
    /// Joins the buckets into one array of count positions. With descending set the order is
    /// numbers (ascending), texts, false, true, keys, nulls; otherwise the group order is reversed
    /// and the sorted lists are read backwards. Example with collectNulls: 5, "b", true, null at
    /// 0..3 give [0,1,2,3] descending and [3,2,1,0] otherwise.
    /// </summary>
    internal int[] GetIndices()
    {
        int[] result = new int[count];
        int pos = 0;

        if (descending)
        {
            if (numbers != null)
                for (int i = 0; i < numbers.Count; i++)
                    result[pos++] = ((NumberEntry)numbers[i]).Index;

            if (texts != null)
                for (int i = 0; i < texts.Count; i++)
                    result[pos++] = ((TextEntry)texts[i]).Index;

            if (falseIndices != null)
                for (int i = 0; i < falseIndices.Count; i++)
                    result[pos++] = (int)falseIndices[i];

            if (trueIndices != null)
                for (int i = 0; i < trueIndices.Count; i++)
                    result[pos++] = (int)trueIndices[i];

            if (keys != null)
                for (int i = 0; i < keys.Count; i++)
                    result[pos++] = ((KeyEntry)keys[i]).Index;

            if (nullIndices != null)
                for (int i = 0; i < nullIndices.Count; i++)
                    result[pos++] = (int)nullIndices[i];
        }
        else
        {
            if (nullIndices != null)
                for (int i = 0; i < nullIndices.Count; i++)
                    result[pos++] = (int)nullIndices[i];

            if (keys != null)
                for (int i = keys.Count - 1; i >= 0; i--)
                    result[pos++] = ((KeyEntry)keys[i]).Index;

            if (trueIndices != null)
                for (int i = 0; i < trueIndices.Count; i++)
                    result[pos++] = (int)trueIndices[i];

            if (falseIndices != null)
                for (int i = 0; i < falseIndices.Count; i++)
                    result[pos++] = (int)falseIndices[i];

            if (texts != null)
                for (int i = texts.Count - 1; i >= 0; i--)
                    result[pos++] = ((TextEntry)texts[i]).Index;

            if (numbers != null)
                for (int i = numbers.Count - 1; i >= 0; i--)
                    result[pos++] = ((NumberEntry)numbers[i]).Index;
        }

        return result;
    }

    /// <summary>
    /// Entry structs are stored boxed in ArrayLists, so each read unboxes a copy; no entry is
    /// changed after insertion.
    /// </summary>
    private struct KeyEntry
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal SubtotalKind Key;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int Index;
    }

    private struct TextEntry
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string Text;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int Index;
    }

    /// <summary>
    /// keepAfter stays with the stored number and is read only when a later equal number is
    /// inserted.
    /// </summary>
    private struct NumberEntry
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal double Number;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int Index;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool keepAfter;
    }
}

internal static class ShortDecoder
{
    /// <summary>
    /// For each output slot o, code = codes[offset+o]: bits 1-15 are a magnitude and bit 0 a sign.
    /// The result counts how many of the first thresholds.Length-1 thresholds lie below the
    /// magnitude, negated when the sign bit is 1. Example: thresholds {0,4,10,20} and code 13 give
    /// magnitude 6 and sign 1; 0 and 4 are below 6, so 2 becomes -2.
    /// </summary>
    internal static void DecodeSignedShorts(short[] thresholds, ushort[] codes, int offset, short[] output)
    {
        for (int o = 0; o < output.Length; o++)
        {
            int value = 0;
            ushort code = codes[offset + o];
            int magnitude = (code & 65534) >> 1;
            int sign = code & 1;
            for (int j = 0; j < thresholds.Length - 1; j++)
                value -= (thresholds[j] - magnitude >> 31);
            // With sign 1, -1 ^ value is ~value and adding 1 gives -value; with sign 0 the value
            // is unchanged.
            value = (-sign ^ value) + sign;
            output[o] = (short)value;
        }
    }
}

internal sealed class TypeMapper
{
    /// <summary>
    /// Matching uses the lower-cased name, so "INT32" and "int32" both map. The enum prefix test
    /// uses the original name, so only names starting with lowercase "enum" map to Enum; anything
    /// else throws a CellsException of type DataType.
    /// </summary>
    internal static FieldType ParseFieldType(string name)
    {
        string e = name.ToLower();
        switch (e)
        {
            case "double":   return FieldType.Double;
            case "float":    return FieldType.Float;
            case "int64":    return FieldType.Int64;
            case "uint64":   return FieldType.UInt64;
            case "int32":    return FieldType.Int32;
            case "fixed64":  return FieldType.Fixed64;
            case "fixed32":  return FieldType.Fixed32;
            case "bool":     return FieldType.Bool;
            case "string":   return FieldType.String;
            case "group":    return FieldType.Group;
            case "message":  return FieldType.Message;
            case "bytes":    return FieldType.Bytes;
            case "uint32":   return FieldType.UInt32;
            case "sfixed32": return FieldType.SFixed32;
            case "sfixed64": return FieldType.SFixed64;
            case "sint32":   return FieldType.SInt32;
            case "sint64":   return FieldType.SInt64;
        }
        if (name.StartsWith("enum"))
            return FieldType.Enum;
        throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.DataType, "Unknown type: " + name);
    }
}

/// <summary>
/// Supplies SortedSlotBase with Compare and OnItemMoved for formula values. In flags, bit 1 clear
/// means case-sensitive text, bit 2 allows text to be read as numbers, bit 4 flips the sign of most
/// comparisons, and bits 4 and 8 together move nqk() and Null-kind values to the other end.
/// </summary>
internal sealed class ItemMatcher : SortedSlotBase
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly EvalContext3 context;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly int flags;
    /// <summary>
    /// Maps text from bzic() to an int that becomes the slot's Tag through ArrayValue; null means
    /// no overrides.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly System.Collections.Hashtable overrides;

    internal ItemMatcher(CellItem2[] items, EvalContext3 context, int flags, System.Collections.Hashtable overrides) : base(items)
    {
        this.context = context;
        this.flags = flags;
        this.overrides = overrides;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override bool HasPendingChanges()    { return (flags & 4) != 0; }
    internal bool IsCaseSensitive()           { return (flags & 1) == 0; }
    internal bool ResolveLinks()           { return (flags & 2) != 0; }

    /// <summary>
    /// Prepares the Tag of slot index. For nql() items the slot is marked inactive and the Tag is,
    /// first match wins, the override from overrides, the number parsed when bit 2 is set, or the
    /// item itself. Other items keep themselves as Tag and are marked inactive unless nqk() holds.
    /// </summary>
    internal override void OnItemMoved(object item, int index)
    {
        FormulaValue2 value = (FormulaValue2)item;
        if (value.nql())
        {
            arrd[index].MarkInactive();
            StringValue2 text = (StringValue2)value;
            if (overrides != null && overrides.ContainsKey(text.bzic()))
            {
                // The (int) cast unboxes, so override values must be boxed ints or an
                // InvalidCastException follows.
                arrd[index].Tag = new ArrayValue((int)overrides[text.bzic()]);
                return;
            }
            if (ResolveLinks())
            {
                // A null result means the text did not parse, and the code falls through to
                // keeping the text.
                FormulaValue2 parsed = ValueConverter2.ParseLiteralNumber(text.bzic(), context);
                if (parsed != null)
                {
                    arrd[index].Tag = parsed;
                    return;
                }
            }
            arrd[index].Tag = item;
            // This bzic call runs only when the text itself stays as the Tag, passing the context
            // comparer and the case flag.
            text.bzic(context.alwv.aayk, IsCaseSensitive());
            return;
        }
        arrd[index].Tag = item;
        if (!value.nqk()) arrd[index].MarkInactive();
    }

    /// <summary>
    /// Orders by kind first, then within a kind. For mixed kinds it returns a difference of kind
    /// codes: a Double first against a second of kind code 3 gives 1-3 = -2, or 3-1 = 2 when bit 4
    /// is set.
    /// </summary>
    public override int Compare(object x, object y)
    {
        FormulaValue2 first = (FormulaValue2)x;
        FormulaValue2 second = (FormulaValue2)y;
        if (ReferenceEquals(first, second)) return 0;

        // Checked before the kind switch, so when second.nqk() holds first is ordered before it
        // whatever its kind, unless bits 4 and 8 are both set.
        if (second.nqk())
        {
            return ((flags & 12) != 12) ? -1 : 1;
        }

        switch (first.GetValueKind())
        {
            case ValueKind4.Null:
                // A Null-kind first is ordered after second, and the order reverses when bits 4
                // and 8 are both set.
                return ((flags & 12) != 12) ? 1 : -1;

            case ValueKind4.Error:
                // nqn() on second makes the pair equal; otherwise ordering is by kind code against
                // 4.
                if (second.nqn()) return 0;
                return HasPendingChanges() ? (int)second.GetValueKind() - 4 : 4 - (int)second.GetValueKind();

            case ValueKind4.Double:
                if (second.nqm())
                {
                    // Zero is returned before the flip so that reversing never breaks equality.
                    int result = NumberBase.CompareDoubles(((NumberValue)first).aiuj(), ((NumberValue)second).aiuj());
                    if (result == 0) return 0;
                    return HasPendingChanges() ? -result : result;
                }
                return HasPendingChanges() ? (int)second.GetValueKind() - 1 : 1 - (int)second.GetValueKind();

            case ValueKind4.String:
                if (second.nql())
                {
                    StringValue2 left = (StringValue2)first, right = (StringValue2)second;
                    int result;
                    // If either value lacks a bzid() result the texts are compared through the
                    // context comparer with the case flag; otherwise the bzid() values are
                    // compared with CompareTo.
                    if (left.bzid() == null || right.bzid() == null)
                        result = context.alwv.aayk.Compare(left.bzic(), right.bzic(), IsCaseSensitive());
                    else
                        result = left.bzid().CompareTo(right.bzid());
                    if (result == 0) return 0;
                    return HasPendingChanges() ? -result : result;
                }
                return HasPendingChanges() ? (int)second.GetValueKind() - 2 : 2 - (int)second.GetValueKind();

            case ValueKind4.Boolean:
                // Against a scalar second this never returns 0: it returns -1 when first.IsTrue()
                // equals HasPendingChanges(), otherwise 1.
                if (second.IsScalar())
                    return ((BoolValue)first).IsTrue() == HasPendingChanges() ? -1 : 1;
                return HasPendingChanges() ? (int)second.GetValueKind() - 3 : 3 - (int)second.GetValueKind();

            case ValueKind4.Array:
                // When second's kind code is 0 the two are ordered by the difference of their
                // bsgq() values, reversed under bit 4; against any other kind the first goes
                // before it, or after it under bit 4.
                if ((int)second.GetValueKind() == 0)
                    return HasPendingChanges() ? ((ArrayValue)second).bsgq() - ((ArrayValue)first).bsgq() : ((ArrayValue)first).bsgq() - ((ArrayValue)second).bsgq();
                return HasPendingChanges() ? 1 : -1;

            default:
                // Any other kind is logged when ShouldLog allows, then ordered after second.
                if (ExceptionFormatter.ShouldLog()) ExceptionFormatter.LogMessage("type: " + first.GetValueKind().ToString());
                return 1;
        }
    }

    /// <summary>
    /// Tag value made by OnItemMoved from an overrides entry; order holds that int.
    /// </summary>
    private sealed class ArrayValue : ArrayViewBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int order;
        internal ArrayValue(int order) : base((ValueKind6)64, ValueKind4.Null, false) { this.order = order; }
    }
}

/// <summary>
/// Parsing happens once in the byte-array constructor; every getter then forwards to the same
/// packet.
/// </summary>
internal sealed class BinaryDataView
{
    private readonly ResultPacket packet;
    public BinaryDataView(ResultPacket packet) { this.packet = packet; }
    public BinaryDataView(byte[] data) : this(Parse(data)) { }

    private static ResultPacket Parse(byte[] data)
    {
        return ResultPacket.bfrh((object)data);
    }

    public StreamHandle GetFirstSection() { return packet.bfrj(); }
    public SignerInfo GetSecondSection() { return packet.bfrk(); }
    /// <summary>
    /// True when bfrl() on the packet returns a value rather than null.
    /// </summary>
    public bool HasTrailer() { return packet.bfrl() != null; }
    public ResultPacket GetSource() { return packet; }
}

/// <summary>
/// Builds the byte body for a DBConnection in syg, with syh fixed to 203.
/// </summary>
internal sealed class ExternalConnectionRecord2 : RecordBase
{
    internal ExternalConnectionRecord2(Aspose.Cells.ExternalConnections.DBConnection connection)
    {
        syh = 203;
        // 5 fixed bytes: 4 for the command type and 1 for the option flags. Each string then adds
        // a 4-byte slot plus 2 bytes per char, e.g. ConnectionInfo "abc" and Command "select" give
        // 5 + 10 + 16 = 31.
        int size = 5;
        // ConnectionInfo gets a slot even when null, because the write below is unconditional.
        if (connection.ConnectionInfo != null) size += 4 + connection.ConnectionInfo.Length * 2;
        else size += 4;
        byte options = 0;
        // Option bit 2 marks a Command and bit 1 marks cezk, so the flags byte tells which
        // optional strings follow.
        if (connection.Command != null) { size += 4 + connection.Command.Length * 2; options |= 2; }
        if (connection.cezk != null) { size += 4 + connection.cezk.Length * 2; options |= 1; }
        int pos = 0;
        syg = new byte[size];
        // Write command type
        switch (connection.CommandType)
        {
            // The command type code goes in byte 0; a type not listed leaves 0, the same code as
            // None.
            case Aspose.Cells.ExternalConnections.OLEDBCommandType.CubeName:         syg[pos] = 1; break;
            case Aspose.Cells.ExternalConnections.OLEDBCommandType.None:             syg[pos] = 0; break;
            case Aspose.Cells.ExternalConnections.OLEDBCommandType.DefaultInformation: syg[pos] = 4; break;
            case Aspose.Cells.ExternalConnections.OLEDBCommandType.SqlStatement:     syg[pos] = 2; break;
            case Aspose.Cells.ExternalConnections.OLEDBCommandType.TableName:        syg[pos] = 3; break;
            case Aspose.Cells.ExternalConnections.OLEDBCommandType.WebBasedList:     syg[pos] = 5; break;
        }
        // Bytes 1-3 stay zero because a new byte array is zero-filled.
        pos += 4; // bytes 0-3
        syg[pos] = options;
        pos++;
        // Each write returns the next position, so the strings follow one another in the order
        // ConnectionInfo, Command, cezk, matching the space reserved above.
        pos = BinaryRecordCodec.WriteEmptyableString(syg, pos, connection.ConnectionInfo);
        if (connection.Command != null) pos = BinaryRecordCodec.WriteEmptyableString(syg, pos, connection.Command);
        if (connection.cezk != null) pos = BinaryRecordCodec.WriteEmptyableString(syg, pos, connection.cezk);
    }
}
