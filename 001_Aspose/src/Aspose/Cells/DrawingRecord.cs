/*
 * Holds one drawing object's state flags, together with a wrapped formula byte block and a list of
 * raw byte records, some of which embed formulas. ReadText and WriteText convert the formula block
 * to and from text. UpdateRecords passes every embedded formula through a FormulaVisitor and
 * splices in rewritten bytes, and CopyFrom builds a deep copy. WrapFormula defines the block
 * layout that ReadText, UpdateRecords and CopyFrom read back: the formula length at byte 4 and the
 * formula bytes from byte 10.
 */
namespace Aspose.Cells;

using System;
using System.Collections;
using System.Text;
using Aspose.Cells.Drawing;

internal sealed class DrawingRecord
{
    internal ArrayList records;

    private MsoDrawingType drawingType;

    private bool visible;

    internal byte[] formulaData;

    private bool enabled;

    private bool hidden;

    private bool movable = true;

    private bool resizable = true;

    /// <summary>
    /// Movable and resizable start true from their declarations, visible and enabled are set true
    /// here, and hidden starts false.
    /// </summary>
    internal DrawingRecord(MsoDrawingType type)
    {
        drawingType = type;
        visible = true;
        enabled = true;
    }

    internal string ReadText(FormatOptions options)
    {
        StringBuilder stringBuilder = new StringBuilder(64);
        // The byee flag is set only for the duration of the pfn call, which renders bytes 10 up to
        // 10 plus the length stored at byte 4.
        options.byee = true;
        options.pfn(formulaData, 10, 10 + BitConverter.ToInt16(formulaData, 4), stringBuilder);
        options.byee = false;
        // The first character of the rendered text is dropped; a result of one character or less
        // gives null.
        if (stringBuilder.Length > 1)
        {
            return stringBuilder.ToString(1, stringBuilder.Length - 1);
        }
        return null;
    }

    internal void WriteText(FormulaParser3 parser, string text)
    {
        parser.byee = true;
        byte[] array = parser.ParseFormulaStringToBytes(text, true);
        parser.byee = false;
        // If parsing yields null, the existing formula block is left unchanged.
        if (array != null)
        {
            formulaData = WrapFormula(array);
        }
    }

    private static byte[] WrapFormula(byte[] formula)
    {
        // Layout for an n-byte formula: byte 0 = 4, int16 n+7 at byte 2, int16 n at byte 4, the
        // formula from byte 10, and one trailing zero byte. For example, a 5-byte formula gives a
        // 16-byte block with 12 at byte 2.
        byte[] array = new byte[11 + formula.Length];
        array[0] = 4;
        ValueConverter.WriteInt16(array, 2, (short)(formula.Length + 7));
        ValueConverter.WriteInt16(array, 4, (short)formula.Length);
        Array.Copy(formula, 0, array, 10, formula.Length);
        return array;
    }

    internal void UpdateRecords(FormulaVisitor visitor)
    {
        if (formulaData != null)
        {
            // When the visitor reports a change, lrt() supplies the new formula bytes; a null
            // result removes the formula block.
            if (visitor.lrt(formulaData, 10, 10 + BitConverter.ToInt16(formulaData, 4)))
            {
                byte[] array = visitor.lrt();
                if (array == null)
                {
                    formulaData = null;
                }
                else
                {
                    formulaData = WrapFormula(array);
                }
            }
            // If the visitor has data after the formula block, the records are not visited.
            if (visitor.HasData())
            {
                return;
            }
        }
        if (records == null || records.Count < 1)
        {
            return;
        }
        // Records are walked from last to first, so RemoveAt does not shift records that have not
        // been visited yet.
        for (int index = records.Count - 1; index > -1; index--)
        {
            byte[] record = (byte[])records[index];
            // Only records whose first byte is 9 are checked, and only when the uint16 at byte 4
            // is at least 1. The formula length is then the uint16 at byte 6, and the formula
            // starts at byte 12.
            if (record[0] != 9)
            {
                continue;
            }
            int formulaLength = BitConverter.ToUInt16(record, 4);
            if (formulaLength >= 1)
            {
                formulaLength = BitConverter.ToUInt16(record, 6);
                if (visitor.lrt(record, 12, 12 + formulaLength))
                {
                    byte[] newFormula = visitor.lrt();
                    if (newFormula == null)
                    {
                        records.RemoveAt(index);
                    }
                    else
                    {
                        // The 12-byte header is kept, the length at byte 6 is rewritten, and the
                        // bytes after the old formula are appended. For example, a 20-byte record
                        // whose 5-byte formula becomes 3 bytes shrinks to 18 bytes, and its 3
                        // trailing bytes move from position 17 to 15.
                        byte[] newRecord = new byte[record.Length + newFormula.Length - formulaLength];
                        Array.Copy(record, 0, newRecord, 0, 12);
                        ValueConverter.WriteInt16(newRecord, 6, (short)newFormula.Length);
                        Array.Copy(newFormula, 0, newRecord, 12, newFormula.Length);
                        if (record.Length > 12 + formulaLength)
                        {
                            Array.Copy(record, 12 + formulaLength, newRecord, 12 + newFormula.Length, record.Length - 12 - formulaLength);
                        }
                        records[index] = newRecord;
                    }
                }
                // Stops at the first record after which the visitor has data.
                if (visitor.HasData())
                {
                    break;
                }
            }
        }
    }

    internal void ClearData()
    {
        formulaData = null;
    }

    internal void CopyFrom(DrawingRecord source, CopyOptions options)
    {
        // The drawing type is not copied; this instance keeps its current type.
        visible = source.visible;
        enabled = source.enabled;
        hidden = source.hidden;
        movable = source.movable;
        resizable = source.resizable;
        if (source.formulaData != null)
        {
            // The formula bytes are extracted from the source block, passed through
            // FormulaRecordCopier.CopyFormulas with the options, and wrapped again.
            byte[] array = new byte[BitConverter.ToInt16(source.formulaData, 4)];
            Array.Copy(source.formulaData, 10, array, 0, array.Length);
            array = FormulaRecordCopier.CopyFormulas(array, 0, options);
            formulaData = WrapFormula(array);
        }
        else
        {
            formulaData = null;
        }
        if (source.records != null)
        {
            records = new ArrayList();
            foreach (byte[] record in source.records)
            {
                // Each record is copied byte for byte, so the copy shares no arrays with the
                // source.
                byte[] copy = new byte[record.Length];
                Array.Copy(record, 0, copy, 0, record.Length);
                records.Add(copy);
            }
        }
        else
        {
            records = null;
        }
    }

    internal bool IsVisible()
    {
        return visible;
    }

    internal void SetVisible(bool value)
    {
        visible = value;
    }

    internal bool IsEnabled()
    {
        return enabled;
    }

    internal void SetEnabled(bool value)
    {
        enabled = value;
    }

    internal bool IsMovable()
    {
        return movable;
    }

    internal void SetMovable(bool value)
    {
        movable = value;
    }

    internal bool IsResizable()
    {
        return resizable;
    }

    internal void SetResizable(bool value)
    {
        resizable = value;
    }

    internal bool IsHidden()
    {
        return hidden;
    }

    internal void SetHidden(bool value)
    {
        hidden = value;
    }

    internal MsoDrawingType GetDrawingType()
    {
        return drawingType;
    }

    internal void SetDrawingType(MsoDrawingType type)
    {
        drawingType = type;
    }
}
