/// <summary>
/// Running counters and fixed-size tables for one encoder pass. The constructor allocates the
/// arrays, and Clear only zeroes them, so the arrays keep their identity across resets.
/// </summary>
internal sealed class MetricSet
{
    private long sum;

    private long count;

    private long weight;

    private long scale;

    private long limit;

    private int rank;

    private byte[] buffer;

    private int offset;

    private int flags;

    private short[][] grid;

    private short[][] table;

    private short[] vector;

    public MetricSet()
    {
        this.Reset();
    }

    internal long GetSum()
    {
        return this.sum;
    }

    internal void SetSum(long value)
    {
        this.sum = value;
    }

    internal long GetCount()
    {
        return this.count;
    }

    internal void SetCount(long value)
    {
        this.count = value;
    }

    internal long GetWeight()
    {
        return this.weight;
    }

    internal void SetWeight(long value)
    {
        this.weight = value;
    }

    internal long GetScale()
    {
        return this.scale;
    }

    internal void SetScale(long value)
    {
        this.scale = value;
    }

    internal long GetLimit()
    {
        return this.limit;
    }

    internal void SetLimit(long value)
    {
        this.limit = value;
    }

    internal int GetRank()
    {
        return this.rank;
    }

    internal void SetRank(int value)
    {
        this.rank = value;
    }

    internal byte[] GetBuffer()
    {
        return this.buffer;
    }

    internal void SetBuffer(byte[] value)
    {
        this.buffer = value;
    }

    internal int GetOffset()
    {
        return this.offset;
    }

    internal void SetOffset(int value)
    {
        this.offset = value;
    }

    internal int GetFlags()
    {
        return this.flags;
    }

    internal void SetFlags(int value)
    {
        this.flags = value;
    }

    internal short[][] GetGrid()
    {
        return this.grid;
    }

    internal void SetGrid(short[][] value)
    {
        this.grid = value;
    }

    internal short[][] GetTable()
    {
        return this.table;
    }

    internal void SetTable(short[][] value)
    {
        this.table = value;
    }

    internal short[] GetVector()
    {
        return this.vector;
    }

    internal void SetVector(short[] value)
    {
        this.vector = value;
    }

    /// <summary>
    /// Adds the other set's counters into this one and ORs the flags together. Rank, offset and the
    /// arrays are left as they are.
    /// </summary>
    public void Accumulate(MetricSet other)
    {
        this.SetSum(this.GetSum() + other.GetSum());
        this.SetCount(this.GetCount() + other.GetCount());
        this.SetScale(this.GetScale() + other.GetScale());
        this.SetWeight(this.GetWeight() + other.GetWeight());
        this.SetFlags(this.GetFlags() | other.GetFlags());
        this.SetLimit(this.GetLimit() + other.GetLimit());
    }

    /// <summary>
    /// Copies only the scalar counters and flags. The arrays stay shared with nothing and are not
    /// copied, and rank and offset are kept.
    /// </summary>
    public void CopyFrom(MetricSet other)
    {
        this.SetSum(other.GetSum());
        this.SetCount(other.GetCount());
        this.SetScale(other.GetScale());
        this.SetWeight(other.GetWeight());
        this.SetFlags(other.GetFlags());
        this.SetLimit(other.GetLimit());
    }

    /// <summary>
    /// The result is sized from the first row times the row count, so every row must be as long as
    /// row 0. With the default 8x16 grid that gives 128 values in row-major order.
    /// </summary>
    public short[] FlattenGrid()
    {
        short[] array = new short[GetGrid().Length * GetGrid()[0].Length];
        int i = 0;
        short[][] rows = this.GetGrid();
        for (int row = 0; row < rows.Length; row++)
        {
            int j = 0;
            while (j < rows[row].Length)
            {
                array[i] = rows[row][j];
                j++;
                i++;
            }
        }

        return array;
    }

    /// <summary>
    /// Same rule as FlattenGrid: the 16x16 table becomes 256 values, row by row, and all rows must
    /// be as long as the first.
    /// </summary>
    public short[] FlattenTable()
    {
        short[] array = new short[GetTable().Length * GetTable()[0].Length];
        int i = 0;
        short[][] rows = this.GetTable();
        for (int row = 0; row < rows.Length; row++)
        {
            int j = 0;
            while (j < rows[row].Length)
            {
                array[i] = rows[row][j];
                j++;
                i++;
            }
        }

        return array;
    }

    /// <summary>
    /// Reads values in row-major order, the inverse of FlattenGrid. values must hold at least as
    /// many items as the grid cells, or indexing throws.
    /// </summary>
    public void FillGrid(short[] values)
    {
        int index = 0;
        foreach (short[] array in this.GetGrid())
        {
            for (int j = 0; j < array.Length; j++)
            {
                array[j] = values[index];
                index++;
            }
        }
    }

    /// <summary>
    /// Inverse of FlattenTable. values needs at least one entry per table cell, which is 256 for
    /// the default shape.
    /// </summary>
    public void FillTable(short[] values)
    {
        int index = 0;
        foreach (short[] array in this.GetTable())
        {
            for (int j = 0; j < array.Length; j++)
            {
                array[j] = values[index];
                index++;
            }
        }
    }

    /// <summary>
    /// Example: scale 10, weight 5, factor 4, sum 2 and count 3 give 15*4 + 256*5 = 1340. Large
    /// inputs can overflow long without any check.
    /// </summary>
    public void ComputeLimit(int factor)
    {
        this.SetLimit((this.GetScale() + this.GetWeight()) * factor + 256L * (this.GetSum() + this.GetCount()));
    }

    /// <summary>
    /// Resets to the same state as the constructor but reuses the arrays. The loop bounds of 16 and
    /// 8 assume the sizes set in AllocateArrays.
    /// </summary>
    public void Clear()
    {
        this.SetSum(0L);
        this.SetCount(0L);
        this.SetScale(0L);
        this.SetWeight(0L);
        this.SetFlags(0);
        // The limit starts at 2^55 - 1, not zero, so it acts as an upper starting value rather
        // than a count.
        this.SetLimit(36028797018963967L);
        this.SetRank(0);
        this.SetOffset(0);
        for (int i = 0; i < 16; i++)
        {
            this.GetVector()[i] = 0;
            this.GetBuffer()[i] = 0;
            for (int j = 0; j < 16; j++)
            {
                this.GetTable()[i][j] = 0;
            }
        }

        for (int k = 0; k < 8; k++)
        {
            for (int l = 0; l < 16; l++)
            {
                this.GetGrid()[k][l] = 0;
            }
        }
    }

    private void Reset()
    {
        this.SetSum(0L);
        this.SetCount(0L);
        this.SetScale(0L);
        this.SetWeight(0L);
        this.SetFlags(0);
        this.SetLimit(36028797018963967L);
        this.SetRank(0);
        this.SetOffset(0);
        this.AllocateArrays();
    }

    /// <summary>
    /// Sets the shapes that the rest of the class depends on: a 16-entry vector and buffer, a 16x16
    /// table and an 8x16 grid.
    /// </summary>
    private void AllocateArrays()
    {
        this.SetVector(new short[16]);
        this.SetTable(new short[16][]);
        for (int i = 0; i < this.GetTable().Length; i++)
        {
            this.GetTable()[i] = new short[16];
        }

        this.SetGrid(new short[8][]);
        for (int j = 0; j < this.GetGrid().Length; j++)
        {
            this.GetGrid()[j] = new short[16];
        }

        this.SetBuffer(new byte[16]);
    }
}
