/*
 * Represents a rich-value cell that points at a metadata record by index and optionally carries a
 * typed cached value. ParseFromRecord reads the index from a source record, uses it through
 * ResolveSheetValue to find the condition group, and fills ValueData from the type and value
 * attributes. WriteTo produces a record holding just the reference index in one integer column.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Aspose.Cells;

internal sealed class RichValueCell : CellRichValue
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int ReferenceIndex;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal CellRecord4 ValueData;

    [SpecialName]
    internal override RichValueKind GetValueKind()
    {
        return RichValueKind.Reference;
    }

    [SpecialName]
    internal override CellRecord4 ValueStore()
    {
        return ValueData;
    }

    /// <summary>
    /// The record's first value is one-based, so "3" selects Groups[2].
    /// </summary>
    internal override ConditionGroup ResolveSheetValue(WorksheetCollection sheets)
    {
        IBookSource source = sheets.GetBookContext().Source;
        int index = NumberFormatter.ParseInt(source.Records[ReferenceIndex].Values[0]) - 1;
        return source.GetMetadata().Groups[index];
    }

    internal void CopyFrom(RichValueCell other)
    {
        this.Context = other.Context;
        this.ReferenceIndex = other.ReferenceIndex;
        this.ValueData = other.ValueData;
    }

    internal static RichValueCell ParseFromRecord(WorksheetCollection sheets, CellRecord2 record, IBookSource source)
    {
        RichValueCell cell = new RichValueCell();
        cell.ReferenceIndex = NumberFormatter.ParseInt(record.Values[0]);
        string value;
        // The group must resolve before any value is parsed, so a bad reference index fails here.
        int groupIndex = cell.ResolveSheetValue(sheets).GetIndex(sheets);
        var data = new CellRecord4 {Index = groupIndex};
        if (record.Attributes != null)
        {
            // A null type attribute falls back to a default type string; only the first character
            // chooses the case below.
            string type = record.Attributes[0] == null ? StringTable.GetString(-301110655) : record.Attributes[0];
            value = record.Attributes[1];
            // ValueData is assigned only when attributes exist, so cells without them keep
            // ValueData null.
            cell.ValueData = data;
            {
                char kind = type[0];
                // An unrecognised type letter leaves Kind and Value at their defaults.
                switch (kind)
                {
                    case 'b':
                        data.Kind = ValueKind5.Boolean;
                        data.Value = EnumStringConverter.IsTrueFlag(value);
                        break;
                    case 'n':
                        data.Kind = ValueKind5.Number;
                        data.Value = NumberFormatter.ParseDouble(value);
                        break;
                    case 'e':
                        data.Kind = ValueKind5.Error;
                        var error = ErrorValue.FromText(value);
                        if (error != null)
                        {
                            data.Value = error.GetCode();
                        }
                        else
                        {
                            // Error text that isn't recognised is stored as the fixed code 36.
                            data.Value = (byte)36;
                        }
                        break;
                    case 's':
                        data.Kind = ValueKind5.String;
                        data.Value = value;
                        break;
                }
            }
        }
        return cell;
    }

    /// <summary>
    /// Each call replaces the context's label and column list with a single integer column.
    /// </summary>
    internal override CellRecord2 WriteTo(ExportContext5 context, IBookSource source)
    {
        context.Label = StringTable.GetString(-300958318);
        context.Entries = new List<TypedValue>();
        TypedValue entry = null;
        var values = new List<string>();
        entry = new TypedValue(StringTable.GetString(-300958213), ColumnKey.Integer, DataCategory.Value);
        context.Entries.Add(entry);
        // The index is written in invariant form, so it parses back the same regardless of
        // culture.
        values.Add(NumberFormatter.ToInvariantString(ReferenceIndex));
        string[] result = new string[values.Count];
        int position = 0;
        foreach (string item in values)
        {
            result[position++] = item;
        }
        return new CellRecord2 {Values = result};
    }
}
