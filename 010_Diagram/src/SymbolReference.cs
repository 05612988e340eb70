/*
 * Holds a cell reference as a zero-based row and a column index, read from or written to a fixed
 * byte layout, and formats it as column letters followed by the row plus one, ignoring the format
 * arguments.
 */
using System;

internal sealed class SymbolReference : RecordBase {
    private ShapeTextResolver resolver;
    private int column;
    private int row;

    /// <summary>
    /// Reads the row from the four bytes after the lead byte and the column from the byte at offset
    /// + 6, matching what SerializeBytes writes.
    /// </summary>
    public SymbolReference(byte[] data, int offset, ShapeTextResolver resolver) : base(8) {
        this.resolver = resolver;
        row = BinaryConverter.ReadInt32(data, offset + 1);
        column = data[offset + 6];
    }

    public SymbolReference(int column, int row, ShapeTextResolver resolver) : base(8) {
        this.resolver = resolver;
        this.row = row;
        this.column = column;
    }

    public override string FormatText(params string[] args) {
        string text = GetColumnLetters();
        int num = row + 1;
        return string.Format(StringTable.GetString2(-231281018), text, num);
    }

    /// <summary>
    /// Byte 0 is 114, bytes 1-4 hold the row in BitConverter's platform byte order, byte 5 is 5 and
    /// byte 6 is the column, which the byte cast truncates above 255.
    /// </summary>
    public override byte[] SerializeBytes() {
        byte[] array = new byte[GetLength()];
        array[0] = 114;
        Array.Copy(BitConverter.GetBytes(row), 0, array, 1, 4);
        array[5] = 5;
        array[6] = (byte)column;
        return array;
    }

    /// <summary>
    /// Columns below the XyFirstLetters length use that table. Larger columns repeat
    /// StandardLetters[column % length] column / length + 1 times, so with length L, column L + 2
    /// gives StandardLetters[2] twice.
    /// </summary>
    private string GetColumnLetters() {
        string text = string.Empty;
        if (column < NameTables.ColumnLetterSetA.XyFirstLetters.Length) {
            text = NameTables.ColumnLetterSetA.XyFirstLetters[column].ToString();
        } else {
            int num = column % NameTables.ColumnLetterSetA.XyFirstLetters.Length;
            int num2 = column / NameTables.ColumnLetterSetA.XyFirstLetters.Length + 1;
            for (int i = 0; i < num2; i++) {
                text += NameTables.ColumnLetterSetA.StandardLetters[num].ToString();
            }
        }
        return text;
    }
}
