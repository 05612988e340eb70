/*
 * Holds three separate pieces. The first is a host that fetches and wires up a gxi component when
 * its second lifecycle override runs. The second is an LZW encoder that compresses each written
 * buffer into its base stream. The third is a struct whose Equals passes an object-array payload
 * to luu and then falls back to the default comparison. The encoder resets its bit writer and hash
 * table on every Write and may run the data through a predictor first. It emits 9- to 12-bit
 * codes, most significant bit first.
 */
using System;

internal sealed class ComponentHost : mex
{
	private gxi component;

	public static string GetLookupName()
	{
		return StringTable3.evnc(561380570);
	}

	public gxi GetComponent()
	{
		// dhlu runs before every read. In the shown code, component is assigned only by the
		// override below.
		dhlu();
		return component;
	}

	internal override void __n78c9caf527b015ff31fb1ae9(lho context)
	{
		base.__n78c9caf527b015ff31fb1ae9(context);
	}

	internal override void __n13016fee658d3fa1b0a46854(lho context)
	{
		base.__n13016fee658d3fa1b0a46854(context);
		context.dcmf(dhls());
		// component comes from the dhlm() chain, and the cast throws if it is not a gxi.
		component = (gxi)dhlm().__ndf5e4653b9f9488497dcf085().__n563bb235097db58b4e7c0840();
		component.cdlj(dhls());
		dhlm().chtq().cmyu(true);
	}
}

internal sealed class LzwCompressor : jqh
{
	private System.IO.MemoryStream input;

	private readonly int[] codeTable;

	private readonly int[] prefixTable;

	private readonly byte[] suffixTable;

	private int bitBuffer;

	private int bitMask;

	private int codeLength;

	private inw predictor;

	public LzwCompressor(System.IO.Stream stream)
		: base(stream)
	{
		// The three parallel arrays form one open-addressed hash table. Slot i maps the pair
		// (prefixTable[i], suffixTable[i]) to codeTable[i], and -1 marks an empty slot.
		codeTable = new int[5021];
		prefixTable = new int[5021];
		suffixTable = new byte[5021];
	}

	public LzwCompressor(System.IO.Stream stream, wrj kind, int colors, int bitsPerComponent, int columns)
		: this(stream)
	{
		if (kind != (wrj)1)
		{
			predictor = new inw(kind, colors, bitsPerComponent, columns);
		}
		else
		{
			predictor = null;
		}
	}

	public override void Write(byte[] buffer, int offset, int count)
	{
		if (predictor != null)
		{
			input = predictor.cnne(new System.IO.MemoryStream(buffer, offset, count));
			input.Position = 0L;
		}
		else
		{
			input = new System.IO.MemoryStream(buffer, offset, count);
		}
		// Each Write is encoded as a complete, separate code stream with its own opening 256 and
		// closing 257.
		ResetBitState();
		ClearTable();
		Encode();
	}

	private void ResetBitState()
	{
		bitBuffer = 0;
		bitMask = 128;
		codeLength = 9;
	}

	private void ClearTable()
	{
		for (int i = 0; i < codeTable.Length; i++)
		{
			codeTable[i] = -1;
		}
	}

	private void FlushBits()
	{
		if (bitMask != 128)
		{
			ctdx.WriteByte((byte)bitBuffer);
		}
	}

	/// <summary>
	/// Bits fill bitBuffer from 0x80 downward. A full byte goes to ctdx, and the mask restarts at
	/// 128.
	/// </summary>
	private void WriteBit(bool set)
	{
		if (set)
		{
			bitBuffer |= bitMask;
		}
		bitMask >>= 1;
		if (bitMask == 0)
		{
			ctdx.WriteByte((byte)bitBuffer);
			bitBuffer = 0;
			bitMask = 128;
		}
	}

	private void WriteCode(int code)
	{
		for (int mask = 1 << codeLength - 1; mask != 0; mask >>= 1)
		{
			WriteBit((mask & code) != 0);
		}
	}

	private void Encode()
	{
		// Codes 256 and 257 are the LZW clear and end-of-data codes, so new strings are numbered
		// from 258.
		int nextCode = 258;
		int prefix = input.ReadByte();
		if (prefix == -1)
		{
			prefix = 257;
		}
		WriteCode(256);
		int current;
		while ((current = input.ReadByte()) != -1)
		{
			int slot = FindSlot(prefix, current);
			// When nextCode reaches 1 << codeLength (512 at 9 bits), codes widen by one bit, up to
			// 12. At 4096 the table is cleared, 256 is sent and the width returns to 9.
			if (nextCode == 1 << codeLength)
			{
				if (codeLength < 12)
				{
					codeLength++;
				}
				else
				{
					nextCode = 258;
					ClearTable();
					WriteCode(256);
					codeLength = 9;
				}
			}
			// A hit extends the current string. A miss records prefix plus current, emits the
			// prefix and restarts from the single byte.
			if (codeTable[slot] != -1)
			{
				prefix = codeTable[slot];
				continue;
			}
			codeTable[slot] = nextCode++;
			prefixTable[slot] = prefix;
			suffixTable[slot] = (byte)current;
			WriteCode(prefix);
			prefix = current;
		}
		WriteCode(prefix);
		WriteCode(257);
		FlushBits();
	}

	private int FindSlot(int prefix, int suffix)
	{
		// Example at 9 bits: suffix 65 and prefix 66 give (65 << 1) ^ 66 = 130 ^ 66 = 192. On a
		// collision it steps back by 5021 - 192 = 4829, which wraps to 384.
		int slot = (suffix << codeLength - 8) ^ prefix;
		int step = ((slot != 0) ? (5021 - slot) : 1);
		while (true)
		{
			if (codeTable[slot] != -1)
			{
				if (prefixTable[slot] == prefix && suffixTable[slot] == (byte)suffix)
				{
					break;
				}
				slot -= step;
				if (slot < 0)
				{
					slot += 5021;
				}
				continue;
			}
			break;
		}
		return slot;
	}
}

internal struct LicenseToken
{
	public override bool Equals(object obj)
	{
		if (obj is object[] array && array.Length >= 3)
		{
			ObjectPair pair = new ObjectPair();
			// array[1] must be a bool, and array[2] is wrapped in a one-element array. dfdt runs
			// only when array[0] is non-null.
			pair.gppx = (bool)array[1] ? 2 : 1;
			pair.gppy = new object[1] { array[2] };
			pair.gppz = pair.GetHashCode() ^ 78077268 ^ 127116514 ^ 106380833;
			object target = array[0];
			if (target != null)
			{
				luu.dfds().dfdt(pair, target);
			}
		}
		return base.Equals(obj);
	}
}
