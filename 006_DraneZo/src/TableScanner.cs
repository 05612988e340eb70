/*
 * Walks a table-driven state machine over lookahead from an ICounterSet and returns a decision
 * value. Scan starts in state 0. A special state hands control to actionHandler for the next
 * state, and a state with finalValues of 1 or more returns that value. Any other state maps the
 * lookahead char through its range and transitionTable, or moves to fallbackStates. Failures go to
 * RaiseError, and the input count is restored on every exit. The tables are expanded from
 * run-length strings by the static builders.
 */
using System;

internal abstract class TableScanner
{
	/// <summary>
	/// Per-state state to move to when no transition applies; negative means none.
	/// </summary>
	protected short[] fallbackStates;

	/// <summary>
	/// Per-state index into finalValues, used only when the lookahead equals rvk.eoes; negative
	/// means none.
	/// </summary>
	protected short[] acceptStates;

	/// <summary>
	/// rangeMinimums and rangeMaximums bound, per state, the chars its transitionTable row covers.
	/// </summary>
	protected char[] rangeMinimums;

	protected char[] rangeMaximums;

	/// <summary>
	/// Per state, a value of 1 or more is the result Scan returns on reaching it.
	/// </summary>
	protected short[] finalValues;

	/// <summary>
	/// Per state, a value of 0 or more marks a special state and is the number passed to
	/// actionHandler.
	/// </summary>
	protected short[] stateFlags;

	protected short[][] transitionTable;

	protected int decisionNumber;

	public TableScanner.StateAction actionHandler;

	protected qeq parserContext;

	private bool tracing;

	/// <summary>
	/// Returns the previous setting so a caller can restore it.
	/// </summary>
	public bool SetTracing(bool enabled)
	{
		bool previous = this.tracing;
		this.tracing = enabled;
		return previous;
	}

	private void Trace(string message)
	{
		if (this.tracing)
		{
			Console.Error.WriteLine(message);
		}
	}

	public int Scan(ICounterSet input)
	{
		if (this.tracing)
		{
			this.Trace(string.Concat(StringTable2.ezih(936665388), this.decisionNumber));
		}
		// The count is saved here and set back in finally, so Scan leaves it unchanged whether it
		// returns or throws.
		int mark = input.GetCount();
		int state = 0;
		char c;
		try
		{
			while (true)
			{
				if (this.tracing)
				{
					this.Trace(string.Concat(new object[]
					{
						StringTable2.ezih(936665798),
						this.decisionNumber,
						StringTable2.ezih(936665811),
						state,
						StringTable2.ezih(936665837),
						(char)input.__n292006c73b73ec652e90abce(1),
						StringTable2.ezih(936670940),
						input.__n292006c73b73ec652e90abce(1),
						StringTable2.ezih(936665855),
						input.__nf81e8a6eace903b113f67e04()
					}));
				}
				int specialState = (int)this.stateFlags[state];
				if (specialState >= 0)
				{
					if (this.tracing)
					{
						this.Trace(string.Concat(new object[]
						{
							StringTable2.ezih(936665798),
							this.decisionNumber,
							StringTable2.ezih(936665811),
							state,
							StringTable2.ezih(936665743),
							specialState
						}));
					}
					// The handler returns the next state, and -1 means failure.
					state = this.actionHandler.Invoke(this, specialState, input);
					if (this.tracing)
					{
						this.Trace(string.Concat(new object[]
						{
							StringTable2.ezih(936665798),
							this.decisionNumber,
							StringTable2.ezih(936665750),
							specialState,
							StringTable2.ezih(936665675),
							state
						}));
					}
					if (state == -1)
					{
						this.RaiseError(state, input);
						return 0;
					}
					input.Reset();
					continue;
				}
				if (this.finalValues[state] >= 1)
				{
					if (this.tracing)
					{
						this.Trace(string.Concat(new object[]
						{
							StringTable2.ezih(936665664),
							this.finalValues[state],
							StringTable2.ezih(936665705),
							state
						}));
					}
					return (int)this.finalValues[state];
				}
				c = (char)input.__n292006c73b73ec652e90abce(1);
				// The row is indexed from the range start: with minimum 'a' and maximum 'z',
				// lookahead 'c' reads transitionTable[state][2].
				if (c >= this.rangeMinimums[state] && c <= this.rangeMaximums[state])
				{
					int next = (int)this.transitionTable[state][(int)(c - this.rangeMinimums[state])];
					// A negative entry means no move; the fallback state is used if present,
					// otherwise Scan fails.
					if (next < 0)
					{
						if (this.fallbackStates[state] >= 0)
						{
							this.Trace(StringTable2.ezih(936665726));
							state = (int)this.fallbackStates[state];
							input.Reset();
							continue;
						}
						this.RaiseError(state, input);
						return 0;
					}
					state = next;
					input.Reset();
				}
				else
				{
					if (this.fallbackStates[state] < 0)
					{
						break;
					}
					this.Trace(StringTable2.ezih(936665726));
					state = (int)this.fallbackStates[state];
					input.Reset();
				}
			}
			// The loop only ends on an out-of-range char with no fallback. Then only rvk.eoes with
			// an accept entry still succeeds.
			if (c == (ushort)rvk.eoes && this.acceptStates[state] >= 0)
			{
				this.Trace(string.Concat(new object[]
				{
					StringTable2.ezih(936665601),
					this.finalValues[(int)this.acceptStates[state]],
					StringTable2.ezih(936665634),
					this.acceptStates[state]
				}));
				return (int)this.finalValues[(int)this.acceptStates[state]];
			}
			// When tracing, dumps the failing state's range, fallback, accept entry and transition
			// row before failing.
			if (this.tracing)
			{
				Console.Error.WriteLine(string.Concat(new object[]
				{
					StringTable2.ezih(936665661),
					state,
					StringTable2.ezih(936666058),
					this.rangeMinimums[state]
				}));
				Console.Error.WriteLine(string.Concat(new object[]
				{
					StringTable2.ezih(936666049),
					state,
					StringTable2.ezih(936666058),
					this.rangeMaximums[state]
				}));
				Console.Error.WriteLine(string.Concat(new object[]
				{
					StringTable2.ezih(936666078),
					state,
					StringTable2.ezih(936666058),
					this.fallbackStates[state]
				}));
				Console.Error.WriteLine(string.Concat(new object[]
				{
					StringTable2.ezih(936666091),
					state,
					StringTable2.ezih(936666058),
					this.acceptStates[state]
				}));
				for (int i = 0; i < this.transitionTable[state].Length; i++)
				{
					Console.Error.Write(string.Concat(this.transitionTable[state][i], StringTable2.ezih(936672945)));
				}
				Console.Error.WriteLine();
			}
			this.RaiseError(state, input);
			return 0;
		}
		finally
		{
			input.SetCount(mark);
		}
	}

	protected void RaiseError(int state, ICounterSet input)
	{
		// While eerr.hcfm is positive, only the hcfk flag is set and no exception is thrown, so
		// Scan returns 0.
		if (this.parserContext.eerr.hcfm > 0)
		{
			this.parserContext.eerr.hcfk = true;
			return;
		}
		// Otherwise the OnError hook sees the NamedSpan before it is thrown.
		NamedSpan error = new NamedSpan(this.GetScannerName(), this.decisionNumber, state, input);
		this.OnError(error);
		throw error;
	}

	public virtual void OnError(NamedSpan error)
	{
	}

	public virtual int GetFallbackAction(int state, ICounterSet input)
	{
		return -1;
	}

	public virtual string GetScannerName()
	{
		return StringTable2.ezih(936666080);
	}

	public static short[] BuildShortTable(string encoded)
	{
		int index;
		int size = 0;
		for (index = 0; index < encoded.Length; index += 2)
		{
			size += (int)encoded[index];
		}
		short[] array = new short[size];
		int position = 0;
		for (int i = 0; i < encoded.Length; i += 2)
		{
			char count = encoded[i];
			char value = encoded[i + 1];
			for (int k = 1; k <= (int)count; k++)
			{
				array[position++] = (short)value;
			}
		}
		return array;
	}

	public static short[][] BuildShortTables(string[] encoded)
	{
		short[][] array = new short[encoded.Length][];
		for (int i = 0; i < encoded.Length; i++)
		{
			array[i] = TableScanner.BuildShortTable(encoded[i]);
		}
		return array;
	}

	/// <summary>
	/// Same run-length expansion, but the values are kept as chars.
	/// </summary>
	public static char[] BuildCharTable(string encoded)
	{
		int index;
		int size = 0;
		for (index = 0; index < encoded.Length; index += 2)
		{
			size += (int)encoded[index];
		}
		char[] array = new char[size];
		int position = 0;
		for (int i = 0; i < encoded.Length; i += 2)
		{
			char count = encoded[i];
			char value = encoded[i + 1];
			for (int k = 1; k <= (int)count; k++)
			{
				array[position++] = value;
			}
		}
		return array;
	}

	public static int ComputeSlot(int first, int second)
	{
		return 0;
	}

	/// <summary>
	/// A handler for special states: it receives the special-state number and returns the next
	/// state, or -1 on failure.
	/// </summary>
	public delegate int StateAction(TableScanner scanner, int state, ICounterSet input);
}
