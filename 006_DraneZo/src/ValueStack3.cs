/*
 * Keeps a stack of mixed integers, doubles and strings in three typed arrays. Parallel kind and
 * slot arrays record, for each stack position, which typed array holds the value and at what
 * index. Pushes and pops move both the shared top and the matching typed top, and indexed reads
 * count down from the top.
 */
using System;

internal sealed class ValueStack3
{
	private double[] doubles;

	private int doubleTop;

	private int[] ints;

	private int intTop;

	private string[] strings;

	private int stringTop;

	private CborKind[] kinds;

	/// <summary>
	/// top indexes the newest entry and is -1 when empty, so Size is top + 1.
	/// </summary>
	private int top;

	private int[] slots;

	public ValueStack3()
	{
		strings = new string[10];
		doubles = new double[100];
		ints = new int[100];
		kinds = new CborKind[100];
		slots = new int[100];
		Reset();
	}

	public int Size()
	{
		return top + 1;
	}

	public int GetTop()
	{
		return top;
	}

	public void Reset()
	{
		doubleTop = -1;
		intTop = -1;
		stringTop = -1;
		top = -1;
	}

	public void Push(double item)
	{
		EnsureDoubleCapacity();
		if (top + 1 >= kinds.Length)
		{
			EnsureKindCapacity(kinds.Length * 2);
		}
		top++;
		doubleTop++;
		doubles[doubleTop] = item;
		// The kinds array is also grown here when mixed pushes outrun the per-type arrays.
		kinds[top] = CborKind.Double;
		// Example: pushing 1, 2.5 and "a" gives kinds Integer, Double, String and slots 0, 0, 0,
		// so GetValueAt(1) reads doubles[0] = 2.5.
		slots[top] = doubleTop;
	}

	public void Push(int item)
	{
		EnsureIntCapacity();
		if (top + 1 >= kinds.Length)
		{
			EnsureKindCapacity(kinds.Length * 2);
		}
		top++;
		intTop++;
		ints[intTop] = item;
		kinds[top] = CborKind.Integer;
		slots[top] = intTop;
	}

	public void Push(string item)
	{
		EnsureStringCapacity();
		if (top + 1 >= kinds.Length)
		{
			EnsureKindCapacity(kinds.Length * 2);
		}
		top++;
		stringTop++;
		strings[stringTop] = item;
		kinds[top] = CborKind.String;
		slots[top] = stringTop;
	}

	/// <summary>
	/// The stack must be non-empty, because with top at -1 the array access throws.
	/// </summary>
	public CborKind PeekKind()
	{
		return kinds[top];
	}

	public CborKind GetKindAt(int index)
	{
		// Index 0 is the top entry, and the check passes only while top - index is greater than
		// zero.
		if (top - index > 0)
		{
			return kinds[top - index];
		}
		throw new IndexOutOfRangeException();
	}

	public double PopAsDouble()
	{
		switch (PeekKind())
		{
		default:
			throw new zvb(StringDecoder2.GetString(1580571713));
		case CborKind.Integer:
			return PopInt();
		case CborKind.Double:
			return PopDouble();
		}
	}

	public object Pop()
	{
		switch (PeekKind())
		{
		default:
			return null;
		case CborKind.Integer:
			return PopInt();
		case CborKind.Double:
			return PopDouble();
		case CborKind.String:
			return PopString();
		}
	}

	/// <summary>
	/// The typed pops do not check kinds. Callers must match PeekKind first, or the typed tops and
	/// the kind array fall out of step.
	/// </summary>
	public int PopInt()
	{
		top--;
		return ints[intTop--];
	}

	public double PopDouble()
	{
		top--;
		return doubles[doubleTop--];
	}

	public string PopString()
	{
		top--;
		return strings[stringTop--];
	}

	public double GetDoubleAt(int index)
	{
		int position = top - index;
		CborKind kind = kinds[position];
		int slot = slots[position];
		switch (kind)
		{
		default:
			throw new zvb(StringDecoder2.GetString(1580571713));
		case CborKind.Integer:
			return ints[slot];
		case CborKind.Double:
			return doubles[slot];
		}
	}

	public object GetValueAt(int index)
	{
		int position = top - index;
		CborKind kind = kinds[position];
		int slot = slots[position];
		switch (kind)
		{
		default:
			return null;
		case CborKind.Integer:
			return ints[slot];
		case CborKind.Double:
			return doubles[slot];
		case CborKind.String:
			return strings[slot];
		}
	}

	private void EnsureDoubleCapacity()
	{
		if (doubleTop + 1 >= doubles.Length)
		{
			Array.Resize(ref doubles, doubles.Length * 2);
			// The kind and slot arrays are grown to at least the new typed length, so they can
			// still index every pushed value.
			EnsureKindCapacity(doubles.Length);
		}
	}

	private void EnsureIntCapacity()
	{
		if (intTop + 1 >= ints.Length)
		{
			Array.Resize(ref ints, ints.Length * 2);
			EnsureKindCapacity(ints.Length);
		}
	}

	private void EnsureStringCapacity()
	{
		if (stringTop + 1 >= strings.Length)
		{
			Array.Resize(ref strings, strings.Length * 2);
			EnsureKindCapacity(strings.Length);
		}
	}

	private void EnsureKindCapacity(int newSize)
	{
		// Never shrinks, and existing kinds and slots are copied into the larger arrays.
		if (newSize <= kinds.Length)
		{
			return;
		}
		CborKind[] newKinds = new CborKind[newSize];
		for (int i = 0; i < kinds.Length; i++)
		{
			newKinds[i] = kinds[i];
		}
		kinds = newKinds;
		int[] newSlots = new int[newSize];
		for (int j = 0; j < slots.Length; j++)
		{
			newSlots[j] = slots[j];
		}
		slots = newSlots;
	}
}
