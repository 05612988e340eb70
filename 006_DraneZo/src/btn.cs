/*
 * Holds four optional slots and four counters, each a long that packs a 32-bit value in its low
 * bits and a flag in bit 32. The named readers each fix an index and hand off to ReadSlot or
 * ReadCount, and the setters replace the low value while keeping the flag bit. Globals stores two
 * static limits, and AlwaysEnabled always reports read-only as true.
 */
using System;

internal sealed class SlotTable : ICloneable
{
	private long[] counts;
	private Slot[] slots;

	public SlotTable()
	{
		int size = 4;
		this.slots = new Slot[size];
		int arraySize = 4;
		this.counts = new long[arraySize];
	}

	public object Clone()
	{
		object result;
		try
		{
			// The copy is shallow, so the clone shares the same slots and counts arrays with the
			// original.
			result = base.MemberwiseClone();
		}
		catch (Exception)
		{
			result = null;
		}
		return result;
	}

	public int ReadPrimarySlot(bool checkFlag)
	{
		int index = 2;
		return ReadSlot(index, checkFlag);
	}

	public int ReadSecondarySlot(bool checkFlag)
	{
		int index = 3;
		return ReadSlot(index, checkFlag);
	}

	public int ReadTertiarySlot(bool checkFlag)
	{
		int index = 1;
		return ReadSlot(index, checkFlag);
	}

	public int ReadCachedCount(bool checkFlag)
	{
		int index = 3;
		return ReadCount(index, checkFlag);
	}

	public int ReadFirstCount(bool checkFlag)
	{
		int index = 1;
		return ReadCount(index, checkFlag);
	}

	public int ReadZeroCount(bool checkFlag)
	{
		int index = 0;
		return ReadCount(index, checkFlag);
	}

	public int GetSlotValue(int index)
	{
		// An empty slot reads as 0 instead of throwing.
		if (slots[index] == null)
		{
			return 0;
		}
		return slots[index].Value;
	}

	public int ReadZeroSlot(bool checkFlag)
	{
		int index = 0;
		return ReadSlot(index, checkFlag);
	}

	private int ReadSlot(int index, bool checkFlag)
	{
		if (slots[index] == null)
		{
			return 0;
		}
		// With checkFlag set, a slot whose bit 32 is on reads as 0; for example, State
		// 0x1_0000_0005 gives 0, or 5 when checkFlag is false.
		if (checkFlag && (slots[index].State & 4294967296L) != 0L)
		{
			return 0;
		}
		// The low 32 bits are cast to int, so a stored value above int.MaxValue comes back
		// negative.
		return (int)(slots[index].State & 4294967295L);
	}

	private int ReadCount(int index, bool checkFlag)
	{
		return (int)(counts[index] & 4294967295L);
	}

	public int ReadSecondCount(bool checkFlag)
	{
		int index = 2;
		return ReadCount(index, checkFlag);
	}

	public void SetPackedState(int index, int value)
	{
		// Only bit 32 of the old State is kept and value is added to it, so slots[index] must
		// already be non-null.
		slots[index].State = value + (slots[index].State & 4294967296L);
	}

	public void SetPackedCount(int index, int value)
	{
		counts[index] = value + (counts[index] & 4294967296L);
	}

	internal sealed class Slot : ICloneable
	{
		public int Value;
		public long State;

		public Slot(int value)
		{
			Value = value;
		}

		public object Clone()
		{
			object result;
			try
			{
				result = base.MemberwiseClone();
			}
			catch (Exception)
			{
				result = null;
			}
			return result;
		}
	}
}

internal class Globals
{
	protected internal static int FirstLimit;
	protected internal static int SecondLimit;

	public static void SetFirstLimit(int value)
	{
		FirstLimit = value;
	}

	public static void SetSecondLimit(int value)
	{
		SecondLimit = value;
	}
}

internal sealed class AlwaysEnabled : IReadOnlyFlag
{
	public bool IsReadOnly()
	{
		return true;
	}
}
