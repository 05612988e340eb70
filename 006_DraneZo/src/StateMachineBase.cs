/*
 * Table-driven scanner: RunStateMachine walks from state 0 over characters read from an
 * IBufferCursor. It uses per-state character ranges, transition rows, fallback states, accept
 * codes and action numbers, which the static run-length decoders can build from strings. Actions
 * are delegated to Handler. Errors go through RaiseError, which either sets a parser flag or
 * throws a DiagnosticMessage, and the cursor offset is restored on every exit.
 */
using System;

internal abstract class StateMachineBase
{
	/// <summary>
	/// Returns the next state for an action; a return of -1 signals an error.
	/// </summary>
	public delegate int ActionHandler(StateMachineBase machine, int action, IBufferCursor cursor);

	protected short[] fallbackStates;

	protected short[] acceptStates;

	protected char[] minChars;

	protected char[] maxChars;

	protected short[] accepts;

	protected short[] stateActions;

	protected short[][] transitions;

	protected int parserId;

	public ActionHandler Handler;

	protected ParserBase parser;

	private bool debugEnabled;

	/// <summary>
	/// Returns the previous setting so a caller can restore it.
	/// </summary>
	public bool SetDebugEnabled(bool enabled)
	{
		bool previous = debugEnabled;
		debugEnabled = enabled;
		return previous;
	}

	private void DebugLog(string message)
	{
		if (debugEnabled)
		{
			Console.Error.WriteLine(message);
		}
	}

	public int RunStateMachine(IBufferCursor cursor)
	{
		if (debugEnabled)
		{
			DebugLog(string.Concat(StringTable5.Lookup(-844753329), parserId));
		}
		int startOffset = cursor.GetOffset();
		int state = 0;
		try
		{
			char c;
			while (true)
			{
				if (debugEnabled)
				{
					DebugLog(string.Concat(StringTable5.Lookup(-844753303), parserId, StringTable5.Lookup(-844753282), state, StringTable5.Lookup(-844753408), (char)cursor.ReadInt(1), StringTable5.Lookup(-844758401), cursor.ReadInt(1), StringTable5.Lookup(-844753390), cursor.GetSize()));
				}
				// A non-negative action hands control to Handler, and its result becomes the new
				// state without a character being read.
				int action = stateActions[state];
				if (action >= 0)
				{
					if (debugEnabled)
					{
						DebugLog(string.Concat(StringTable5.Lookup(-844753303), parserId, StringTable5.Lookup(-844753282), state, StringTable5.Lookup(-844753374), action));
					}
					state = Handler(this, action, cursor);
					if (debugEnabled)
					{
						DebugLog(string.Concat(StringTable5.Lookup(-844753303), parserId, StringTable5.Lookup(-844753351), action, StringTable5.Lookup(-844753178), state));
					}
					if (state == -1)
					{
						RaiseError(state, cursor);
						return 0;
					}
					cursor.Clear();
					continue;
				}
				// Any accept code of 1 or more ends the run and is returned as the result.
				if (accepts[state] >= 1)
				{
					if (debugEnabled)
					{
						DebugLog(string.Concat(StringTable5.Lookup(-844753173), accepts[state], StringTable5.Lookup(-844753276), state));
					}
					return accepts[state];
				}
				c = (char)cursor.ReadInt(1);
				// For a character outside the state's range, a negative fallback leaves the loop
				// for the end-of-input check below; otherwise the scan retries from the fallback
				// state.
				if (c < minChars[state] || c > maxChars[state])
				{
					if (fallbackStates[state] < 0)
					{
						break;
					}
					DebugLog(StringTable5.Lookup(-844753263));
					state = fallbackStates[state];
					cursor.Clear();
					continue;
				}
				// Rows are indexed from minChars[state], so with minChars 'a', the character 'c'
				// reads column 2. A negative entry means there is no transition.
				int next = transitions[state][c - minChars[state]];
				if (next < 0)
				{
					if (fallbackStates[state] >= 0)
					{
						DebugLog(StringTable5.Lookup(-844753263));
						state = fallbackStates[state];
						cursor.Clear();
						continue;
					}
					RaiseError(state, cursor);
					return 0;
				}
				state = next;
				cursor.Clear();
			}
			// Reached only after an out-of-range character with no fallback. If that character
			// equals CodecKinds.fnst and the state has a non-negative accept index, the accept
			// code at that index is returned.
			if (c == (ushort)CodecKinds.fnst && acceptStates[state] >= 0)
			{
				DebugLog(StringTable5.Lookup(-844753236) + accepts[acceptStates[state]] + StringTable5.Lookup(-844753075) + acceptStates[state]);
				return accepts[acceptStates[state]];
			}
			if (debugEnabled)
			{
				Console.Error.WriteLine(StringTable5.Lookup(-844753072) + state + StringTable5.Lookup(-844753051) + minChars[state]);
				Console.Error.WriteLine(StringTable5.Lookup(-844753044) + state + StringTable5.Lookup(-844753051) + maxChars[state]);
				Console.Error.WriteLine(StringTable5.Lookup(-844753039) + state + StringTable5.Lookup(-844753051) + fallbackStates[state]);
				Console.Error.WriteLine(StringTable5.Lookup(-844753146) + state + StringTable5.Lookup(-844753051) + acceptStates[state]);
				for (int i = 0; i < transitions[state].Length; i++)
				{
					Console.Error.Write(transitions[state][i] + StringTable5.Lookup(-844756260));
				}
				Console.Error.WriteLine();
			}
			RaiseError(state, cursor);
			return 0;
		}
		finally
		{
			// Restores the starting offset whether the run returns or throws, so the caller sees
			// the cursor offset unchanged.
			cursor.SetOffset(startOffset);
		}
	}

	protected void RaiseError(int state, IBufferCursor cursor)
	{
		// While parser.duro.anjh is positive, the error is only recorded in anjf, and
		// RunStateMachine returns 0 instead of throwing.
		if (parser.duro.anjh > 0)
		{
			parser.duro.anjf = true;
			return;
		}
		// OnError sees the message before it is thrown.
		DiagnosticMessage value = new DiagnosticMessage(GetSourceName(), parserId, state, cursor);
		OnError(value);
		throw value;
	}

	public virtual void OnError(DiagnosticMessage message)
	{
	}

	public virtual int GetRecoveryState(int state, IBufferCursor cursor)
	{
		return -1;
	}

	public virtual string GetSourceName()
	{
		return StringTable5.Lookup(-844753141);
	}

	/// <summary>
	/// Decodes (count, value) char pairs: the first pass sums the counts at even indices to size
	/// the array, and the second expands each run. For example, pairs (3,5) and (2,7) give
	/// 5,5,5,7,7. A value above 0x7FFF wraps negative in the cast, so U+FFFF yields -1. The input
	/// needs an even length, since each count is read with the character after it.
	/// </summary>
	public static short[] DecodeShorts(string encoded)
	{
		int total = 0;
		int index = 0;
		while (index < encoded.Length)
		{
			total += encoded[index];
			index += 2;
		}
		short[] array = new short[total];
		int position = 0;
		for (int i = 0; i < encoded.Length; i += 2)
		{
			char count = encoded[i];
			char value = encoded[i + 1];
			for (int j = 1; j <= count; j++)
			{
				array[position++] = (short)value;
			}
		}
		return array;
	}

	public static short[][] DecodeShortTables(string[] encoded)
	{
		short[][] array = new short[encoded.Length][];
		for (int i = 0; i < encoded.Length; i++)
		{
			array[i] = DecodeShorts(encoded[i]);
		}
		return array;
	}

	/// <summary>
	/// Uses the same run-length pairs as DecodeShorts but keeps the values as chars.
	/// </summary>
	public static char[] DecodeChars(string encoded)
	{
		int total = 0;
		int index = 0;
		while (index < encoded.Length)
		{
			total += encoded[index];
			index += 2;
		}
		char[] array = new char[total];
		int position = 0;
		for (int i = 0; i < encoded.Length; i += 2)
		{
			char count = encoded[i];
			char value = encoded[i + 1];
			for (int j = 1; j <= count; j++)
			{
				array[position++] = value;
			}
		}
		return array;
	}

	public static int ComputeAction(int state, int symbol)
	{
		return 0;
	}
}
