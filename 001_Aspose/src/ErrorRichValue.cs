/*
 * Represents an error held as a rich value. Each error kind has one shared instance, except spill
 * errors, which FromCode creates fresh each time. WriteRichValue fills the context with a label
 * and a list of typed entries and returns a record whose values line up with those entries by
 * position. ReadRichValue reverses this: it looks up the stored structure by the record's
 * structure index and matches each value to the key of its entry.
 */
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;

using Aspose.Cells;

internal class ErrorRichValue : CellRichValue
{
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal ErrorCellValueType ErrorKind = ErrorCellValueType.Unknown;
    
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int ArgIndex = -1;

    internal ErrorRichValue(ErrorCellValueType errorKind)
    {
        this.ErrorKind = errorKind;
    }

    internal ErrorRichValue(ErrorCellValueType errorKind, int argIndex)
    {
        this.ErrorKind = errorKind;
        this.ArgIndex = argIndex;
    }

    /// <summary>
    /// FromCode returns these shared instances without copying them, so changing a field on one
    /// changes it for every caller.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static ErrorRichValue BlockedError = new ErrorRichValue(ErrorCellValueType.Blocked);
    
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static ErrorRichValue BusyError = new ErrorRichValue(ErrorCellValueType.Busy);
    
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static ErrorRichValue CalcError = new ErrorRichValue(ErrorCellValueType.Calc);
    
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static ErrorRichValue ConnectError = new ErrorRichValue(ErrorCellValueType.Connect);
    
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static ErrorRichValue NameError = new ErrorRichValue(ErrorCellValueType.Name);
    
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static ErrorRichValue ValueError = new ErrorRichValue(ErrorCellValueType.Value);
    
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static ErrorRichValue RefError = new ErrorRichValue(ErrorCellValueType.Ref);
    
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static ErrorRichValue NotAvailableError = new ErrorRichValue(ErrorCellValueType.NA);
    
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static ErrorRichValue FieldError = new ErrorRichValue(ErrorCellValueType.Field);
    
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static ErrorRichValue UnknownError = new ErrorRichValue(ErrorCellValueType.Unknown);
    
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static ErrorRichValue TimeOutError = new ErrorRichValue(ErrorCellValueType.TimeOut);
    
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static ErrorRichValue ExternalError = new ErrorRichValue(ErrorCellValueType.External);
    
    /// <summary>
    /// Maps a stored error code to an error value. Codes 1, 2 and 5 all give ValueError, code 8
    /// gives a new SpillErrorValue, and codes with no case, such as 0, 7, 11 or 15, give
    /// UnknownError.
    /// </summary>
    internal static ErrorRichValue FromCode(int code)
    {
        switch (code)
        {
            case 1:
            case 2:
            case 5:
                return ValueError;
            case 3:
                return RefError;
            case 4:
                return NameError;
            case 6:
                return NotAvailableError;
            case 10:
                return BlockedError;
            case 14:
                return BusyError;
            case 13:
                return CalcError;
            case 9:
                return ConnectError;
            case 12:
                return FieldError;
            // A fresh object, so ReadRichValue can set its offsets without affecting any other
            // value.
            case 8:
                return new SpillErrorValue();
            case 19:
                return TimeOutError;
            case 18:
                return ExternalError;
            default:
                return UnknownError;
        }
    }
    
    internal override RichValueKind GetValueKind()
    {
        return RichValueKind.Error;
    }

    public override ErrorCellValueType ErrorValue
    {
        get
        {
            return ErrorKind;
        }
    }

    /// <summary>
    /// Entries are added in a fixed order: column offset (spill only), error type, row offset
    /// (spill only), then sub-type when ArgIndex is not -1. The values list grows in step, so value
    /// i belongs to entry i. A spill error with column offset 2, row offset 3 and no sub-type gives
    /// the values "2", its error code, "3".
    /// </summary>
    internal override CellRecord2 WriteRichValue(ExportContext5 context, IBookSource book)
    {
        context.Label = StringTable.Get(-300958636);
        context.Entries = new List<TypedValue>();
        TypedValue entry = null;
        List<string> values = new List<string>();
        if (ErrorKind == ErrorCellValueType.Spill)
        {
            SpillErrorValue spill = this as SpillErrorValue;
            entry = new TypedValue(StringTable.Get(-301086839), ColumnKey.ColumnOffset, DataCategory.Integer);
            context.Entries.Add(entry);
            values.Add(NumberFormatter.ToText(spill.ColumnOffset));
        }
        entry = new TypedValue(StringTable.Get(-300958649), ColumnKey.ErrorType, DataCategory.Integer);
        context.Entries.Add(entry);
        // The error type is written as the enum's integer value.
        values.Add(NumberFormatter.ToText((int)ErrorValue));
        if (ErrorKind == ErrorCellValueType.Spill)
        {
            SpillErrorValue spill = this as SpillErrorValue;
            entry = new TypedValue(StringTable.Get(-300958281), ColumnKey.RowOffset, DataCategory.Integer);
            context.Entries.Add(entry);
            values.Add(NumberFormatter.ToText(spill.RowOffset));
        }
        if (ArgIndex != -1)
        {
            entry = new TypedValue(StringTable.Get(-300958304), ColumnKey.SubType, DataCategory.Integer);
            context.Entries.Add(entry);
            values.Add(NumberFormatter.ToText(ArgIndex));
        }
        return new CellRecord2 { Values = values.ToArray() };
    }
    
    /// <summary>
    /// The first pass builds the value from the error-type entry's code, and the last such entry
    /// wins if there are several. With no such entry, the method returns null. The second pass
    /// applies the other entries by key.
    /// </summary>
    internal static ErrorRichValue ReadRichValue(WorksheetCollection worksheets, CellRecord2 record)
    {
        ExportContext5 structure = worksheets.GetWorkbookData().GetRichValueData().GetStructures()[record.StructureIndex];
        ErrorRichValue value = null;
        SpillErrorValue spill = null;
        for (int index = 0; index < structure.EnsureEntries().Count; index++)
        {
            if (structure.EnsureEntries()[index].Key == ColumnKey.ErrorType)
            {
                // int.Parse throws FormatException when the stored text is not an integer.
                value = FromCode(int.Parse(record.Values[index]));
            }
        }
        if (value == null)
        {
            return value;
        }
        if (value.ErrorValue == ErrorCellValueType.Spill)
        {
            // spill stays null for every non-spill kind, so offset entries are ignored for those
            // kinds.
            spill = value as SpillErrorValue;
        }
        for (int index = 0; index < structure.EnsureEntries().Count; index++)
        {
            TypedValue entry = structure.EnsureEntries()[index];
            if (entry.Key != ColumnKey.ErrorType)
            {
                if (entry.Key == ColumnKey.RowOffset)
                {
                    if (spill != null)
                    {
                        spill.RowOffset = int.Parse(record.Values[index]);
                    }
                }
                else if (entry.Key == ColumnKey.ColumnOffset)
                {
                    if (spill != null)
                    {
                        spill.ColumnOffset = int.Parse(record.Values[index]);
                    }
                }
                else if (entry.Key == ColumnKey.SubType && value != null)
                {
                    // For non-spill kinds, FromCode returned a shared instance, so a new
                    // ErrorRichValue carrying the sub-type replaces it instead of changing the
                    // shared one. A spill value is its own object and is updated in place.
                    if (spill == null)
                    {
                        value = new ErrorRichValue(value.ErrorKind, int.Parse(record.Values[index]));
                    }
                    else
                    {
                        value.ArgIndex = int.Parse(record.Values[index]);
                    }
                }
            }
        }
        return value;
    }
}
