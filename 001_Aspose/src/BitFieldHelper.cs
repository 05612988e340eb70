/// <summary>
/// Wraps a 14-byte token that points into a worksheet table, and turns it into an ordinary cell or
/// area reference when the formula is evaluated. ResolveReference reads four things from the token
/// bytes: the sheet reference, the table id, the column span and the row-item kind. It then finds
/// the table and builds a ReferenceExpression. For a link to another workbook, it formats the token
/// as text and parses it again in that workbook. GetSharedFormulaTarget keeps that result in the
/// formula cache when a cache exists. The Evaluate and Resolve overrides first make sure the cache
/// exists, then pass the call to the resolved reference; in scalar mode they answer for a single
/// cell instead. The static helpers read and patch the same byte layout directly in a token buffer,
/// without building an instance.
/// </summary>
internal sealed class BitFieldHelper : ReferenceBase {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly int contextIndex;
    /// <summary>
    /// The base class gets the token bytes, the start offset and a fixed length of 14, which is the
    /// size of the layout the helpers below read.
    /// </summary>
    public BitFieldHelper(byte[] bytes, int offset, int contextIndex) : base(bytes, offset, 14) {
        this.contextIndex = contextIndex;
    }
    public override bool IsShared() {
        return true;
    }
    public override ValueKind6 GetFormulaKind() {
        // Bits 2 and 3 of byte 5 select the kind. A byte of 0x04 gives 64 and 0x08 gives 96. When
        // both bits are set (12), the switch falls to the default of 32.
        switch (tokenBytes[tokenOffset + 5] & 12) {
        case 0:
            return (ValueKind6)32;
        case 4:
            return (ValueKind6)64;
        case 8:
            return (ValueKind6)96;
        default:
            return (ValueKind6)32;
        }
    }
    public override ValueKind6 GetResultType(EvalContext3 context) {
        return (ValueKind6)32;
    }
    public override FormulaValue2 Resolve(EvalContext3 context) {
        return GetSharedFormulaTarget(context).Resolve(context);
    }
    public override FormulaValue2 GetSharedFormulaTarget(EvalContext3 context) {
        // When a cache is present, the reference is resolved once and reused. Without a cache,
        // every call looks the table up again.
        if (formulaCache != null) {
            if (formulaCache.CachedValue == null) {
                formulaCache.CachedValue = this.ResolveReference(context);
            }
            return formulaCache.CachedValue;
        }
        return this.ResolveReference(context);
    }
    public override FormulaValue2 GetRawValue(EvalContext3 context) {
        return GetSharedFormulaTarget(context);
    }
    /// <summary>
    /// Reads the unsigned 16-bit value at offset 2. ResolveReference uses this value as the index
    /// into the workbook's sheet reference list.
    /// </summary>
    internal static int ReadFirstRow(byte[] bytes, int offset) {
        return System.BitConverter.ToUInt16(bytes, offset + 2);
    }
    internal static void WriteFirstRow(byte[] bytes, int offset, int value) {
        ValueConverter.WriteInt16(bytes, offset + 2, (short)value);
    }
    internal static int ReadFormulaIndex(byte[] bytes, int offset) {
        return System.BitConverter.ToInt32(bytes, offset + 6);
    }
    internal static void WriteFormulaIndex(byte[] bytes, int offset, int value) {
        ValueConverter.WriteInt32(bytes, offset + 6, value);
    }
    /// <summary>
    /// Bit 4 of byte 5 marks the token as invalid. ResolveReference returns a reference error as
    /// soon as it sees this bit.
    /// </summary>
    internal static bool IsFlagSet(byte[] bytes, int offset) {
        return (bytes[offset + 5] & 16) != 0;
    }
    internal static void MarkInvalid(byte[] bytes, int offset) {
        bytes[offset + 5] |= 16;
    }
    internal static bool IsExtended(byte[] bytes, int offset) {
        return (bytes[offset + 5] & 48) != 0;
    }
    internal int GetFirstRow() {
        return System.BitConverter.ToUInt16(tokenBytes, tokenOffset + 2);
    }
    internal int GetFormulaIndex() {
        return System.BitConverter.ToInt32(tokenBytes, tokenOffset + 6);
    }
    /// <summary>
    /// Clears the low two bits of byte 4, then sets mode 1 when first equals last and mode 2 for a
    /// span. It stores first at offset 10 and last at offset 12. ResolveReference reads these two
    /// values as column positions inside the table.
    /// </summary>
    internal void SetRowRange(int first, int last) {
        byte[] bytes = tokenBytes;
        int offset = tokenOffset;
        bytes[offset + 4] &= 252;
        if (first == last) {
            bytes[offset + 4] |= 1;
        } else {
            bytes[offset + 4] |= 2;
        }
        ValueConverter.WriteInt16(bytes, offset + 10, (short)first);
        ValueConverter.WriteInt16(bytes, offset + 12, (short)last);
    }
    internal static void ShiftRows(byte[] bytes, int offset, int delta, int limit) {
        // Mode 0 means the token stores no explicit span, so there is nothing to shift.
        int mode = bytes[offset + 4] & 3;
        if (mode < 1) {
            return;
        }
        int value = System.BitConverter.ToUInt16(bytes, offset + 10);
        value += delta;
        // An index pushed below zero, or to the limit or beyond, invalidates the whole token
        // instead of being clamped. Example: value 3 with delta -5 gives -2, so the invalid bit is
        // set and offset 10 keeps its old value.
        if (value < 0 || value >= limit) {
            MarkInvalid(bytes, offset);
            return;
        }
        ValueConverter.WriteInt16(bytes, offset + 10, (short)value);
        if (mode > 1) {
            mode = System.BitConverter.ToUInt16(bytes, offset + 12);
            mode += delta;
            if (mode < 0 || mode >= limit) {
                MarkInvalid(bytes, offset);
                return;
            }
            ValueConverter.WriteInt16(bytes, offset + 12, (short)mode);
        }
    }
    internal FormulaValue2 ResolveReference(EvalContext2 context) {
        Aspose.Cells.Tables.ListObject table;
        int startRow, startColumn, endColumn, endRow, offset;
        ArrayCellInfo sheetRef;
        byte[] bytes = tokenBytes;
        offset = tokenOffset;
        // A token already marked invalid, for example by ShiftRows, resolves straight to a
        // reference error.
        if ((bytes[offset + 5] & 16) != 0) {
            return ErrorValue.RefError;
        }
        int itemKind;
        char[] chars;
        FormulaParser3 parser;
        FormulaValue2 value;
        int sheetRefIndex = System.BitConverter.ToUInt16(bytes, offset + 2);
        Aspose.Cells.WorksheetCollection worksheets = context.GetWorksheets();
        bool isThisRow;
        EvalContext3 evalContext;
        Aspose.Cells.Workbook externalWorkbook;
        System.Text.StringBuilder text;
        FormulaValue2 thisRowValue;
        CellRange range;
        MergeAreaCollection sheetRefs = worksheets.GetSheetReferences();
        if (sheetRefIndex >= sheetRefs.Count) {
            return ErrorValue.RefError;
        }
        sheetRef = sheetRefs[sheetRefIndex];
        Token2 token;
        // If the sheet reference points at an external link that is not internal, the token is
        // resolved against the linked workbook. Only a context of kind 3 can do this.
        if (!worksheets.GetExternalLinks()[sheetRef.ExternalIndex].IsInternal()) {
            if (context.Kind() != (RefKind)3) {
                return ErrorValue.RefError;
            }
            evalContext = (EvalContext3)context;
            externalWorkbook = worksheets.GetExternalLinks()[sheetRef.ExternalIndex].GetWorkbook(evalContext);
            if (externalWorkbook == null) {
                return ErrorValue.RefError;
            }
            // The token is written back as formula text, using this token's context index, so the
            // external workbook can parse it in its own terms.
            FormatOptions options = evalContext.CreateFormatOptions();
            options.SetTokens(bytes, offset, offset + tokenLength).SetContextIndex(contextIndex);
            text = new System.Text.StringBuilder();
            options.AppendTo(text, true);
            options.Dispose();
            chars = new char[text.Length];
            text.CopyTo(0, chars, 0, chars.Length);
            parser = new FormulaParser3(externalWorkbook, (CellFlags2)3, false);
            token = parser.ParseCharsToToken(chars, 0, chars.Length).ResolveSelf(chars, parser);
            // The parsed text must produce a token of type 247 that reduces to the same kind of
            // table reference; anything else gives a reference error. Every exit path disposes the
            // parser.
            if (token.TypeCode() != 247) {
                parser.Dispose();
                return ErrorValue.RefError;
            }
            value = token.ReduceTo(chars, parser);
            if (value.TokenKind() != TokenKind() || !(value is BitFieldHelper)) {
                parser.Dispose();
                return ErrorValue.RefError;
            }
            // The reparsed token is resolved with the parser as its context. Only a result that is
            // a cell reference gets rebound to this context and the external index.
            value = ((BitFieldHelper)value).ResolveReference(parser);
            if (!value.IsCellReference()) {
                parser.Dispose();
                return ErrorValue.RefError;
            }
            value = value.Rebind(evalContext, sheetRef.ExternalIndex, externalWorkbook);
            parser.Dispose();
            return value;
        }
        if ((bytes[offset + 5] & 32) != 0) {
            return ErrorValue.RefError;
        }
        // The reference must name exactly one sheet. A sheet index of 65535 is rejected.
        if (sheetRef.FirstSheetIndex != sheetRef.LastSheetIndex || sheetRef.FirstSheetIndex == 65535) {
            return ErrorValue.RefError;
        }
        Aspose.Cells.Worksheet sheet = worksheets[sheetRef.FirstSheetIndex];
        if (!sheet.HasListObjects()) {
            return ErrorValue.RefError;
        }
        // The table is looked up among the sheet's tables by the 32-bit id stored at offset 6.
        table = sheet.listObjects.GetById(System.BitConverter.ToInt32(bytes, offset + 6));
        if (table == null) {
            return ErrorValue.RefError;
        }
        // The low two bits of byte 4 give the column mode: 0 takes every table column, 1 takes one
        // column from offset 10, and 2 takes the span from offset 10 to offset 12. Stored indices
        // are relative to the table. For example, index 1 in a table that starts at column 3
        // becomes sheet column 4. An index at or past the column count fails.
        endColumn = bytes[offset + 4] & 3;
        if (endColumn > 0) {
            startColumn = System.BitConverter.ToUInt16(bytes, offset + 10);
            if (startColumn >= table.ListColumns.Count) {
                return ErrorValue.RefError;
            }
            startColumn += table.StartColumn;
            if (endColumn > 1) {
                endColumn = System.BitConverter.ToUInt16(bytes, offset + 12);
                if (endColumn >= table.ListColumns.Count) {
                    return ErrorValue.RefError;
                }
                endColumn += table.StartColumn;
            } else {
                endColumn = startColumn;
            }
        } else {
            startColumn = table.StartColumn;
            endColumn = table.EndColumn;
        }
        isThisRow = false;
        thisRowValue = null;
        // Bits 2 to 6 of byte 4 choose which table rows are covered. Header and totals rows are
        // only added or trimmed when the table shows them.
        itemKind = bytes[offset + 4] >> 2 & 31;
        switch (itemKind) {
        case 1:
            startRow = table.StartRow;
            endRow = table.EndRow;
            break;
        case 2:
            if (!table.ShowHeaderRow) {
                return ErrorValue.RefError;
            }
            startRow = table.StartRow;
            endRow = startRow;
            break;
        case 8:
            if (!table.ShowTotals) {
                return ErrorValue.RefError;
            }
            startRow = table.EndRow;
            endRow = startRow;
            break;
        case 6:
            startRow = table.StartRow;
            endRow = table.EndRow;
            if (table.ShowTotals) {
                endRow--;
            }
            break;
        case 12:
            startRow = table.StartRow;
            endRow = table.EndRow;
            if (table.ShowHeaderRow) {
                startRow++;
            }
            break;
        // Case 16 takes the row currently being evaluated. In a kind 3 context, that row must be a
        // data row of the table, or the result is a value error. When only one column is selected,
        // its value is also fetched through the table cache.
        case 16:
            isThisRow = true;
            startRow = context.CurrentRow;
            endRow = startRow;
            if (context.Kind() == (RefKind)3) {
                if (!table.IsDataRow(startRow, true)) {
                    return ErrorValue.ValueError;
                }
                if (startColumn == endColumn) {
                    EvalContext3 current = (EvalContext3)context;
                    thisRowValue = current.TableCache.GetThisRowValue(current, table, startRow, startColumn, sheetRef);
                }
            }
            break;
        // Any other kind covers the data rows only. A table spanning rows 0 to 10 with both header
        // and totals shown gives rows 1 to 9. The header row stays included when the action is 12.
        default:
            startRow = table.StartRow;
            endRow = table.EndRow;
            if (table.ShowHeaderRow && context.Action != (ActionKind)12) {
                startRow++;
            }
            if (table.ShowTotals) {
                endRow--;
            }
            break;
        }
        // Columns go through NormalizeColumn before the range is built. A kind 3 context builds
        // the range from the sheet reference entry; other contexts build it from the entry's
        // index.
        if (startColumn == endColumn && startRow == endRow) {
            startColumn = CellRange.NormalizeColumn(startColumn, isThisRow, false);
            endColumn = startColumn;
            range = context.Kind() == (RefKind)3 ? CellRange.Create(sheetRef, startRow, startColumn) : CellRange.Create(sheetRefIndex, startRow, startColumn);
        } else {
            startColumn = CellRange.NormalizeColumn(startColumn, isThisRow, false);
            endColumn = CellRange.NormalizeColumn(endColumn, isThisRow, false);
            range = context.Kind() == (RefKind)3 ? CellRange.Create(sheetRef, startRow, startColumn, endRow, endColumn) : CellRange.Create(sheetRefIndex, startRow, startColumn, endRow, endColumn);
        }
        // A value found for the current row is stored as the cached value of the new reference.
        if (thisRowValue != null) {
            ReferenceExpression reference = new ReferenceExpression(GetFormulaKind(), range);
            reference.EnsureCache(0);
            reference.GetCache().CachedValue = thisRowValue;
            return reference;
        }
        return new ReferenceExpression(GetFormulaKind(), range);
    }
    public override CacheKind EvaluateWithFlag(EvalContext3 context, bool flag) {
        // Creating the cache first makes GetSharedFormulaTarget store the resolved reference, so
        // later calls on this token reuse it.
        EnsureFormulaCache(0);
        return GetSharedFormulaTarget(context).EvaluateWithFlag(context, flag);
    }
    public override bool EvaluateRange(EvalContext3 context, int row, int column, bool flag) {
        EnsureFormulaCache(0);
        return GetSharedFormulaTarget(context).EvaluateRange(context, row, column, flag);
    }
    public override bool EvaluateIndex(EvalContext3 context, int mode) {
        // In scalar mode the token answers for itself as a single cell and does not resolve the
        // table.
        if (ArrayFormulaHelpers.IsScalarMode(mode)) {
            return true;
        }
        EnsureFormulaCache(0);
        return GetSharedFormulaTarget(context).EvaluateIndex(context, mode);
    }
    public override bool EvaluateDimension(EvalContext3 context, int mode) {
        if (ArrayFormulaHelpers.IsScalarMode(mode)) {
            return true;
        }
        EnsureFormulaCache(0);
        return GetSharedFormulaTarget(context).EvaluateDimension(context, mode);
    }
    public override bool EvaluateCount(EvalContext3 context, int mode) {
        if (ArrayFormulaHelpers.IsScalarMode(mode)) {
            return true;
        }
        EnsureFormulaCache(0);
        return GetSharedFormulaTarget(context).EvaluateCount(context, mode);
    }
    public override long EvaluateLong(EvalContext3 context, int mode) {
        if (ArrayFormulaHelpers.IsScalarMode(mode)) {
            // 4294967297 holds 1 in both its high and low 32-bit halves. This agrees with the 1 by
            // 1 size that ResolveIndices reports in scalar mode.
            return 4294967297L;
        }
        EnsureFormulaCache(0);
        return GetSharedFormulaTarget(context).EvaluateLong(context, mode);
    }
    public override FormulaValue2 ResolveIndices(int[] size, EvalContext3 context, int mode) {
        if (ArrayFormulaHelpers.IsScalarMode(mode)) {
            size[0] = 1;
            size[1] = 1;
            return this;
        }
        EnsureFormulaCache(0);
        return GetSharedFormulaTarget(context).ResolveIndices(size, context, mode);
    }
    public override FormulaValue2 ResolveSingle(int[] size, EvalContext3 context, int mode) {
        if (ArrayFormulaHelpers.IsScalarMode(mode)) {
            size[0] = 1;
            return this;
        }
        EnsureFormulaCache(0);
        return GetSharedFormulaTarget(context).ResolveSingle(size, context, mode);
    }
    public override FormulaValue2 ResolveCount(int[] size, EvalContext3 context, int mode) {
        if (ArrayFormulaHelpers.IsScalarMode(mode)) {
            size[0] = 1;
            return this;
        }
        EnsureFormulaCache(0);
        return GetSharedFormulaTarget(context).ResolveCount(size, context, mode);
    }
    public override Cursor2 GetCellReference(EvalContext3 context, int mode) {
        if (ArrayFormulaHelpers.IsScalarMode(mode)) {
            return new ArrayReference(this, (ValueKind6)32, ValueKind4.Reference, false);
        }
        EnsureFormulaCache(0);
        return GetSharedFormulaTarget(context).GetCellReference(context, mode);
    }
    public override void AppendText(System.Text.StringBuilder builder, FormatOptions options) {
        if (options == null) {
            builder.Append(StringTable.GetString(-301437325));
            return;
        }
        int start = builder.Length;
        options.SetTokens(tokenBytes, tokenOffset, tokenOffset + tokenLength).SetContextIndex(contextIndex);
        options.AppendTo(builder);
        // The first one or two characters of the text just appended are removed, two when
        // HasQuotedPrefix is true. Because removal starts at start, content already in the builder
        // is left alone.
        builder.Remove(start, options.HasQuotedPrefix() ? 2 : 1);
    }
}
