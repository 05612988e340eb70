/*
 * Reads a table of rows of 16-bit values from a big-endian reader, starting at Checksum, and
 * checks the stored row count against the one given at construction. A mismatch sets the flag
 * returned by IsDirty and then either throws or, in lenient mode, leaves the table without rows.
 */
using System.Collections.Generic;

internal sealed class RowTable2 : BinaryRecordBase
{
    private int nRows;
    private int nCols;
    private bool isReal;
    private List<ItemList3> characterRows = new List<ItemList3>();

    internal RowTable2(long id, int rows, int cols) : base(id)
    {
        this.nRows = rows;
        this.nCols = cols;
    }

    public int RowCount()
    {
        return this.nRows;
    }

    public ItemList3 GetRow(int idx)
    {
        return this.characterRows[idx];
    }

    public bool IsDirty()
    {
        return this.isReal;
    }

    #region Overriden Methods
    internal override void ReadStructure(BigEndianReader reader)
    {
        reader.Seek(Checksum);
        int rows = reader.ReadUInt16();
        if (rows != this.nRows)
        {
            this.isReal = true;
            if (RuntimeConfig.GetInstance().GetMode() == RuntimeConfig.LookupMode.Lenient)
                return;
            throw ExceptionHelper2.Create(typeof(Table2), ErrorInfo5.CreateFrom(ErrorCodes2.IncorrectRowCount, new object[] { rows, this.nRows }));
        }
        else
        {
            int i;
            int j;
            List<List<ushort>> glyphs = new List<List<ushort>>();
            // All rows × nCols values are read first; for 2 rows of 3 columns that is 6 values, or
            // 12 bytes, before any ItemList3 is built, so each ItemList3 receives the reader
            // positioned after that block.
            for (i = 0; i < rows; i++)
            {
                List<ushort> row = new List<ushort>();
                for (j = 0; j < this.nCols; j++)
                {
                    ushort ch = reader.ReadUInt16();
                    row.Add(ch);
                }
                glyphs.Add(row);
            }

            for (i = 0; i < rows; i++)
            {
                this.characterRows.Add(new ItemList3(Checksum, this.nCols, glyphs[i], reader));
            }
        }
    }
    #endregion
}
