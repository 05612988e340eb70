internal partial class BitInputReader : BitDecoder
{
	protected BitInputReader(BaseStream stream, int bitCount, DecodeMode mode, int bufferOffset)
		: base(bitCount, mode)
	{
		if (stream == null)
		{
			throw new System.ArgumentNullException(StringTable.xmn(-75470842));
		}
		lock (stream.cisp())
		{
			fmpx = stream;
			fmqd = fmpx.adli();
		}
		fmpw = bufferOffset;
		// 255 is the most that one count byte can announce, and fmpw leading bytes are added to
		// it; the read and end indexes start equal, so the first ReadBits call loads a block.
		fmpy = new byte[255 + fmpw];
		fmqc = fmpw;
		fmqb = fmpw;
	}

	protected byte[] GetBuffer()
	{
		return fmpy;
	}

	protected void SetBuffer(byte[] buffer)
	{
		fmpy = buffer;
	}

	protected BaseStream GetSource()
	{
		return fmpx;
	}

	/// <summary>
	/// Shifts buffered bytes in above the bits already held until egfp() bits are ready, refilling
	/// once per block. A failed load is returned unchanged, and a zero-length block ends the loop,
	/// leaving the egfl() value.
	/// </summary>
	protected override BinaryHeader ReadBits()
	{
		BinaryHeader result = default(BinaryHeader);
		result.evbd = true;
		int value = egfl();
		while (fmqa < egfp())
		{
			if (fmqb < fmqc)
			{
				fmpz |= fmpy[fmqb++] << fmqa;
				fmqa += 8;
				continue;
			}
			BinaryHeader block = ReadNextBlock();
			if (!block.evbd)
			{
				return block;
			}
			fmqc = block.evbe;
			if (fmqc <= 0)
			{
				break;
			}
			fmqc += fmpw;
			fmqb = fmpw;
		}
		if (fmqc > 0)
		{
			value = (fmpz & egfr());
			fmpz >>= egfp();
			fmqa -= egfp();
		}
		result.evbe = value;
		return result;
	}

	protected virtual BinaryHeader ReadNextBlock()
	{
		BinaryHeader result = default(BinaryHeader);
		result.evbd = false;
		// Under the stream's shared lock, the saved adli value is passed back through adlj first
		// and saved again in finally, even when the read fails.
		lock (fmpx.cisp())
		{
			try
			{
				fmpx.adlj(fmqd);
				if (1 != fmpx.abnp(fmpy, 0, 1))
				{
					result.evbf = StringTable.xmn(-75470787);
					return result;
				}
				int length = fmpy[0];
				if (length == fmpx.abnp(fmpy, 1, length))
				{
					result.evbd = true;
					result.evbe = length;
					return result;
				}
				result.evbf = StringTable.xmn(-75470787);
				return result;
			}
			finally
			{
				fmqd = fmpx.adli();
			}
		}
	}
}
