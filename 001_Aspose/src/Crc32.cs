#region Imports

using Aspose.Cells;

#endregion

/// <summary>
/// Represents a 32-bit cyclic redundancy check that provides all Crc32 algorithms.
/// </summary>
internal sealed class Crc32
{
    readonly uint polynomial;

    /// <summary>
    /// Number of bytes processed so far.
    /// </summary>
    internal long TotalBytes;
    bool isCrc32C;
    uint[] table;
    /// <summary>
    /// Register starts at all ones. Reset restores it but leaves TotalBytes unchanged, and GetCrc
    /// returns its complement.
    /// </summary>
    private uint crc = 0xFFFFFFFF;

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="Crc32"/> class
    /// with the reflected polynomial 0xEDB88320.
    /// </summary>
    public Crc32()
        : this(false)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Crc32"/> class with the reflected polynomial 0xEDB88320.
    /// </summary>
    /// <param name="c">if set to <c>true</c> then we use crc 32c algorithm for the crc calculation.</param>
    public Crc32(bool c)
        : this(unchecked((int) 0xEDB88320), c)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Crc32"/> class with the specified crc polynomial.
    /// </summary>
    /// <param name="c">The reversed polynomial.</param>
    /// <param name="e">if set to <c>true</c> then we use crc 32c algorithm for the crc calculation.</param>
    public Crc32(int c, bool e)
    {
        this.isCrc32C = e;
        // The polynomial is taken in reflected, LSB-first form, matching the right shifts in
        // InitializeTable.
        this.polynomial = unchecked((uint) c);
        this.InitializeTable();
    }

    /// <summary>
    /// Returns the number of bytes that this Crc32 has operated on so far.
    /// </summary>
    /// <returns>Long for number of bytes calculated with this checksum so far.</returns>
    public long GetTotalBytes()
    {
        return this.TotalBytes;
    }

    /// <summary>
    /// Returns actual crc check sum for the buffers that have been calculated with this checksum.
    /// </summary>
    /// <returns>Crc32 checksum value for the passed serie of buffers</returns>
    public int GetCrc()
    {
        // Bitwise complement
        return ~(int) this.crc;
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Calculates crc checksum for the buffer pass through.
    /// </summary>
    /// <param name="c">Input buffer on which we need to calculate the crc check sum.</param>
    /// <param name="e">Offset in the input buffer to start with the calculation.</param>
    /// <param name="g">Number of bytes we need to calculate the crc check sum on</param>
    public void Update(byte[] c, int e, int g)
    {
        if (null == c)
        {
            throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301927193));
        }

        // Only the array's own bounds are checked. If e + g runs past the end, the exception comes
        // after crc has absorbed the earlier bytes but before TotalBytes is added.
        for (int i = 0; i < g; i++)
        {
            int j = e + i;
            byte k = c[j];

            if (this.isCrc32C)
            {
                // For Crc32C, we need an MSB-first method and to use the 
                // bit-reversed lookup table
                uint varValue = this.crc >> 24 ^ k;
                // MSB-first: the top byte of the register indexes the table that was built
                // bit-reversed for this mode.
                this.crc = (this.crc << 8) ^ this.table[(int) varValue];
            }
            else
            {
                // For Crc32, we need an LSB-first method and to use the regular
                // lookup table
                uint varValue = (this.crc & 0x000000FF) ^ k;
                // LSB-first: the low byte indexes the table and the register shifts right.
                this.crc = (this.crc >> 8) ^ this.table[(int) varValue];
            }
        }
        this.TotalBytes += g;
    }

    /// <summary>
    /// Reverses the bits 
    /// </summary>
    /// <returns></returns>
    static uint ReverseBits(uint c)
    {
        uint value = c;
        value = ((value & 0x55555555) << 1) | ((value >> 1) & 0x55555555);
        value = ((value & 0x33333333) << 2) | ((value >> 2) & 0x33333333);
        value = ((value & 0x0F0F0F0F) << 4) | ((value >> 4) & 0x0F0F0F0F);
        // Swaps single bits, then 2-bit and 4-bit groups, then reverses the four bytes; 0x00000001
        // becomes 0x80000000.
        value = (value << 24) | ((value & 0xFF00) << 8) | ((value >> 8) & 0xFF00) | (value >> 24);
        return value;
    }

    /// <summary>
    /// Reverses the bits
    /// </summary> 
    /// <returns></returns>
    private static byte ReverseBits(byte c)
    {
        // Multiply-and-mask trick that reverses 8 bits without a loop; 0x01 gives 0x80.
        int u = (c*0x20202);
        uint v = 0x1044010U;
        uint w = (((uint) u & v));
        uint x = ((((uint) (u << 2) & (v << 1))));
        return (byte) (((0x1001001U*(w + x)) >> 24));
    }

    /// <summary>
    /// Initializes (pre-computes) checksum table.
    /// </summary>
    void InitializeTable()
    {
        this.table = new uint[256];

        byte index0 = 0;
        // index0 is a byte, so it wraps from 255 to 0 and ends the loop after all 256 entries.
        do
        {
            uint value = index0;
            for (byte index1 = 8; index1 > 0; --index1)
            {
                if ((value & 1) == 1)
                {
                    value = (value >> 1) ^ this.polynomial;
                }
                else
                {
                    value >>= 1;
                }
            }

            if (this.isCrc32C)
            {
                // We need to reverse the bits for Crc32C
                this.table[ReverseBits(index0)] = ReverseBits(value);
            }
            else
            {
                this.table[index0] = value;
            }
            index0++;
        } while (index0 != 0);
    }

    /// <summary>
    /// Multiply by matrix
    /// </summary>
    /// <returns></returns>
    uint MultiplyMatrix(uint[] c, uint e)
    {
        // GF(2) product: XORs the entries of c picked by the set bits of e, so c needs an entry
        // for each set bit.
        uint x = 0;
        int i = 0;

        while (e != 0)
        {
            if ((e & 1) == 1)
            {
                x ^= c[i];
            }
            e >>= 1;
            i++;
        }

        return x;
    }

    /// <summary>
    /// Multiply matrix by itself
    /// </summary>
    /// <returns></returns>
    void SquareMatrix(uint[] c, uint[] e)
    {
        for (int i = 0; i < 32; i++)
        {
            // c and e must be different arrays, since e is read while c is written.
            c[i] = this.MultiplyMatrix(e, e[i]);
        }
    }

    #endregion

    /// <summary>
    /// Resets the checksum to its initial value.
    /// </summary>
    public void Reset()
    {
        this.crc = 0xFFFFFFFF;
    }
}
