using System;
using System.Runtime.InteropServices;
using System.IO;

/// <summary>
/// Computes CRC32 checksums.
/// </summary>
[ClassInterface(ClassInterfaceType.AutoDispatch)]
[Guid("ebc25cf6-9120-4283-b972-0e5520d0000C")]
[ComVisible(true)]
internal sealed class Crc322
{
    /// <summary>
    /// The generator polynomial.
    /// </summary>
    private uint polynomial;
    
    /// <summary>
    /// The number of bytes processed so far.
    /// </summary>
    internal long TotalBytes;
    
    /// <summary>
    /// Reflecting polynomials or codes.
    /// </summary>
    private bool reflected;

    /// <summary>
    /// Crc32 table
    /// </summary>
    private uint[] table;
    
    /// <summary>
    /// Initialize a new instance of the Crc32 class.
    /// </summary>
    public Crc322() : this(false)
    {
    }

    /// <summary>
    /// Initialize a new instance of the Crc32 class.
    /// </summary>
    /// <param name="reflect">Reflecting polynomials or codes.</param> 
    public Crc322(bool reflect) : this(unchecked((int)0xEDB88320), reflect)
    {
    }

    /// <summary>
    /// The register starts as all ones and results are its complement; Reset restores this starting
    /// value.
    /// </summary>
    private uint register = 0xFFFFFFFFu;
    
    /// <summary>
    /// Initialize a new instance of the Crc32 class.
    /// </summary>
    /// <param name="ul">The polynomial coefficients.</param>
    /// <param name="reflect">Reflecting polynomials or codes.</param>
    public Crc322(int ul, bool reflect)
    {
        // 0xEDB88320 is the CRC-32 polynomial in bit-reversed form. BuildTable shifts right, so
        // the polynomial must be given in this form.
        this.reflected = reflect;
        this.polynomial = (uint) ul;
        this.BuildTable();
    }

    /// <summary>
    /// Gets the number of bytes processed so far.
    /// </summary>
    public long GetTotalBytes()
    {
        return TotalBytes;
    }

    /// <summary>
    /// Returns the CRC32 data checksum computed so far.
    /// </summary>
    public int GetValue()
    {
        // Only a copy is complemented, so more data can still be added after reading the value.
        return ~((int) register);
    }

    /// <summary>	
    /// Generates the CRC32 checksum for the specified stream.
    /// </summary>
    /// <param name="inputStream">The stream to generate the CRC32 checksum for.</param>
    /// <returns>Returns the CRC32 checksum for the specified stream.</returns>
    public int ComputeStream(Stream inputStream)
    {
        return this.ComputeStream(inputStream, null);
    }

    /// <summary>	
    /// Generates the CRC32 checksum for the specified stream and writes it to outputStream if not null.
    /// </summary>
    /// <param name="inputStream">The stream to read data from.</param>
    /// <param name="outputStream">The stream to write data to.</param>
    /// <returns>Returns the CRC32 checksum for the specified stream.</returns>
    public int ComputeStream(Stream inputStream, Stream outputStream)
    {
        if (inputStream == null)
        {
            throw new Exception("The input stream for generating CRC is invalid.");            
        }

        // The register is not reset here, so the result continues from any data added earlier;
        // call Reset first to checksum this stream alone.
        byte[] buffer = new byte[8192];
        int bufferLength = 8192;
        TotalBytes = 0;
        int readSize = inputStream.Read(buffer, 0, bufferLength);        
        if (outputStream != null)
        {
            outputStream.Write(buffer, 0, readSize);
        }
        // A zero-byte read ends the loop; the last Write then writes nothing.
        while (readSize > 0)
        {
            this.UpdateBlock(buffer, 0, readSize);
            readSize = inputStream.Read(buffer, 0, bufferLength);
            if (outputStream != null)
            {
                outputStream.Write(buffer, 0, readSize);
            }
        }

        return ~((int) register);
    }

    /// <summary>
    /// Returns the CRC32 for the specified value.
    /// </summary>
    /// <param name="crc">The current CRC32 value.</param>
    /// <param name="value">The byte to add.</param>
    /// <returns>A 32-bit signed CRC32.</returns>
    public int UpdateByte(int crc, byte value)
    {
		return UpdateByte((uint)crc, value);
    }

    internal int UpdateByte(uint crc, byte value)
    {
        // Works only on the value passed in. The register and TotalBytes are left alone, and the
        // table is indexed the non-reflected way whatever the reflected flag says.
        return (int) table[(crc ^ value) & 0xff] ^ (int) (crc >> 8);
    }

    /// <summary>
    /// Computes the Crc32 checksum for the byte array.
    /// </summary>
    /// <param name="data">The byte array to generate the CRC32 checksum for.</param>
    /// <param name="offset">The index of the first byte to add.</param>
    /// <param name="length">How many bytes to process.</param>
    public void UpdateBlock(byte[] data, int offset, int length)
    {
        if (data == null)
        {
            throw new Exception("Input bytes for CRC is invalid.");
        }

        // offset through offset + length - 1 must lie inside data, or the indexing throws.
        for (int i = 0; i < length; i++)
        {
            int position = offset + i;
            byte db = data[position];
            // Reflected mode feeds the top byte and shifts left, which matches the table's
            // reflected layout. Otherwise it feeds the low byte and shifts right.
            if (reflected)
            {
                uint ch = (register >> 24) ^ db;
                register = (register << 8) ^ table[ch];
            }
            else
            {
                uint ch = (register & 0xFF) ^ db;
                register = (register >> 8) ^ table[ch];
            }
        }

        TotalBytes += length;
    }

    /// <summary>
    /// Computes the Crc32 checksum for one byte.
    /// </summary>
    /// <param name="fb">The byte to compute the Crc32 checksum for.</param>
    public void UpdateByte(byte fb)
    {
		{
			uint c;
			// Unlike UpdateBlock, this method and UpdateRepeated leave TotalBytes unchanged.
			if (reflected)
			{
				c = (register >> 24) ^ fb;
				register = (register << 8) ^ table[c];
			}
			else
			{
				c = (register & 0xFF) ^ fb;
				register = (register >> 8) ^ table[c];
			}
		}
	}
	
	/// <summary>
	/// Computes the Crc32 checksum for the byte repeated several times.
	/// </summary>
	/// <param name="fb">The byte to compute the Crc32 checksum for.</param>
	/// <param name="count">How many times the byte is added.</param>
	public void UpdateRepeated(byte fb, int count)
	{
        // A count of zero or less adds nothing.
        while (count-- > 0)
        {
            if (reflected)
            {
                uint c = (register >> 24) ^ fb;
                register = (register << 8) ^ table[c >= 0 ? c : c + 256];
            }
            else
            {
                uint c = (register & 0xFF) ^ fb;
                register = (register >> 8) ^ table[c >= 0 ? c : c + 256];
            }
        }
	}
	
    /// <summary>Reverses the bits of the specified value.</summary>
    /// <param name="v">The value to reverse.</param>
    /// <returns>The specified value reversed.</returns>
    private static uint ReflectBits(uint v)
    {
        // Example: 0x00000001 becomes 0x80000000.
        uint x = v;

        // swap adjacent bits
        x = ((x & 0x55555555) << 1) | ((x >> 1) & 0x55555555);
        // swap adjacent bit pairs
        x = ((x & 0x33333333) << 2) | ((x >> 2) & 0x33333333);
        // swap nibbles
        x = ((x & 0x0F0F0F0F) << 4) | ((x >> 4) & 0x0F0F0F0F);
        // swap bytes
        x = (x << 24) | ((x & 0xff00) << 8) | ((x >> 8) & 0xff00) | (x >> 24);
        return x;
    }

    /// <summary>
    /// This function is used to reflect the bits of a byte of the crc byte table.
    /// </summary>
    /// <param name="v">The byte.</param>
    /// <returns>The reflected value.</returns>
    private static byte ReflectByte(byte v)
    {
        // Reverses the eight bits with a multiply-and-mask trick; for example 0x01 becomes 0x80.
        uint m = ((uint)v) * 0x20202u;
        uint n = 0x1044010u;
        uint x = m & n;
        uint y = (m << 2) & (n << 1);
        return (byte)((0x1001001u * (x + y)) >> 24);
    }

    /// <summary>
    /// Initialize the Crc32 lookup table, using reflected values when reflection is on.
    /// </summary>
    private void BuildTable()
    {
        this.table = new uint[256];
        uint crc;

        // The byte counter wraps from 255 to 0, so the do-while runs exactly 256 times; a byte
        // loop testing i < 256 would never end.
        byte i = 0;
        do
        {
            crc = i;
            // Eight right shifts divide one byte by the polynomial, lowest bit first. With
            // 0xEDB88320, entry 1 is 0x77073096.
            for (byte j = 8; j > 0; j--)
            {                
                if ((crc & 1) == 1)
                {
                    crc = (crc >> 1) ^ polynomial;
                }
                else
                {
                    crc >>= 1;
                }
            }

            if (reflected)
            {
                // Reflected entries are stored at the reversed index, where the left-shifting
                // update looks for them.
                this.table[ReflectByte(i)] = ReflectBits(crc);
            }
            else
            {
                this.table[i] = crc;
            }
            i++;
        }
        while (i != 0);
    }

    /// <summary>
    /// Multiplies the specified matrix by the specified vector.
    /// </summary>
    /// <param name="matrix">A row of the matrix table.</param>
    /// <param name="vector">The factor value.</param>
    /// <returns>The result value.</returns>
    private uint MultiplyMatrix(uint[] matrix, uint vector)
    {
        uint sum = 0;
        int index = 0;

        while (vector != 0)
        {
            if ((vector & 1) == 1)
            {
                sum ^= matrix[index];
            }
            vector >>= 1;
            index++;
        }
        return sum;
    }

    /// <summary>
    /// Do square for the values of the specified array.
    /// </summary>
    /// <param name="square">The array receiving the squared matrix.</param>
    /// <param name="array">The matrix to square.</param>
    private void SquareMatrix(uint[] square, uint[] array)
    {
        for (int i = 0; i < 32; i++)
        {
            square[i] = MultiplyMatrix(array, array[i]);
        }
    }

    /// <summary>
    /// Combines the checksum computed so far with the checksum of a following block of data,
    /// as when the checksums of parts of a stream are computed in parallel.
    /// </summary>
    /// <param name="otherCrc">The CRC32 checksum of the following block.</param>
    /// <param name="otherLength">The length of the following block in bytes.</param>
    public void Append(int otherCrc, int otherLength)
    {
        uint[] odd = new uint[32];  /* odd-power-of-two zeros operator */
        uint[] even;   /* even-power-of-two zeros operator */
		even = new uint[32];

        /* degenerate case */
        if (otherLength == 0)
            return;
       
        // crc2 is this checksum's final value. otherCrc must also be a final, complemented value,
        // like the one GetValue returns.
        uint crc2 = ~register;

        uint other = (uint)otherCrc;
        /* put operator for one zero bit in even */
        even[0] = polynomial;   /* CRC-32 polynomial */
        uint pattern = 1;
        for (int i = 1; i < 32; i++)
        {
            even[i] = pattern;
            pattern <<= 1;
        }
        SquareMatrix(odd, even);    /* put operator for two zero bits in odd */
        SquareMatrix(even, odd);    /* put operator for four zero bits in even */


        /* apply zeros operator for each bit of the length */
        uint remaining = (uint)otherLength;

        do
        {
            // The first square turns the four-zero-bit operator into the one-zero-byte operator,
            // and each later square doubles the byte count. For otherLength 5 (binary 101), the
            // 1-byte and 4-byte operators are applied.
            SquareMatrix(odd, even);    /* first square puts the operator for one */
            if ((remaining & 1) == 1) /* zero byte in odd, apply to crc2 */
            {
                crc2 = MultiplyMatrix(odd, crc2);
            }
            remaining >>= 1;

            if (remaining == 0)
            {
                break;
            }

            SquareMatrix(even, odd);    /* second square puts the operator for two */
            if ((remaining & 1) == 1) /* zero bytes in even, apply to crc2 */
            {
                crc2 = MultiplyMatrix(even, crc2);
            }
            remaining >>= 1;

        }
        while (remaining != 0);

        // Moving this checksum past otherLength zero bytes and then XORing the other checksum
        // gives the checksum of both blocks joined. TotalBytes is not updated.
        crc2 ^= other;
        register = ~(crc2);
    }
	
	/// <summary>
	/// Resets the checksum register to 0xFFFFFFFF.
	/// </summary>
    public void Reset()
    {
        // Only the register is reset; TotalBytes keeps its value.
        register = 0xFFFFFFFFu;

    }
}
