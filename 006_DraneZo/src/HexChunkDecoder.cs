using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Produces bytes either from hex digit pairs or from segmented binary input, passing each through
/// reader.fskz into accumulator. GetPayload returns the result once FinishBuffer has run.
/// </summary>
internal sealed class HexChunkDecoder : BaseNode
{
	private StreamCipher2 reader;

	private ByteWriter accumulator;

	private byte[] group;

	private int eof;

	private List<byte> data;

	private int value;

	private byte[] buff = new byte[2];

	public HexChunkDecoder(EncoderOptions options, BaseNode parent) : base(options, parent)
	{
		dmeg = new byte[][]
		{
			Encoding.ASCII.GetBytes(StringTable5.Lookup(-844777741)),
			Encoding.ASCII.GetBytes(StringTable5.Lookup(-844777846)),
			Encoding.ASCII.GetBytes(StringTable5.Lookup(-844777824)),
			Encoding.ASCII.GetBytes(StringTable5.Lookup(-844777657))
		};
		dmef = new byte[][]
		{
			Encoding.ASCII.GetBytes(StringTable5.Lookup(-844777634))
		};
		this.data = new List<byte>(6);
	}

	public byte[] GetPayload()
	{
		return this.group;
	}

	/// <summary>
	/// Resets the cipher state and the segment counter for a new run. accumulator is created again
	/// on the first byte.
	/// </summary>
	public override void __n9d2197e2c4a7425accd1acb8()
	{
		this.reader = new StreamCipher2(default(StreamCipher2.wio));
		this.eof = 0;
		this.accumulator = null;
		base.__n9d2197e2c4a7425accd1acb8();
	}

	protected override void FinishBuffer()
	{
		this.group = new byte[this.accumulator.GetLength()];
		Array.Copy(this.accumulator.ToArray(), 0, this.group, 0, this.accumulator.GetLength());
		this.accumulator = null;
		base.FinishBuffer();
	}

	protected override void ProcessByte(int i)
	{
		bool flag = false;
		byte b = dmei[i];
		if (accumulator == null)
		{
			if (awna().dkup())
			{
				accumulator = new ByteWriter(dmei.Length - i / 2);
			}
			else
			{
				accumulator = new ByteWriter(dmei.Length - i);
			}
		}
		if (awna().dkup())
		{
			byte new_val;
			// Bytes that are not hex digits, such as whitespace, produce no output and do not
			// break a digit pair.
			if (getHexValue(dmei[i], out new_val))
			{
				this.buff[this.value++] = new_val;
				if (this.value >= 2)
				{
					// The first digit is the high nibble, so '4' then '1' gives 16*4+1 = 65.
					b = (byte)(16 * this.buff[0] + this.buff[1]);
					flag = true;
					this.value = 0;
				}
			}
		}
		else if (this.eof <= 0)
		{
			// A segment header must start with 128 and then 1 or 2. Any other byte sets eof to
			// int.MaxValue, and that byte and all later bytes are written unchanged.
			if ((this.data.Count == 0 && dmei[i] != 128) || (this.data.Count == 1 && dmei[i] != 2 && dmei[i] != 1))
			{
				this.eof = int.MaxValue;
				flag = true;
			}
			this.data.Add(dmei[i]);
			// Bytes 2..5 of the six-byte header give the segment length, low byte first: 10 00 00
			// 00 gives 16. Header bytes are never written.
			if (this.data.Count == 6)
			{
				this.eof = this.data[5] << 24;
				this.eof += this.data[4] << 16;
				this.eof += this.data[3] << 8;
				this.eof += this.data[2];
				this.data.Clear();
			}
		}
		else
		{
			flag = true;
		}
		if (flag)
		{
			this.accumulator.WriteByte(this.reader.fskz(b));
			if (!awna().dkup())
			{
				// Counts the segment down. At zero, the next byte is read as a new header.
				this.eof--;
			}
		}
		base.ProcessByte(i);
	}

	/// <summary>
	/// Maps ASCII 0-9, A-F and a-f to 0..15, so 'a' (97) - 87 = 10.
	/// </summary>
	private static bool getHexValue(byte c, out byte new_val)
	{
		new_val = c;
		if (new_val >= 48 && new_val <= 57)
		{
			new_val -= 48;
			return true;
		}
		if (new_val >= 65 && new_val <= 70)
		{
			new_val -= 55;
			return true;
		}
		if (new_val >= 97 && new_val <= 102)
		{
			new_val -= 87;
			return true;
		}
		return false;
	}
}
