/// <summary>
/// Serializes one revision cell change into a record of type 409. The constructor stores the change
/// and workbook and calls BuildData. BuildData first turns the new and old cells into their own
/// value records through BuildCellRecord, then writes Data in this order: revision header, row,
/// column, a 16-bit flag word, a number format byte, a state byte, the old value record's length,
/// and the extra text. The cell records stay in OldValue and NewValue; only the old record's length
/// goes into Data.
/// </summary>
internal sealed class RevisionCellChangeRecord : RecordBase
{
    internal RecordBase OldValue;

    internal RecordBase NewValue;

    internal RevisionCellChangeRecord(global::Aspose.Cells.Revisions.RevisionCellChange change, global::Aspose.Cells.Workbook workbook)
    {
        this.RecordType = 409;
        this.change = change;
        this.workbook = workbook;
        this.BuildData();
    }

    private void BuildData()
    {
        bool flag = this.change.NewCell != null;
        if (flag)
        {
            this.NewValue = this.BuildCellRecord(this.change.NewCell);
        }
        bool flag2 = this.change.OldCell != null;
        if (flag2)
        {
            this.OldValue = this.BuildCellRecord(this.change.OldCell);
        }
        // The base size is 34 bytes, and each character of ExtraText adds 100 bytes, so a
        // 3-character text gives 334 bytes.
        int num = 34;
        bool flag3 = this.change.ExtraText != null;
        if (flag3)
        {
            num += this.change.ExtraText.Length * 100;
        }
        this.Data = new byte[num];
        RevisionRecord revisionRecord = new RevisionRecord(this.change);
        // WriteTo returns the offset just past the header, and every later field is written
        // relative to it.
        int num2 = revisionRecord.WriteTo(this.Data);
        ValueConverter.WriteInt32(this.Data, num2, this.change.RowIndex);
        num2 += 4;
        ValueConverter.WriteInt32(this.Data, num2, this.change.ColumnIndex);
        num2 += 4;
        // In the flag word, bits 0-2 hold the new cell's kind code and bits 3-5 the old cell's.
        // Each code must fit in 3 bits to stay clear of the 64 format-change bit. For example, new
        // code 3, old code 5 and a deletion give 3 | 40 | 2048 = 2091.
        int value = 0;
        bool flag4 = this.change.NewCell != null;
        if (flag4)
        {
            value |= AlignmentCode.FromValueKind(this.change.NewCell.ValueType);
        }
        bool flag5 = this.change.OldCell != null;
        if (flag5)
        {
            value |= (AlignmentCode.FromValueKind(this.change.OldCell.ValueType) << 3);
        }
        bool isFormatChange = this.change.IsFormatChange;
        if (isFormatChange)
        {
            value |= 64;
        }
        bool isUndo = this.change.IsUndo;
        if (isUndo)
        {
            value |= 128;
        }
        bool isResultChange = this.change.IsResultChange;
        if (isResultChange)
        {
            value |= 256;
        }
        bool flag6 = this.change.OldStyle != null;
        if (flag6)
        {
            value |= 512;
        }
        bool isCellChange = this.change.IsCellChange;
        if (isCellChange)
        {
            value |= 1024;
        }
        bool isDeleted = this.change.IsDeleted;
        if (isDeleted)
        {
            value |= 2048;
        }
        bool isEdited = this.change.IsEdited;
        if (isEdited)
        {
            value |= 4096;
        }
        bool flag7 = this.change.NewStyle != null;
        if (flag7)
        {
            value |= 8192;
        }
        // Only the first two bytes of the int's BitConverter bytes are copied; on a little-endian
        // machine these are its low-order bytes.
        global::System.Array.Copy(global::System.BitConverter.GetBytes(value), 0, this.Data, num2, 2);
        num2 += 2;
        value = 0;
        int numberFormatIndex = this.change.NumberFormatIndex;
        // The number format byte is written only for indexes 1 through 59. Any other index,
        // including 0, leaves the byte as allocated, and the offset still advances.
        bool flag8 = numberFormatIndex > 0 && numberFormatIndex <= 59;
        if (flag8)
        {
            this.Data[num2] = (byte)numberFormatIndex;
        }
        num2++;
        // The state byte uses 1 for reverted, 2 for rejected, 4 for accepted, and 8 when an old
        // cell exists.
        bool isReverted = this.change.IsReverted;
        if (isReverted)
        {
            value |= 1;
        }
        bool isRejected = this.change.IsRejected;
        if (isRejected)
        {
            value |= 2;
        }
        bool isAccepted = this.change.IsAccepted;
        if (isAccepted)
        {
            value |= 4;
        }
        bool flag9 = this.change.OldCell != null;
        if (flag9)
        {
            value |= 8;
        }
        this.Data[num2] = (byte)value;
        num2++;
        // The old value record's length takes 4 bytes. With no old value the slot is skipped, but
        // the offset still moves by 4, so the text always starts at the same position.
        bool flag10 = this.OldValue != null;
        if (flag10)
        {
            global::System.Array.Copy(global::System.BitConverter.GetBytes(this.OldValue.Data.Length), 0, this.Data, num2, 4);
        }
        num2 += 4;
        num2 = RecordStringWriter.WriteText(this.Data, num2, this.change.ExtraText);
    }

    private RecordBase BuildCellRecord(CellRecord4 cell)
    {
        // Every record starts with 8 bytes of row and column, and a negative column is written as
        // 0. For a formula cell, the kind and value come from the formula's result, and num2
        // reserves 2 + FormulaBytes.Length extra bytes at the end.
        RecordBase result = null;
        int num = 8;
        int num2 = 0;
        ValueKind5 kind = cell.ValueType;
        object obj = cell.Value;
        bool flag = cell.ValueType == ValueKind5.Formula;
        if (flag)
        {
            FormulaCell formulaCell = (FormulaCell)cell.Value;
            kind = formulaCell.ResultType;
            obj = formulaCell.ResultValue;
            num2 = 2 + formulaCell.FormulaBytes.Length;
        }
        byte[] src = null;
        // Each kind uses one record code without a formula and another with one: Boolean 4 or 10,
        // Empty 1 or 9, String 62 or 8, Number 5 or 9, Error 3 or 11. Integer always uses 2. Any
        // kind outside these six leaves both result and src null, so null is returned.
        switch (kind)
        {
            case ValueKind5.Boolean:
                result = new RecordBase((num2 == 0) ? 4 : 10);
                num++;
                src = new byte[num + num2];
                ValueConverter.WriteInt32(src, 0, cell.Row);
                ValueConverter.WriteInt32(src, 4, (cell.Column < 0) ? 0 : cell.Column);
                bool flag2 = (bool)obj;
                if (flag2)
                {
                    src[8] = 1;
                }
                break;
            case ValueKind5.Empty:
                bool flag3 = num2 == 0;
                if (flag3)
                {
                    result = new RecordBase(1);
                    src = new byte[num + num2];
                }
                else
                {
                    // An empty formula result still reserves 8 value bytes, which are left
                    // unwritten, and shares code 9 with a numeric formula result.
                    result = new RecordBase(9);
                    num += 8;
                    src = new byte[num + num2];
                }
                ValueConverter.WriteInt32(src, 0, cell.Row);
                ValueConverter.WriteInt32(src, 4, (cell.Column < 0) ? 0 : cell.Column);
                break;
            case ValueKind5.String:
                result = new RecordBase((num2 == 0) ? 62 : 8);
                // String values are written through DefinedNameRecord2. A plain cell text goes in
                // as a name, a formula text is written together with the workbook, and a formula's
                // string result is cast straight to string.
                DefinedNameRecord2 nameRecord = new DefinedNameRecord2();
                bool flag4 = num2 == 0;
                if (flag4)
                {
                    CellText text = (CellText)obj;
                    bool flag5 = text.IsFormula();
                    if (flag5)
                    {
                        nameRecord.WriteRecord((CellData2)(object)text, this.workbook);
                    }
                    else
                    {
                        nameRecord.SetName(text.Text);
                    }
                }
                else
                {
                    nameRecord.SetName((string)obj);
                }
                num += nameRecord.Data.Length;
                src = new byte[num + num2];
                ValueConverter.WriteInt32(src, 0, cell.Row);
                ValueConverter.WriteInt32(src, 4, (cell.Column < 0) ? 0 : cell.Column);
                global::System.Array.Copy(nameRecord.Data, 0, src, 8, nameRecord.Data.Length);
                break;
            case ValueKind5.Integer:
                result = new RecordBase(2);
                num += 4;
                src = new byte[num + num2];
                ValueConverter.WriteInt32(src, 0, cell.Row);
                ValueConverter.WriteInt32(src, 4, (cell.Column < 0) ? 0 : cell.Column);
                ValueConverter.WriteInt32(src, 8, (int)obj);
                break;
            case ValueKind5.Number:
                result = new RecordBase((num2 == 0) ? 5 : 9);
                num += 8;
                src = new byte[num + num2];
                ValueConverter.WriteInt32(src, 0, cell.Row);
                ValueConverter.WriteInt32(src, 4, (cell.Column < 0) ? 0 : cell.Column);
                ValueConverter.WriteDouble(src, 8, (double)obj);
                break;
            case ValueKind5.Error:
                result = new RecordBase((num2 == 0) ? 3 : 11);
                num++;
                src = new byte[num + num2];
                ValueConverter.WriteInt32(src, 0, cell.Row);
                ValueConverter.WriteInt32(src, 4, (cell.Column < 0) ? 0 : cell.Column);
                src[8] = (byte)obj;
                break;
        }
        // The formula bytes start two bytes past the value. For example, a numeric formula with 10
        // formula bytes gives num 16 and num2 12, so the array is 28 bytes and the formula
        // occupies bytes 18 to 27. Bytes 16 and 17 are left as allocated.
        bool flag9 = src != null && num2 != 0;
        if (flag9)
        {
            byte[] formulaBytes = ((FormulaCell)cell.Value).FormulaBytes;
            global::System.Array.Copy(formulaBytes, 0, src, num + 2, formulaBytes.Length);
        }
        bool flag10 = result != null;
        if (flag10)
        {
            result.Data = src;
        }
        return result;
    }

    [FieldFlag]
    private global::Aspose.Cells.Revisions.RevisionCellChange change;

    [FieldFlag]
    private global::Aspose.Cells.Workbook workbook;
}
