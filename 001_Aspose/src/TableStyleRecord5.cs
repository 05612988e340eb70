/*
 * Builds a binary record, with syh set to 508, whose body holds the style count and the default
 * table and pivot style names.
 */
using System;
using System.Linq;
using System.Text;

internal sealed class TableStyleRecord5 : RecordBase
{
    internal TableStyleRecord5(Aspose.Cells.Tables.TableStyleCollection styles)
    {
        this.syh = 508;
        // The size allows four bytes for the count, then four bytes per name plus two per
        // character. A 17-character table name and no pivot name give 4 + 38 + 4 = 46.
        int size = 4;
        if (styles.DefaultPivotStyleName != null)
        {
            size += 4 + styles.DefaultPivotStyleName.Length * 2;
        }
        else
        {
            size += 4;
        }
        if (styles.DefaultTableStyleName != null)
        {
            size += 4 + styles.DefaultTableStyleName.Length * 2;
        }
        else
        {
            size += 4;
        }
        this.syg = new byte[size];
        Array.Copy(BitConverter.GetBytes(styles.Count), 0, this.syg, 0, 4);
        int offset = 4;
        // The table name is written before the pivot name, each starting at the offset returned by
        // the previous write.
        offset = BinaryRecordCodec.WriteNullableString(this.syg, offset, styles.DefaultTableStyleName);
        offset = BinaryRecordCodec.WriteNullableString(this.syg, offset, styles.DefaultPivotStyleName);
    }
}
