/// <summary>
/// Static read-only lookup tables of doubles, bytes, signed bytes and shorts, initialized once and
/// shared by every reader. Readonly protects only each field's array reference, so writing any
/// element changes that table for all users. Code must treat the contents as constants. No method
/// here indexes the tables, so every reader must keep its indices within the lengths given at each
/// field.
/// </summary>
internal static class PrecomputedTables
{
    /// <summary>
    /// Twelve increasing doubles from 1.0 up to about 2.956; valid indices run 0 to 11.
    /// </summary>
    public static readonly double[] ScaleFactors = new[]
    {
        1.0, 1.1011640261869584, 1.2114122567358952, 1.3322991021540313, 1.4655759990815136, 1.6130872560128339, 1.7768763048440665, 1.9592040427864115, 2.1626767819741546, 2.390453803877272, 2.6448935743238636, 2.956331243914937
    };

    /// <summary>
    /// Twelve increasing doubles from 1.0 to about 8.14E+11, the same length as ScaleFactors, so
    /// any index from 0 to 11 fits both arrays.
    /// </summary>
    public static readonly double[] Powers = new[]
    {
        1.0, 12.100000000000001, 146.41000000000003, 1771.5610000000006, 21435.933100000017, 2.5937422611000012E+05, 3138428.3765100017, 3.7974880115021008E+07, 4.595377933987545E+08, 5.559917099924929E+09, 6.7268496709191645E+10, 8.140483892412794E+11
    };

    /// <summary>
    /// Eight bytes using only the values 0, 255 and 31; valid indices run 0 to 7.
    /// </summary>
    public static readonly byte[] Masks = new byte[]
    {
        0, 0, 255, 255, 255, 31, 31, 31
    };

    /// <summary>
    /// Jagged array of eight rows: the first four hold eight bytes each and the last four hold
    /// seven. Index 7 therefore exists only in rows 0 to 3, and ByteRows[4][7] throws.
    /// </summary>
    public static readonly byte[][] ByteRows = new[]
    {
        new byte[]{ 6, 6, 6, 6, 6, 6, 6, 6 },
        new byte[]{ 5, 5, 5, 5, 4, 4, 4, 4 },
        new byte[]{ 4, 4, 4, 4, 4, 4, 3, 3 },
        new byte[]{ 3, 3, 3, 3, 2, 2, 2, 2 },
        new byte[]{ 2, 3, 5, 4, 14, 13, 15 },
        new byte[]{ 6, 7, 9, 8, 17, 16, 18 },
        new byte[]{ 10, 11, 13, 12, 20, 19, 21 },
        new byte[]{ 15, 16, 18, 17, 23, 22, 24 }
    };

    /// <summary>
    /// Eight bytes with valid indices 0 to 7.
    /// </summary>
    public static readonly byte[] ByteBlock = new byte[]
    {
        27, 29, 30, 27, 30, 28, 9, 14
    };

    /// <summary>
    /// Jagged array of 119 rows holding one to 24 values each, all zero or negative. Every row has
    /// at least one entry, so [row][0] is valid for any row from 0 to 118. Any later index needs a
    /// per-row Length check; for example, row 4 has 12 entries and row 6 has 24.
    /// </summary>
    public static readonly sbyte[][] SByteRows = new[]
    {
        new sbyte[]{ 0 },
        new sbyte[]{ 0 },
        new sbyte[]{ 0 },
        new sbyte[]{ 0 },
        new sbyte[]{ -13, -14, -13, -12, -13, -15, -14, -12, -13, -12, -14, -14 },
        new sbyte[]{ -12 },
        new sbyte[]{ -15, -13, -16, -16, -14, -15, -16, -16, -13, -14, -14, -13, -13, -15, -13, -14, -14, -15, -11, -11, -12, -13, -12, -11 },
        new sbyte[]{ -14 },
        new sbyte[]{ -12 },
        new sbyte[]{ 0 },
        new sbyte[]{ 0 },
        new sbyte[]{ 0 },
        new sbyte[]{ -14, -16, -11, -11, -12, -11, -1, -16, -16, -16, -11, -11, -24 },
        new sbyte[]{ -12 },
        new sbyte[]{ -12 },
        new sbyte[]{ -14 },
        new sbyte[]{ -14, -15, -15, -12, -15, -12, 0, 0, 0 },
        new sbyte[]{ -13 },
        new sbyte[]{ -13 },
        new sbyte[]{ 0 },
        new sbyte[]{ -14 },
        new sbyte[]{ 0 },
        new sbyte[]{ -14 },
        new sbyte[]{ 0 },
        new sbyte[]{ 0 },
        new sbyte[]{ 0 },
        new sbyte[]{ 0 },
        new sbyte[]{ -14 },
        new sbyte[]{ 0 },
        new sbyte[]{ -14 },
        new sbyte[]{ 0 },
        new sbyte[]{ -13 },
        new sbyte[]{ -13 },
        new sbyte[]{ 0 },
        new sbyte[]{ -14 },
        new sbyte[]{ 0 },
        new sbyte[]{ -17, -16, -2 },
        new sbyte[]{ -7, -13, -15 },
        new sbyte[]{ -12 },
        new sbyte[]{ -7, -15, -15, -16 },
        new sbyte[]{ 0 },
        new sbyte[]{ -13 },
        new sbyte[]{ -13 },
        new sbyte[]{ 0 },
        new sbyte[]{ -13, -15, -16, -15 },
        new sbyte[]{ -14, -13, -13, -13, -14 },
        new sbyte[]{ -15, -13, -13, -16, -12 },
        new sbyte[]{ -13 },
        new sbyte[]{ -9, -13, -12, -10 },
        new sbyte[]{ -11, -13, -12 },
        new sbyte[]{ -13, -15, -16, -16, -16, -15 },
        new sbyte[]{ -13 },
        new sbyte[]{ -9, -13, 0 },
        new sbyte[]{ 0 },
        new sbyte[]{ -12 },
        new sbyte[]{ -13 },
        new sbyte[]{ 0 },
        new sbyte[]{ 0 },
        new sbyte[]{ -13, -13, -13, -16, -16 },
        new sbyte[]{ -16, -13, -11 },
        new sbyte[]{ -13, -15, -16 },
        new sbyte[]{ -23, -24, -24, -25 },
        new sbyte[]{ -13, -15, -16 },
        new sbyte[]{ 0 },
        new sbyte[]{ -13, -13 },
        new sbyte[]{ -12 },
        new sbyte[]{ 0 },
        new sbyte[]{ -13, -16 },
        new sbyte[]{ -13, -12, 0 },
        new sbyte[]{ -14, -13, -16 },
        new sbyte[]{ -12 },
        new sbyte[]{ -16, -12, -1 },
        new sbyte[]{ -13, -13 },
        new sbyte[]{ -13, -16 },
        new sbyte[]{ -13 },
        new sbyte[]{ -13 },
        new sbyte[]{ -14, -13, -15, -13, -15, -14, -13, -17, -13 },
        new sbyte[]{ -14, -14, -12, -15 },
        new sbyte[]{ -12 },
        new sbyte[]{ -13, -13, -16, -16, -16, -15, -16 },
        new sbyte[]{ -16, -14, -13 },
        new sbyte[]{ -14, -13, -12, -16 },
        new sbyte[]{ -16, -15, -13, -14 },
        new sbyte[]{ -30, -30, -29 },
        new sbyte[]{ -9 },
        new sbyte[]{ -11, -16, -15, -12 },
        new sbyte[]{ 0 },
        new sbyte[]{ -13, -14, -15 },
        new sbyte[]{ 0 },
        new sbyte[]{ -14, -15 },
        new sbyte[]{ -13, -3 },
        new sbyte[]{ -15 },
        new sbyte[]{ -11, -15 },
        new sbyte[]{ -13, -15, -16 },
        new sbyte[]{ -27, -26, -26 },
        new sbyte[]{ -13, -15, -16 },
        new sbyte[]{ -41 },
        new sbyte[]{ -13, -2, -15 },
        new sbyte[]{ -13, -13 },
        new sbyte[]{ -11, -15 },
        new sbyte[]{ -15, -13 },
        new sbyte[]{ -13, -14 },
        new sbyte[]{ -14 },
        new sbyte[]{ -14 },
        new sbyte[]{ 0 },
        new sbyte[]{ -13, -13 },
        new sbyte[]{ -14 },
        new sbyte[]{ -15 },
        new sbyte[]{ -13 },
        new sbyte[]{ -14 },
        new sbyte[]{ -13, -14 },
        new sbyte[]{ -16 },
        new sbyte[]{ -11, -10, -12 },
        new sbyte[]{ -11, -12 },
        new sbyte[]{ -15, -15 },
        new sbyte[]{ -13, -13, -14 },
        new sbyte[]{ 0 },
        new sbyte[]{ 0 },
        new sbyte[]{ -15, -14, -26, -24 }
    };

    /// <summary>
    /// Seven signed bytes, none negative, with valid indices 0 to 6.
    /// </summary>
    public static readonly sbyte[] SByteBlock = new sbyte[]
    {
        11, 6, 4, 0, 3, 2, 15
    };

    /// <summary>
    /// Nine bytes ranging from 0 to 4, with valid indices 0 to 8.
    /// </summary>
    public static readonly byte[] ByteCounts = new byte[]
    {
        1, 2, 4, 0, 1, 4, 3, 3, 3
    };

    /// <summary>
    /// Five bytes, each 2, 3 or 4, with valid indices 0 to 4.
    /// </summary>
    public static readonly byte[] ByteWidths = new byte[]
    {
        4, 4, 3, 2, 4
    };

    /// <summary>
    /// Fourteen shorts written in hex, ranging from 0xF to 0x23, with valid indices 0 to 13.
    /// </summary>
    public static readonly short[] ShortValues = new short[]
    {
        0x11, 0xF, 0x21, 0x21, 0x11, 0x23, 0x23, 0x21, 0x11, 0x21, 0x21, 0x11, 0x13, 0x13
    };

    /// <summary>
    /// Rectangular grid read as ShortGrid[row, col], with five columns in every row, so
    /// GetLength(1) is 5 and GetLength(0) gives the row count. Column 0 is zero in every row except
    /// the first two, which hold -0x7 and -0x3.
    /// </summary>
    public static readonly short[,] ShortGrid = new short[,]
    {
        { -0x7, -0xA, -0xB, -0xB, -0xB }, { -0x3, -0x9, -0x6, -0x6, -0x6 }, {  0x0,  0x2,  0x4,  0x4,  0x4 }, {  0x0,  0x0,  0x2,  0x4,  0x4 }, {  0x0,  0x0,  0x0,  0x0, -0x1 }, {  0x0,  0x0,  0x0,  0x1,  0x1 }, {  0x0,  0x0,  0x0,  0x1,  0x1 }, {  0x0,  0x0,  0x0,  0x0,  0x0 }, {  0x0,  0x0,  0x0,  0x0,  0x0 }, {  0x0,  0x0,  0x0,  0x0,  0x0 }, {  0x0,  0x0,  0x0,  0x0,  0x0 }, {  0x0,  0x0,  0x0,  0x0,  0x0 }, {  0x0,  0x0,  0x0,  0x0,  0x0 }, {  0x0,  0x0,  0x0,  0x0,  0x0 }, {  0x0,  0x0,  0x0,  0x0,  0x0 }, {  0x0,  0x0,  0x0,  0x0,  0x0 }, {  0x0,  0x0,  0x0, -0x1,  0x0 }, {  0x0,  0x0, -0x1, -0x2, -0x2 }, {  0x0,  0x0, -0x2, -0x2, -0x2 }, {  0x0,  0x0, -0x2, -0x3, -0x3 }, {  0x0,  0x0,  0x0, -0x1, -0x2 }, {  0x0,  0x0,  0x0, -0x1, -0x2 }, {  0x0,  0x0,  0x0,  0x0,  0x0 }, {  0x0,  0x0,  0x0,  0x0,  0x0 }, {  0x0,  0x0,  0x0,  0x0,  0x0 }, {  0x0,  0x0,  0x0,  0x0,  0x0 }, {  0x0,  0x0,  0x0,  0x0,  0x0 }, {  0x0,  0x0,  0x0,  0x0,  0x0 }, {  0x0,  0x0,  0x0,  0x0,  0x0 }, {  0x0,  0x0,  0x0,  0x0,  0x0 }, {  0x0,  0x0,  0x0,  0x0,  0x0 }, {  0x0,  0x0,  0x0, -0x1,  0x0 }, {  0x0,  0x0,  0x2,  0x2,  0x2 }, {  0x0,  0x5,  0xA,  0x9,  0x9 }, {  0x0,  0x0,  0x4,  0x4,  0x4 }, {  0x0, -0x6, -0x9, -0x9, -0x9 }, {  0x0,  0x0,  0x0,  0x0, -0x1 }, {  0x0,  0x0,  0x0,  0x2,  0x2 }, {  0x0,  0x0,  0x0,  0x2,  0x2 }, {  0x0,  0x0,  0x0,  0x0,  0x0 }, {  0x0,  0x0,  0x0,  0x0,  0x0 }, {  0x0,  0x0,  0x0,  0x0,  0x0 }, {  0x0,  0x0,  0x0,  0x0,  0x0 }, {  0x0,  0x0,  0x0,  0x0,  0x0 }, {  0x0,  0x0,  0x0,  0x0,  0x0 }, {  0x0,  0x0,  0x0,  0x0,  0x0 }, {  0x0,  0x0,  0x0,  0x0,  0x0 }, {  0x0,  0x0,  0x0,  0x0,  0x0 }, {  0x0,  0x0,  0x0,  0x0,  0x0 }, {  0x0,  0x0,  0x0,  0x0,  0x0 }, {  0x0,  0x0,  0x0,  0x1,  0x1 }, {  0x0,  0x0,  0x0,  0x1,  0x1 }, {  0x0,  0x0,  0x0,  0x1,  0x1 }, {  0x0, -0x1, -0x2, -0x3, -0x3 }, {  0x0,  0x0,  0x0,  0x0, -0x1 }, {  0x0,  0x0,  0x0,  0x0, -0x1 }, {  0x0,  0x0, -0x1, -0x2, -0x2 }, {  0x0,  0x0,  0x0,  0x0,  0x0 }, {  0x0,  0x0,  0x0,  0x0,  0x0 }, {  0x0,  0x0,  0x0,  0x0,  0x0 }, {  0x0,  0x0,  0x0,  0x0,  0x0 }, {  0x0,  0x0,  0x0, -0x1,  0x0 }, {  0x0,  0x0,  0x1,  0x1,  0x1 }, {  0x0, -0x2, -0x3, -0x3, -0x3 }, {  0x0,  0x0, -0x1, -0x2, -0x2 }, {  0x0,  0x0,  0x2,  0x2,  0x2 }, {  0x0,  0x13,  0x31,  0x30,  0x30 }, {  0x0,  0x10,  0x2F,  0x2D,  0x2D }, {  0x0,  0xF, -0x2, -0x4, -0x4 }, {  0x0,  0x9,  0x2E, -0x4, -0x4 }, {  0x0,  0x9,  0x2E,  0x2D,  0x2C }, {  0x0,  0x6, -0x3, -0x3, -0x6 }, {  0x0,  0x6, -0x3, -0x3, -0x6 }, {  0x0, -0x4, -0x5, -0x8, -0x9 }, {  0x0, -0x9, -0x9, -0xA, -0x1 }, {  0x0, -0x9, -0x9, -0xA, -0x1 }, {  0x0, -0x9, -0xA, -0x1, -0x7 }, {  0x0, -0x7, -0x2, -0x1, -0xA }, {  0x0, -0x9, -0xA, -0xB, -0xA }, {  0x0,  0x34,  0x33,  0x32,  0x2B }
    };
}
