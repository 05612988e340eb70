/*
 * Base for binary readers: subclasses supply the position and the primitive reads, and this class
 * builds fixed-point decoding, flag bit tests, terminated and counted arrays, and a stack of saved
 * positions on top of them. ReadFlags or ReadFlags16 must run before the instance IsBitSet, which
 * tests the stored value.
 */
using System;
using System.Collections.Generic;

internal abstract class FlagHelper
{
	private int flags;

	/// <summary>
	/// Saved positions for PushPosition and PopPosition, which must pair up; popping an empty stack
	/// throws.
	/// </summary>
	private Stack<long?> positions = new Stack<long?>();

	protected FlagHelper()
	{
	}

	public abstract void SetPosition(long position);

	internal abstract long GetPosition();

	public virtual void PushPosition()
	{
		this.positions.Push(new long?(this.GetPosition()));
	}

	public virtual void PopPosition()
	{
		long value = this.positions.Pop().Value;
		this.SetPosition(value);
	}

	public abstract int ReadInt32();

	public abstract int ReadUInt8();

	public abstract short ReadInt16();

	public short ReadShort()
	{
		return this.ReadInt16();
	}

	public abstract int ReadUInt16();

	public abstract long ReadInt64();

	public abstract int ReadUInt32();

	public int ReadInt()
	{
		return this.ReadUInt16();
	}

	public abstract byte ReadByte();

	public abstract void ReadBytes(byte[] buffer);

	/// <summary>
	/// Whole part plus an unsigned fraction over 65536: 1 and 32768 give 1.5.
	/// </summary>
	public double ReadFixed16()
	{
		int integerPart = (int)this.ReadInt16();
		int fractionPart = this.ReadUInt16();
		return (double)integerPart + (double)fractionPart / 65536.0;
	}

	/// <summary>
	/// Two unsigned bytes form a 2.14 value: the top two bits are a signed whole part from -2 to 1,
	/// and the other 14 bits are a fraction over 16384. Bytes 0x60, 0x00 give 1 plus 8192/16384,
	/// which is 1.5; 0xC0, 0x00 give -1.
	/// </summary>
	public double ReadSignedFixed()
	{
		int high = this.ReadUInt8();
		int low = this.ReadUInt8();
		int fraction = low + ((high & 63) << 8);
		int mantissa = high >> 6;
		bool flag = mantissa >= 2;
		if (flag)
		{
			mantissa -= 4;
		}
		return mantissa + (double)fraction / 16384.0;
	}

	public void ReportWarning()
	{
		bool flag = (int)this.ReadInt16() != 0;
		if (flag)
		{
			Console.Error.WriteLine(StringDecoder2.GetString(1580210827));
		}
	}

	/// <summary>
	/// Returns true when the bit is clear; a set bit writes a message to the error stream and
	/// returns false.
	/// </summary>
	public static bool CheckBitClear(int value, int bit, string unit)
	{
		bool flag = FlagHelper.IsBitSet(value, bit);
		bool result;
		if (flag)
		{
			Console.Error.WriteLine(StringDecoder2.GetString(1580210859) + bit.ToString() + StringDecoder2.GetString(1580210871) + unit + StringDecoder2.GetString(1580229960));
			result = false;
		}
		else
		{
			result = true;
		}
		return result;
	}

	public virtual void ReadFlags()
	{
		this.flags = this.ReadUInt16();
	}

	public virtual void ReadFlags16()
	{
		this.flags = this.ReadUInt8();
	}

	public virtual bool IsBitSet(int bit)
	{
		return FlagHelper.IsBitSet(this.flags, bit);
	}

	public static bool IsBitSet(int value, int bit)
	{
		return (value & 1 << bit) > 0;
	}

	/// <summary>
	/// Reads 16-bit values up to and including the 65535 terminator, so the result always ends with
	/// 65535; the input 3, 7, 65535 gives three elements.
	/// </summary>
	public virtual int[] ReadUInt16Terminated()
	{
		LinkedList<int?> linkedList = new LinkedList<int?>();
		int value;
		do
		{
			value = this.ReadUInt16();
			linkedList.AddLast(new int?(value));
		}
		while (!(value == 65535));
		int[] array = new int[linkedList.Count];
		int index = 0;
		using (LinkedList<int?>.Enumerator enumerator = linkedList.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				array[index++] = enumerator.Current.Value;
			}
		}
		return array;
	}

	public virtual int[] ReadInt32Array(int count)
	{
		int[] array = new int[count];
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = this.ReadUInt16();
		}
		return array;
	}

	public virtual short[] ReadInt16Array(int count)
	{
		short[] array = new short[count];
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = this.ReadInt16();
		}
		return array;
	}
}
