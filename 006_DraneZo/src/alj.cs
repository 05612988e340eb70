using System.Collections;
using System.Collections.Generic;
using System.IO;

using Object = System.Object;
using String = System.String;

/// <summary>
/// Reads little- or big-endian integers and bit fields from a stream; bits left over in a partly
/// read byte are cached and used first.
/// </summary>
internal sealed class BitStreamReader3
{
	private BitArray cachedBits;
	private int bitOffset;
	private Stream stream;
	
	public BitStreamReader3(Stream stream)
	{
		SetStream(stream);
	}

	internal Stream GetStream()
	{
		return stream;
	}

    private void SetStream(Stream stream)
	{
		this.stream = stream;
	}

	public byte[] ReadBytes(int len)
	{
		var array = new byte[len];
		// Read is repeated until len bytes arrive or the stream ends; bytes past the end stay zero.
		int total = 0;
		while (total < len)
		{
			int n = GetStream().Read(array, total, len - total);
			if (n <= 0)
				break;
			total += n;
		}
		return array;
	}

	public int ReadUInt8()
	{
		return ByteConversions.ReadByte(ReadBytes(1));
	}

	/// <summary>
	/// flag picks big-endian when true and little-endian when false.
	/// </summary>
	public int ReadUInt16Ordered(bool flag)
	{
		byte[] array = ReadBytes(2);
		if(!flag)
			return ByteConversions.ReadInt16LittleEndian(array);
		else
			return ByteConversions.ReadInt16BigEndian(array);
	}

	public int ReadUInt16()
	{
		return ReadUInt16Ordered(false);
	}
	public int ReadUInt24Ordered(bool flag)
	{
		byte[] array = ReadBytes(3);
		if(!flag)
			return ByteConversions.ReadInt24LittleEndian(array);
		else
			return ByteConversions.ReadInt24BigEndian(array);
	}

	public int ReadUInt24()
	{
		return ReadUInt24Ordered(false);
	}

	public int ReadUInt32Ordered(bool flag)
	{
		byte[] array = ReadBytes(4);
		if(!flag)
			return ByteConversions.ReadInt32LittleEndian(array);
		else
			return ByteConversions.ReadInt32BigEndian(array);
	}

	public int ReadUInt32()
	{
		return ReadUInt32Ordered(false);
	}

	public long ReadUInt64Ordered(bool flag)
	{
		byte[] array = ReadBytes(8);
		if(!flag)
			return ByteConversions.ReadInt64LittleEndian(array);
		else
			return ByteConversions.ReadInt64BigEndian(array);
	}

	public long ReadUInt64()
	{
		return ReadUInt64Ordered(false);
	}

	public int ReadInt32()
	{
		// Same four bytes as ReadUInt32, so this is little-endian as well.
		return ReadUInt32();
	}

	public BitArray ReadBits(int k)
	{
		BitArray bitArray1 = new BitArray(k);
		int j1 = 0;
		if(cachedBits != null)
		{
			BitArray bitArray = ReadCachedBits(k);
			j1 = bitArray.Count;
			CopyBits(bitArray, bitArray1, 0, j1);
		}
		int k1 = k - j1;
		if(k1 > 0)
		{
			// Reads whole bytes to cover the remaining bits; 11 bits need 2 bytes.
			int j = MathHelpers.DivideCeil(k1, 8);
            byte[] abyte0 = ReadBytes(j);
			// The last byte read is kept, because its unused high bits serve later reads.
			cachedBits = new BitArray(new byte[1]{abyte0[j - 1]});
			bitOffset = 0;
			BitArray bitArray2 = new BitArray(abyte0);
			CopyBits(bitArray2, bitArray1, 0, k1, j1);
			// The offset points past the bits just used in the last byte; for 11 bits from 2 bytes
			// it is 8 - (16 - 11) = 3. When k1 is a multiple of 8 the offset reaches 8 and the
			// cached byte holds no unread bits.
			bitOffset = 8 - (j * 8 - k1);
		}
		return bitArray1;
	}

	public BitArray PeekBits(int k, bool flag)
	{
		// Cache, offset and stream position are saved so the read can be undone when flag is true.
		BitArray bitArray = cachedBits;
		int l = bitOffset;
		long l1 = GetStream().Position;

		BitArray bitArray1 = ReadBits(k);
		// When flag is true the bits are only peeked and the stream must support seeking.
		if(flag)
		{
			cachedBits = bitArray;
			bitOffset = l;
			GetStream().Position = l1;
		}
		return bitArray1;
	}

	public bool ReadBitOrdered(bool flag)
	{
		BitArray bitArray = PeekBits(1, flag);
        bool flag1 = bitArray[0];
		return flag1;
	}

	public bool ReadBit()
	{
		return ReadBitOrdered(false);
	}

	public int ReadBitsAsIntOrdered(int k, bool flag)
	{
		BitArray bitArray = PeekBits(k, flag);
		int l = 0;
		int l1 = ByteConversions.BitRangeToInt(bitArray, l, k);
		return l1;
	}

	public int ReadBitsAsInt(int k)
	{
		BitArray bitArray = PeekBits(k, false);
		int j = 0;
		int k1 = ByteConversions.BitRangeToInt(bitArray, j, k);
		return k1;
	}

	/// <summary>
	/// Drops any unread bits of the current byte so the next read begins on a byte boundary.
	/// </summary>
	public void AlignToByte()
	{
		cachedBits = null;
		bitOffset = 0;
	}

	private BitArray ReadCachedBits(int k)
	{
		// Returns at most the bits left in the cached byte; the caller reads more bytes for the
		// rest.
		int j = 8 - bitOffset;
		int l = k <= j ? k : j;
		BitArray bitArray = new BitArray(l);
		CopyBits(cachedBits, bitArray, bitOffset, l);
		bitOffset = bitOffset + l;
		// Clearing the cache once all eight bits are used makes the next read fetch a new byte.
		if(bitOffset == 8)
			cachedBits = null;
		return bitArray;
	}

	private void CopyBits(BitArray bitArray, BitArray bitArray1, int j, int l, int k1)
	{
		int j1 = j;
		for(int j2 = j + l; j1 < j2; k1++)
		{
			bitArray1[k1] = bitArray[j1];
			j1++;
		}
	}

	private void CopyBits(BitArray bitArray, BitArray bitArray1, int j, int k)
	{
		CopyBits(bitArray, bitArray1, j, k, 0);
	}
}

/// <summary>
/// Class implements Filter, which decodes stream using ASCIIHex filter.
/// </summary>
internal sealed class AsciiHexDecodeFilter : ParentBase
{
    /// <summary>
    /// Buffer contains hex-values, like ['3','F',..].
    /// </summary>
    private byte[] buffer = new byte[2];
    /// <summary>
    /// Current byte position in this.buffer.
    /// </summary>
    private int bufPos;
    /// <summary>
    /// Cipher applied to every byte written to the output.
    /// </summary>
    private StreamCipher3 cipher;
    /// <summary>
    /// Internal buffer, where we put decoded data to.
    /// </summary>
    private ByteBuffer3 output;
    /// <summary>
    /// Result array of bytes.
    /// </summary>
    private byte[] decoded;
    /// <summary>
    /// End marker, also keeps fouls predicate.
    /// </summary>
    private int endMarker;
    /// <summary>
    /// Represents sequence of marker chars, as list.
    /// </summary>
    private System.Collections.Generic.List<byte> markerBytes;

    /// <summary>
    /// Ctor initializes the matched sequences and the marker list.
    /// </summary>
    /// <param name="enc">Encoding.</param>
    /// <param name="input">Input filter.</param>
    public AsciiHexDecodeFilter(BufferState enc, ParentBase input)
        : base(enc, input)
    {
        this.matchSequences = new byte[][] {
			System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580470788)),
			System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580470831)),
			System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580470833)),
			System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580471000))
		};
        this.startSequences = new byte[][] { System.Text.Encoding.ASCII.GetBytes(">") };
        this.markerBytes = new System.Collections.Generic.List<byte>(6);
    }

    /// <summary>
    /// Accessor of resulted array of decoded bytes.
    /// </summary>
    /// <returns>Accessor of resulted array of decoded bytes.</returns>
    public byte[] GetDecoded()
    {
        return decoded;
    }

    /// <summary>
    /// Overriden method which performs initialization of all internal fields.
    /// </summary>
    public override void ResetState()
    {
        cipher = new StreamCipher3(default(StreamCipher3.CipherVariant));
        endMarker = 0;
        bufPos = 0;
        if (markerBytes != null)
            markerBytes.Clear();
        output = null;
        base.ResetState();
    }

    /// <summary>
    /// Overriden method, which performs conversion from ByteBuffer3
    /// object to byte[].
    /// </summary>
    protected override void NotifyObserver()
    {
        decoded = new byte[output.GetPosition()];
        System.Array.Copy(output.GetBuffer(), 0, decoded, 0, output.GetPosition());
        output = null;
        base.NotifyObserver();
    }

    /// <summary>
    /// Overriden method, which process initial array and
    /// puts it to internal buffer.
    /// </summary>
    /// <param name="bytepos">Read from.</param>
    protected override void AdvanceIndex(int bytepos)
    {            
        bool isNeedToUseArray = false;
        byte init_value = this.input[bytepos];

        if (output == null)
        {
            if (this.GetDescriptor().GetFlagOne())
            {
                // Operator precedence makes this input.Length - (bytepos / 2).
                output = new ByteBuffer3(this.input.Length - bytepos / 2);
            }
            else
            {
                output = new ByteBuffer3(this.input.Length - bytepos);
            }
        }

        if (this.GetDescriptor().GetFlagOne())
        {
            // process hex-value.
            if (IsHexChar(this.input[bytepos], out init_value))
            {
                buffer[bufPos++] = init_value;
                if (bufPos >= 2)
                {
                    // If we have now 2 chars corresponding to hex-value, so we can convert thist value to decimal.
                    init_value = (byte)(0x10 * buffer[0] + buffer[1]);
                    isNeedToUseArray = true;
                    // Characters that are not hex digits are skipped without resetting the pair,
                    // so a pair can span them.
                    bufPos = 0;
                }
            }
        }
        else
        {
            // process normal input stream.
            if (endMarker <= 0)
            {
                // We can try endstream predicate in case, when we don't detect already > predicate.
                if ((markerBytes.Count == 0 && this.input[bytepos] != 0x80)
                    || (markerBytes.Count == 1 && this.input[bytepos] != 2 && this.input[bytepos] != 1))
                {
                    endMarker = System.Int32.MaxValue;
                    isNeedToUseArray = true;
                }

                markerBytes.Add(this.input[bytepos]);

                // After six header bytes, bytes 2 to 5 form a little-endian count of the data
                // bytes to copy.
                if (markerBytes.Count == 6)
                {
                    endMarker = (markerBytes[5] << 24);
                    endMarker += (markerBytes[4] << 16);
                    endMarker += ((markerBytes[3] <<8));
                    endMarker += (markerBytes[2]);
                    markerBytes.Clear();
                }
            }
            else
            {
                isNeedToUseArray = true;
            }
        }

        if (isNeedToUseArray)
        {
            // when we have good character.
            this.output.WriteByte(this.cipher.Encrypt(init_value));

            if (!this.GetDescriptor().GetFlagOne())
                endMarker--;
        }

        base.AdvanceIndex(bytepos);
    }

    /// <summary>
    /// Method which detects hex-char and converts it to decimal, if char is detected.
    /// </summary>
    /// <param name="a">Char to decode.</param>
    /// <param name="b">Out param with decoded hex-char.</param>
    /// <returns>True if got valid hex repr.</returns>
    private static bool IsHexChar(byte a, out byte b)
    {
        // The out value starts as the input byte, so it is defined even when false is returned.
        b = a;
        if (b >= 0x30/*'0'*/ && b <= 0x39/*'9'*/)
        {
            b -= (byte)(0x30/*'0'*/);
            return true;
        }

        if (b >= 0x41/*'A'*/ && b <= 0x46/*'F'*/)
        {
            // Maps 'A' to 10, so 'F' becomes 15.
            b -= (byte)(0x41/*'A'*/ - 0xa);
            return true;
        }

        if (b >= 0x61/*'a'*/ && b <= 0x66/*'f'*/)
        {
            b -= (byte)(0x61/*'a'*/ - 0xa);
            return true;
        }

        return false;
    }
}
