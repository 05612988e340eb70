/*
 * Runs a table-driven state machine over lookahead characters from an ICounterState and returns an
 * accept code, or 0 on error. The per-state arrays and the Handler delegate must be set before
 * Scan is called. The static helpers expand run-length strings into such arrays. Errors go through
 * RaiseError, which either sets a flag on the context or throws.
 */
using System;

internal abstract class TableDrivenScanner
{
	public delegate int TransitionAction(TableDrivenScanner scanner, int action, ICounterState input);

	/// <summary>
	/// The state to move to when a character has no usable transition; a negative value means there
	/// is none.
	/// </summary>
	protected short[] DefaultStates;

	/// <summary>
	/// An index into AcceptCodes used when the input ends at the unset value; a negative value
	/// means the state cannot accept at the end.
	/// </summary>
	protected short[] EndOfInputStates;

	/// <summary>
	/// Inclusive low bound of the characters covered by the state's Transitions row.
	/// </summary>
	protected char[] RangeStarts;

	protected char[] RangeEnds;

	/// <summary>
	/// A value of 1 or more makes Scan return that code as soon as it reaches the state.
	/// </summary>
	protected short[] AcceptCodes;

	/// <summary>
	/// A value of 0 or more means Handler is called with this action before any character is read.
	/// </summary>
	protected short[] ActionCodes;

	protected short[][] Transitions;

	protected int ScannerId;

	/// <summary>
	/// Returns the next state, or -1, which ends the scan with an error.
	/// </summary>
	public TransitionAction Handler;

	protected ConfigOwner Context;

	private bool traceEnabled;

	/// <summary>
	/// Returns the previous setting so that a caller can restore it.
	/// </summary>
	public bool SetTraceEnabled(bool value)
	{
		bool result = traceEnabled;
		traceEnabled = value;
		return result;
	}

	private void Trace(string message)
	{
		if (traceEnabled)
		{
			Console.Error.WriteLine(message);
		}
	}

	public int Scan(ICounterState input)
	{
		int result = 0;
		if (traceEnabled)
		{
			Trace(StringDecoder2.GetString(1580709034) + ScannerId);
		}
		// The count saved here is written back in the finally block, whether Scan returns or
		// throws.
		int mark = input.GetCount();
		int state = 0;
		try
		{
			char symbol;
			while (true)
			{
				if (traceEnabled)
				{
					Trace(StringDecoder2.GetString(1580709696) + ScannerId + StringDecoder2.GetString(1580709717) + state + StringDecoder2.GetString(1580709739) + (char)input.LookAhead(1) + StringDecoder2.GetString(1580704169) + input.LookAhead(1) + StringDecoder2.GetString(1580709753) + input.GetTotal());
				}
				int action = ActionCodes[state];
				if (action >= 0)
				{
					if (traceEnabled)
					{
						Trace(StringDecoder2.GetString(1580709696) + ScannerId + StringDecoder2.GetString(1580709717) + state + StringDecoder2.GetString(1580709641) + action);
					}
					state = Handler(this, action, input);
					if (traceEnabled)
					{
						Trace(StringDecoder2.GetString(1580709696) + ScannerId + StringDecoder2.GetString(1580709648) + action + StringDecoder2.GetString(1580709837) + state);
					}
					if (state == -1)
					{
						RaiseError(state, input);
						return 0;
					}
					input.Clear();
					continue;
				}
				if (AcceptCodes[state] >= 1)
				{
					if (traceEnabled)
					{
						Trace(StringDecoder2.GetString(1580709830) + AcceptCodes[state] + StringDecoder2.GetString(1580709871) + state);
					}
					return AcceptCodes[state];
				}
				symbol = (char)input.LookAhead(1);
				if (symbol >= RangeStarts[state] && symbol <= RangeEnds[state])
				{
					// For example, if RangeStarts is 'a', RangeEnds is 'z' and the symbol is 'c',
					// the next state is Transitions[state][2].
					int next = Transitions[state][symbol - RangeStarts[state]];
					if (next < 0)
					{
						if (DefaultStates[state] >= 0)
						{
							Trace(StringDecoder2.GetString(1580709880));
							state = DefaultStates[state];
							input.Clear();
							continue;
						}
						RaiseError(state, input);
						return 0;
					}
					state = next;
					input.Clear();
				}
				else
				{
					// Out of range with no default ends the loop, leaving only the end-of-input
					// check.
					if (DefaultStates[state] < 0)
					{
						break;
					}
					Trace(StringDecoder2.GetString(1580709880));
					state = DefaultStates[state];
					input.Clear();
				}
			}
			// The loop exits only through the break above, so symbol holds the last character that
			// was looked at.
			if (symbol == (ushort)Defaults4.UnsetValue && EndOfInputStates[state] >= 0)
			{
				Trace(StringDecoder2.GetString(1580709767) + AcceptCodes[EndOfInputStates[state]] + StringDecoder2.GetString(1580709796) + EndOfInputStates[state]);
				return AcceptCodes[EndOfInputStates[state]];
			}
			if (traceEnabled)
			{
				Console.Error.WriteLine(StringDecoder2.GetString(1580709819) + state + StringDecoder2.GetString(1580709452) + RangeStarts[state]);
				Console.Error.WriteLine(StringDecoder2.GetString(1580709447) + state + StringDecoder2.GetString(1580709452) + RangeEnds[state]);
				Console.Error.WriteLine(StringDecoder2.GetString(1580709464) + state + StringDecoder2.GetString(1580709452) + DefaultStates[state]);
				Console.Error.WriteLine(StringDecoder2.GetString(1580709485) + state + StringDecoder2.GetString(1580709452) + EndOfInputStates[state]);
				for (int i = 0; i < Transitions[state].Length; i++)
				{
					Console.Error.Write(Transitions[state][i] + StringDecoder2.GetString(1580706615));
				}
				Console.Error.WriteLine();
			}
			// When the context flag path is taken, RaiseError returns instead of throwing, and
			// Scan returns 0.
			RaiseError(state, input);
			result = 0;
		}
		finally
		{
			input.SetCount(mark);
		}
		return result;
	}

	protected void RaiseError(int state, ICounterState input)
	{
		// While this counter is positive, errors only set ghts, and no exception is built or
		// thrown.
		if (Context.apgh.ghtu > 0)
		{
			Context.apgh.ghts = true;
			return;
		}
		DescribedItem2 error = new DescribedItem2(GetSourceName(), ScannerId, state, input);
		// OnError is a hook for derived classes and runs before the throw.
		OnError(error);
		throw error;
	}

	public virtual void OnError(DescribedItem2 error)
	{
	}

	/// <summary>
	/// The default returns -1, the value Scan treats as an error when Handler returns it.
	/// </summary>
	public virtual int PerformAction(int action, ICounterState input)
	{
		return -1;
	}

	public virtual string GetSourceName()
	{
		return StringDecoder2.GetString(1580709478);
	}

	public static short[] ExpandRunsToShorts(string runs)
	{
		int count = 0;
		for (int i = 0; i < runs.Length; i += 2)
		{
			count += runs[i];
		}
		short[] array = new short[count];
		int index = 0;
		for (int j = 0; j < runs.Length; j += 2)
		{
			char length = runs[j];
			short value = (short)runs[j + 1];
			for (int k = 1; k <= length; k++)
			{
				array[index++] = value;
			}
		}
		return array;
	}

	/// <summary>
	/// Expands each string into its own row, keeping the order of the input.
	/// </summary>
	public static short[][] ExpandRunsToShortTables(string[] runs)
	{
		short[][] array = new short[runs.Length][];
		for (int i = 0; i < runs.Length; i++)
		{
			array[i] = ExpandRunsToShorts(runs[i]);
		}
		return array;
	}

	/// <summary>
	/// The same pair expansion as ExpandRunsToShorts, but the values stay as chars with no
	/// wrapping.
	/// </summary>
	public static char[] ExpandRunsToChars(string runs)
	{
		int count = 0;
		for (int i = 0; i < runs.Length; i += 2)
		{
			count += runs[i];
		}
		char[] array = new char[count];
		int index = 0;
		for (int j = 0; j < runs.Length; j += 2)
		{
			char length = runs[j];
			char value = runs[j + 1];
			for (int k = 1; k <= length; k++)
			{
				array[index++] = value;
			}
		}
		return array;
	}

	/// <summary>
	/// Ignores both arguments and always returns 0.
	/// </summary>
	public static int ZeroResult(int first, int second)
	{
		return 0;
	}
}
