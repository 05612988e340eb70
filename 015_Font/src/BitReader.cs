/// <summary>
/// Reads single bits from a byte array
/// </summary>
internal sealed class BitReader
{
    /// <summary>
    /// Source bytes
    /// </summary>
    private byte[] buf;

    /// <summary>
    /// Stream cursor
    /// </summary>
    private int ofs;

    /// <summary>
    /// True if bits are read starting from the least significant one
    /// </summary>
    private bool lsbFirst;

    /// <summary>
    /// Current byte
    /// </summary>
    private int val;

    /// <summary>
    /// Position of the current bit in the current byte
    /// </summary>
    private int left;

    /// <summary>
    /// Object constructor function
    /// </summary>
    /// <param name="data">Source bytes</param>
    /// <param name="leastSignificantFirst">True to read the least significant bit first</param>
    public BitReader(byte[] data, bool leastSignificantFirst)
    {
        buf = data;
        lsbFirst = leastSignificantFirst;
        this.left = leastSignificantFirst ? 7 : 0;
    }

    /// <summary>
    /// Gets position of offset
    /// </summary>
    /// <returns>Current offset</returns>
    public int Position()
    {
        return ofs;
    }

    /// <summary>
    /// Sets new position of offset
    /// </summary>
    /// <param name="value">New position</param>
    /// <exception cref="System.ArgumentException">Incorrect position</exception>
    public void SetPosition(int value)
    {
        if (value < 0)
        {
            throw new System.ArgumentException(StringDecoder.GetString(1905219409));
        }

        if (value > buf.Length)
        {
            throw new System.ArgumentException(StringDecoder.GetString(1905219530));
        }

        ofs = value;
        this.left = lsbFirst ? 7 : 0;
    }

    /// <summary>
    /// Returns the next bit and advances the cursor
    /// </summary>
    /// <returns>Returns next bit</returns>
    public bool ReadBit()
    {
        if (lsbFirst)
        {
            return GetNextBitLSB();
        }

        return GetNextBitMSB();
    }

    /// <summary>
    /// Returns word contains count bits
    /// </summary>
    /// <param name="count">Count of bits</param>
    /// <returns>Bits as number</returns>
    public int ReadBits(int count)
    {
        int r = 0;
        for (int i = count - 1; i >= 0; i--)
        {
            r <<= 1;
            if (ReadBit())
            {
                r |= 1;
            }
        }

        return r;
    }

    /// <summary>
    /// Returns next bit, most significant bit first
    /// </summary>
    /// <returns>True if next bit is set</returns>
    private bool GetNextBitMSB()
    {
        // when the bits of the current byte are used up, load the next byte and set left to 7
        // else decrement left
        // Returns true if current bit is 1, otherwise false
        this.left--;
        if (this.left < 0)
        {
            this.val = buf[ofs];
            this.ofs++;
            this.left = 7;
        }

        byte mask = (byte)(1 << this.left);
        return (this.val & mask) == mask;
    }

    /// <summary>
    /// Returns next bit, least significant bit first
    /// </summary>
    /// <returns>True if next bit is set</returns>
    private bool GetNextBitLSB()
    {
        this.left++;
        if (this.left > 7)
        {
            this.val = buf[ofs];
            this.ofs++;
            this.left = 0;
        }

        byte mask = (byte)(1 << this.left);
        return (this.val & mask) == mask;
    }
}
