internal sealed partial class CodecState
{
    /// <summary>
    /// Three bytes allocated by the constructor and passed to NumberUtils.Fill with 255 before any
    /// table is built.
    /// </summary>
    private byte[] buffer;
    private byte fillValue;
    /// <summary>
    /// Built last of the four tables, by InitializeByteTable in the constructor.
    /// </summary>
    private byte[][][][] byteTable;
    /// <summary>
    /// Shaped 4 by 8 by 3 by 11, so 1056 longs in total.
    /// </summary>
    private long[][][][] longTable;
    /// <summary>
    /// Shaped 4 by 8 by 3 by 68, so 6528 ints in total; intTableB has the same shape except for 16
    /// in the second level.
    /// </summary>
    private int[][][][] intTableA;
    private int[][][][] intTableB;
    /// <summary>
    /// Set to true as the final constructor step, after all tables exist.
    /// </summary>
    private bool flag;
    private int count;
    private bool held;

    /// <summary>
    /// Sets every field except fillValue and count, which keep their default zero; the tables are
    /// allocated in the order long, int A, int B, byte.
    /// </summary>
    public CodecState()
    {
        SetHeld(false);
        SetBuffer(new byte[3]);
        NumberUtils.Fill<byte>(GetBuffer(), 255);
        InitializeLongTable();
        InitializeIntTableA();
        InitializeIntTableB();
        InitializeByteTable();
        SetFlag(true);
    }

    internal byte[] GetBuffer()
    {
        return buffer;
    }

    internal void SetBuffer(byte[] value)
    {
        buffer = value;
    }

    internal byte GetFillValue()
    {
        return fillValue;
    }

    internal void SetFillValue(byte value)
    {
        fillValue = value;
    }

    internal byte[][][][] GetByteTable()
    {
        return byteTable;
    }

    internal void SetByteTable(byte[][][][] value)
    {
        byteTable = value;
    }

    internal long[][][][] GetLongTable()
    {
        return longTable;
    }

    internal void SetLongTable(long[][][][] value)
    {
        longTable = value;
    }

    internal int[][][][] GetIntTableA()
    {
        return intTableA;
    }

    internal void SetIntTableA(int[][][][] value)
    {
        intTableA = value;
    }

    internal int[][][][] GetIntTableB()
    {
        return intTableB;
    }

    internal void SetIntTableB(int[][][][] value)
    {
        intTableB = value;
    }

    internal bool GetFlag()
    {
        return flag;
    }

    internal void SetFlag(bool value)
    {
        flag = value;
    }

    internal int GetCount()
    {
        return count;
    }

    internal void SetCount(int value)
    {
        count = value;
    }

    internal bool GetHeld()
    {
        return held;
    }

    internal void SetHeld(bool value)
    {
        held = value;
    }

    /// <summary>
    /// Allocates each jagged level separately and reads each loop bound from the array just
    /// created, so changing one size literal resizes that level; every innermost element starts at
    /// zero.
    /// </summary>
    private void InitializeIntTableA()
    {
        SetIntTableA(new int[4][][][]);
        for (int i = 0; i < GetIntTableA().Length; i++)
        {
            GetIntTableA()[i] = new int[8][][];
            for (int j = 0; j < GetIntTableA()[i].Length; j++)
            {
                GetIntTableA()[i][j] = new int[3][];
                for (int k = 0; k < GetIntTableA()[i][j].Length; k++)
                {
                    GetIntTableA()[i][j][k] = new int[68];
                }
            }
        }
    }

    private void InitializeIntTableB()
    {
        SetIntTableB(new int[4][][][]);
        for (int i = 0; i < GetIntTableB().Length; i++)
        {
            GetIntTableB()[i] = new int[16][][];
            for (int j = 0; j < GetIntTableB()[i].Length; j++)
            {
                GetIntTableB()[i][j] = new int[3][];
                for (int k = 0; k < GetIntTableB()[i][j].Length; k++)
                {
                    GetIntTableB()[i][j][k] = new int[68];
                }
            }
        }
    }

    /// <summary>
    /// Unlike the int tables, the loop bounds here are literals, so a size change must be made in
    /// both the allocation and the matching loop limit.
    /// </summary>
    private void InitializeLongTable()
    {
        SetLongTable(new long[4][][][]);
        for (int i = 0; i < 4; i++)
        {
            GetLongTable()[i] = new long[8][][];
            for (int j = 0; j < 8; j++)
            {
                GetLongTable()[i][j] = new long[3][];
                for (int k = 0; k < 3; k++)
                {
                    GetLongTable()[i][j][k] = new long[11];
                }
            }
        }
    }
}
