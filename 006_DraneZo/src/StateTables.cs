/// <summary>
/// Holds byte arrays and single-byte counters as plain get/set state with no logic of its own. The
/// constructor allocates fixed-size arrays for key, buffer, seed, grid and scratch, leaves rows
/// null until SetRows is called, and leaves round, counter, mode and flags at zero.
/// </summary>
internal sealed class StateTables
{
    private byte[] key;
    private byte round;
    private byte counter;
    private byte mode;
    private byte flags;
    private byte[] buffer;
    private byte[] seed;
    private byte[][][][] grid;
    private byte[][] rows;
    private byte[] scratch;

    public StateTables()
    {
        // Starting sizes are 3 bytes for key, 4 for buffer, 3 for seed and 16 for scratch.
        SetKey(new byte[3]);
        SetBuffer(new byte[4]);
        SetSeed(new byte[3]);
        // The grid is a jagged 4 × 16 × 3 × 11 array, which is 2112 zeroed bytes in 192 innermost
        // arrays.
        SetGrid(new byte[4][][][]);
        for (int i = 0; i < 4; i++)
        {
            GetGrid()[i] = new byte[16][][];
            for (int j = 0; j < 16; j++)
            {
                GetGrid()[i][j] = new byte[3][];
                for (int k = 0; k < 3; k++)
                {
                    GetGrid()[i][j][k] = new byte[11];
                }
            }
        }
        SetScratch(new byte[16]);
    }

    /// <summary>
    /// Getters hand out the stored arrays themselves, so anything a caller writes into them changes
    /// this object's state.
    /// </summary>
    internal byte[] GetKey()
    {
        return key;
    }

    /// <summary>
    /// Setters store the reference they are given without copying, so the caller and this object
    /// then share one array.
    /// </summary>
    internal void SetKey(byte[] value)
    {
        key = value;
    }

    internal byte GetRound()
    {
        return round;
    }

    internal void SetRound(byte value)
    {
        round = value;
    }

    internal byte GetCounter()
    {
        return counter;
    }

    internal void SetCounter(byte value)
    {
        counter = value;
    }

    internal byte GetMode()
    {
        return mode;
    }

    internal void SetMode(byte value)
    {
        mode = value;
    }

    internal byte GetFlags()
    {
        return flags;
    }

    internal void SetFlags(byte value)
    {
        flags = value;
    }

    internal byte[] GetBuffer()
    {
        return buffer;
    }

    internal void SetBuffer(byte[] value)
    {
        buffer = value;
    }

    internal byte[] GetSeed()
    {
        return seed;
    }

    internal void SetSeed(byte[] value)
    {
        seed = value;
    }

    internal byte[][][][] GetGrid()
    {
        return grid;
    }

    internal void SetGrid(byte[][][][] value)
    {
        grid = value;
    }

    internal byte[][] GetRows()
    {
        return rows;
    }

    internal void SetRows(byte[][] value)
    {
        rows = value;
    }

    internal byte[] GetScratch()
    {
        return scratch;
    }

    internal void SetScratch(byte[] value)
    {
        scratch = value;
    }
}
