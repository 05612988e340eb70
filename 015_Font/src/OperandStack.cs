/*
 * Mixed-type operand stack for integers, reals and strings. Each kind has its own value array and
 * top counter. For every overall position, kinds records which array holds the value and slots
 * records its index there; top tracks the overall depth. Pop methods trust the caller to have
 * checked the kind, as PopNumber and PopObject do through PeekKind. The Peek methods read by
 * distance from the top without removing anything.
 */
using System;

internal sealed class OperandStack
{
	private double[] doubles;

	private int doubleTop;

	private int[] ints;

	private int intTop;

	private string[] strings;

	private int stringTop;

	private OperandKind[] kinds;

	/// <summary>
	/// Index of the topmost operand overall; -1 means empty, so Depth() is top + 1.
	/// </summary>
	private int top;

	/// <summary>
	/// Kept the same length as kinds, because GrowKinds always resizes both together.
	/// </summary>
	private byte[] slots;

	public OperandStack()
	{
		strings = new string[10];
		doubles = new double[100];
		ints = new int[100];
		kinds = new OperandKind[100];
		slots = new byte[100];
		Reset();
	}

	public int Depth()
	{
		return top + 1;
	}

	public int TopIndex()
	{
		return top;
	}

	/// <summary>
	/// Only the counters are rewound; old values stay in the arrays and are overwritten by later
	/// pushes.
	/// </summary>
	public void Reset()
	{
		doubleTop = -1;
		intTop = -1;
		stringTop = -1;
		top = -1;
	}

	public void Push(double value)
	{
		EnsureDoubleCapacity();
		// The typed array and the kinds/slots arrays can fill up separately, so each is checked
		// before top advances.
		if (top + 1 >= kinds.Length)
		{
			GrowKinds(kinds.Length * 2);
		}
		top++;
		doubleTop++;
		doubles[doubleTop] = value;
		kinds[top] = OperandKind.Real;
		slots[top] = (byte)doubleTop;
	}

	public void Push(int value)
	{
		EnsureIntCapacity();
		if (top + 1 >= kinds.Length)
		{
			GrowKinds(kinds.Length * 2);
		}
		top++;
		intTop++;
		ints[intTop] = value;
		kinds[top] = OperandKind.Integer;
		slots[top] = (byte)intTop;
	}

	public void Push(string value)
	{
		EnsureStringCapacity();
		if (top + 1 >= kinds.Length)
		{
			GrowKinds(kinds.Length * 2);
		}
		top++;
		stringTop++;
		strings[stringTop] = value;
		kinds[top] = OperandKind.String;
		slots[top] = (byte)stringTop;
	}

	public OperandKind PeekKind()
	{
		return kinds[top];
	}

	/// <summary>
	/// Depth 0 is the top operand and 1 is the one below it; asking deeper than the stack holds
	/// throws.
	/// </summary>
	public OperandKind KindAt(int depth)
	{
		if (top - depth >= 0)
		{
			return kinds[top - depth];
		}
		throw new IndexOutOfRangeException();
	}

	/// <summary>
	/// An Integer on top is widened to double; a String on top throws OperandException without
	/// popping.
	/// </summary>
	public double PopNumber()
	{
		switch (PeekKind())
		{
		case OperandKind.Integer:
			return PopInt();
		case OperandKind.Real:
			return PopDouble();
		default:
			throw new OperandException(StringDecoder.GetString(1905215208));
		}
	}

	public object PopObject()
	{
		switch (PeekKind())
		{
		case OperandKind.Integer:
			return PopInt();
		case OperandKind.Real:
			return PopDouble();
		case OperandKind.String:
			return PopString();
		default:
			return null;
		}
	}

	/// <summary>
	/// The caller must first confirm the top kind is Integer; otherwise top and intTop fall out of
	/// step.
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

	/// <summary>
	/// Example: after Push(3) then Push(1.5), PeekDouble(1) looks at position 0, finds Integer in
	/// slot 0 and returns 3.0.
	/// </summary>
	public double PeekDouble(int depth)
	{
		int num = top - depth;
		OperandKind kind = kinds[num];
		int num2 = slots[num];
		switch (kind)
		{
		case OperandKind.Integer:
			return ints[num2];
		case OperandKind.Real:
			return doubles[num2];
		default:
			throw new OperandException(StringDecoder.GetString(1905215208));
		}
	}

	public object PeekObject(int depth)
	{
		int num = top - depth;
		OperandKind kind = kinds[num];
		int num2 = slots[num];
		switch (kind)
		{
		case OperandKind.Integer:
			return ints[num2];
		case OperandKind.Real:
			return doubles[num2];
		case OperandKind.String:
			return strings[num2];
		default:
			return null;
		}
	}

	/// <summary>
	/// Doubles the value array and then makes sure kinds and slots are at least that long.
	/// </summary>
	private void EnsureDoubleCapacity()
	{
		if (doubleTop + 1 >= doubles.Length)
		{
			Array.Resize(ref doubles, doubles.Length * 2);
			GrowKinds(doubles.Length);
		}
	}

	private void EnsureIntCapacity()
	{
		if (intTop + 1 >= ints.Length)
		{
			Array.Resize(ref ints, ints.Length * 2);
			GrowKinds(ints.Length);
		}
	}

	private void EnsureStringCapacity()
	{
		if (stringTop + 1 >= strings.Length)
		{
			Array.Resize(ref strings, strings.Length * 2);
			GrowKinds(strings.Length);
		}
	}

	/// <summary>
	/// Does nothing unless size is larger than the current length; otherwise it copies kinds and
	/// slots into new arrays of that size.
	/// </summary>
	private void GrowKinds(int size)
	{
		if (size <= kinds.Length)
		{
			return;
		}
		OperandKind[] array = new OperandKind[size];
		for (int i = 0; i < kinds.Length; i++)
		{
			array[i] = kinds[i];
		}
		kinds = array;
		byte[] array2 = new byte[size];
		for (int j = 0; j < slots.Length; j++)
		{
			array2[j] = slots[j];
		}
		slots = array2;
	}
}
