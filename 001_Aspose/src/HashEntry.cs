/*
 * Mutable value type holding two ints and a byte behind get and set methods. Because it is a
 * struct, setting a value on a copy, such as a local read from an array, leaves the original
 * unchanged.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

/// <summary>
/// Its fields are hidden from the debugger, so inspect the values through the Get methods.
/// </summary>
internal struct HashEntry
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int firstValue;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int secondValue;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private byte flag;

	[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "Fast accessor purpose.")]
	public int GetFirstValue()
	{
		return this.firstValue;
	}

	public void SetFirstValue(int value)
	{
		this.firstValue = value;
	}

	[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "Fast accessor purpose.")]
	public int GetSecondValue()
	{
		return this.secondValue;
	}

	public void SetSecondValue(int value)
	{
		this.secondValue = value;
	}

	[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "Fast accessor purpose.")]
	public byte GetFlag()
	{
		return this.flag;
	}

	public void SetFlag(byte value)
	{
		this.flag = value;
	}
}
