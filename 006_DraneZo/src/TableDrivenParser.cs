/*
 * Base for a table-driven scanner: Parse walks a state machine over characters peeked from an
 * IRowCounter and returns a token type. Per-state arrays hold each state's character range,
 * transition row, fallback and accept states, token type and action flag; subclasses fill them,
 * for example with the run-length Expand helpers. A state with a non-negative flag passes control
 * to reduceHandler, which returns the next state. Errors go through ThrowParseError, which either
 * records a flag while errors are suppressed or raises a LocatedError after OnError.
 */
using System;

internal abstract class TableDrivenParser
{
		/// <summary>
		/// State to move to when the character has no transition; a negative value means there is
		/// none and scanning fails or stops.
		/// </summary>
		protected short[] fallbackState;
		/// <summary>
		/// At end of input, the state whose token type is returned; negative means the state does
		/// not accept.
		/// </summary>
		protected short[] acceptState;
		/// <summary>
		/// Together with charMax, an inclusive range of characters per state; transitions[s] is
		/// indexed by the character minus charMin[s].
		/// </summary>
		protected char[] charMin;
		protected char[] charMax;
		/// <summary>
		/// A value of 1 or more ends the scan and is returned as the token.
		/// </summary>
		protected short[] tokenTypes;
		/// <summary>
		/// A non-negative value is passed to reduceHandler as the action; negative means the state
		/// has no action.
		/// </summary>
		protected short[] stateFlags;
		protected short[][] transitions;
		protected int position;

		/// <summary>
		/// Must be set before Parse reaches a flagged state; invoking a null delegate throws
		/// NullReferenceException.
		/// </summary>
		public TableDrivenParser.ParseActionDelegate reduceHandler;
		protected IScannerOwner context;

		private bool tracing;

		/// <summary>
		/// Returns the previous setting so a caller can restore it afterwards.
		/// </summary>
		public bool SetTrace(bool enabled)
		{
				bool result = this.tracing;
				this.tracing = enabled;
				return result;
		}

		private void TraceLine(string message)
		{
				if (!this.tracing)
				{
						return;
				}
				Console.Error.WriteLine(message);
		}

		public int Parse(IRowCounter counter)
		{
				this.TraceLine(StringDecoder2.GetString(1580709034) + this.position);
				// The count is restored in the finally block, so it is put back whether a token is
				// returned, an error is thrown, or a suppressed error returns 0.
				int savedCount = counter.GetCount();
				int state = 0;
				char c;
				try
				{
						while (true)
						{
								this.TraceLine(string.Concat(new string[]
								{
										StringDecoder2.GetString(1580709696),
										this.position.ToString(),
										StringDecoder2.GetString(1580709717),
										state.ToString(),
										StringDecoder2.GetString(1580709739),
										((char)counter.Peek(1)).ToString(),
										StringDecoder2.GetString(1580704169),
										counter.Peek(1).ToString(),
										StringDecoder2.GetString(1580709753),
										counter.GetTotal().ToString()
								}));
								int flags = (int)this.stateFlags[state];
								if (flags >= 0)
								{
										this.TraceLine(string.Concat(new string[]
										{
												StringDecoder2.GetString(1580709696),
												this.position.ToString(),
												StringDecoder2.GetString(1580709717),
												state.ToString(),
												StringDecoder2.GetString(1580709641),
												flags.ToString()
										}));
										// The handler picks the next state; -1 means failure, and
										// any other value restarts the loop from that state.
										state = this.reduceHandler(this, flags, counter);
										if (this.tracing)
										{
												Console.Error.WriteLine(string.Concat(new string[]
												{
														StringDecoder2.GetString(1580709696),
														this.position.ToString(),
														StringDecoder2.GetString(1580709648),
														flags.ToString(),
														StringDecoder2.GetString(1580709837),
														state.ToString()
												}));
										}
										if (state == -1)
										{
												this.ThrowParseError(state, counter);
												return 0;
										}
										counter.Reset();
										continue;
								}
								// Token types are checked only after the action flag, so a state
								// with both runs its action first.
								if (this.tokenTypes[state] >= 1)
								{
										this.TraceLine(StringDecoder2.GetString(1580709830) + this.tokenTypes[state] + StringDecoder2.GetString(1580709871) + state);
										return (int)this.tokenTypes[state];
								}
								c = (char)counter.Peek(1);
								if (c >= this.charMin[state] && c <= this.charMax[state])
								{
										// For example, with charMin[s] = 'a' and c = 'c', the row
										// entry at index 2 is used.
										int next = (int)this.transitions[state][(int)c - (int)this.charMin[state]];
										if (next >= 0)
										{
												state = next;
												counter.Reset();
										}
										else
										{
												// The character is in range but has no transition,
												// so the fallback is taken or, when there is none,
												// an error is raised.
												if (this.fallbackState[state] < 0)
												{
														this.ThrowParseError(state, counter);
														return 0;
												}
												this.TraceLine(StringDecoder2.GetString(1580709880));
												state = (int)this.fallbackState[state];
												counter.Reset();
										}
								}
								else
								{
										if (this.fallbackState[state] < 0)
										{
												// Out of range with no fallback leaves the loop and
												// goes to the end-of-input check below.
												break;
										}
										this.TraceLine(StringDecoder2.GetString(1580709880));
										state = (int)this.fallbackState[state];
										counter.Reset();
								}
						}
						// Accepted only when the peeked value equals DefaultValues.Unset and the
						// state has an accept state; the token type comes from the accept state,
						// not from the current state.
						if (c == (char)DefaultValues.Unset && this.acceptState[state] >= 0)
						{
								this.TraceLine(string.Concat(new string[]
								{
										StringDecoder2.GetString(1580709767),
										this.tokenTypes[(int)this.acceptState[state]].ToString(),
										StringDecoder2.GetString(1580709796),
										this.acceptState[state].ToString()
								}));
								return (int)this.tokenTypes[(int)this.acceptState[state]];
						}
						// With tracing on, the failing state's table entries are dumped before the
						// error is raised.
						if (this.tracing)
						{
								Console.Error.WriteLine(string.Concat(new string[]
								{
										StringDecoder2.GetString(1580709819),
										state.ToString(),
										StringDecoder2.GetString(1580709452),
										this.charMin[state].ToString()
								}));
								Console.Error.WriteLine(string.Concat(new string[]
								{
										StringDecoder2.GetString(1580709447),
										state.ToString(),
										StringDecoder2.GetString(1580709452),
										this.charMax[state].ToString()
								}));
								Console.Error.WriteLine(string.Concat(new string[]
								{
										StringDecoder2.GetString(1580709464),
										state.ToString(),
										StringDecoder2.GetString(1580709452),
										this.fallbackState[state].ToString()
								}));
								Console.Error.WriteLine(string.Concat(new string[]
								{
										StringDecoder2.GetString(1580709485),
										state.ToString(),
										StringDecoder2.GetString(1580709452),
										this.acceptState[state].ToString()
								}));
								for (int i = 0; i < this.transitions[state].Length; i++)
								{
										Console.Error.Write(this.transitions[state][i].ToString() + StringDecoder2.GetString(1580706615));
								}
								Console.Error.WriteLine();
						}
						this.ThrowParseError(state, counter);
						return 0;
				}
				finally
				{
						counter.SetCount(savedCount);
				}
		}

		protected void ThrowParseError(int state, IRowCounter counter)
		{
				// While errors are suppressed only the flag is set, and Parse then returns 0
				// instead of throwing.
				if (this.context.ErrorState.SuppressLevel > 0)
				{
						this.context.ErrorState.HasError = true;
						return;
				}
				LocatedError error = new LocatedError(this.GetSourceName(), this.position, state, counter);
				// OnError sees the error before it is thrown, so a subclass can log or record it.
				this.OnError(error);
				throw error;
		}

		public virtual void OnError(LocatedError error)
		{
		}

		public virtual int Recover(int state, IRowCounter counter)
		{
				return -1;
		}

		public virtual string GetSourceName()
		{
				return StringDecoder2.GetString(1580709478);
		}

		public static short[] ExpandShorts(string packed)
		{
				int num = 0;
				int i = 0;
				while (i < packed.Length)
				{
						num += (int)packed[i];
						i += 2;
				}
				short[] array = new short[num];
				int num2 = 0;
				for (i = 0; i < packed.Length; i += 2)
				{
						char c = packed[i];
						char c2 = packed[i + 1];
						for (int j = 1; j <= (int)c; j++)
						{
								array[num2++] = (short)c2;
						}
				}
				return array;
		}

		public static short[][] ExpandShortTable(string[] packed)
		{
				// Each string is expanded into its own row, so rows may differ in length.
				short[][] array = new short[packed.Length][];
				for (int i = 0; i < packed.Length; i++)
				{
						array[i] = TableDrivenParser.ExpandShorts(packed[i]);
				}
				return array;
		}

		/// <summary>
		/// The same (count, value) pair scheme as ExpandShorts, with values kept as characters.
		/// </summary>
		public static char[] ExpandChars(string packed)
		{
				int num = 0;
				int i = 0;
				while (i < packed.Length)
				{
						num += (int)packed[i];
						i += 2;
				}
				char[] array = new char[num];
				int num2 = 0;
				for (i = 0; i < packed.Length; i += 2)
				{
						char c = packed[i];
						char c2 = packed[i + 1];
						for (int j = 1; j <= (int)c; j++)
						{
								array[num2++] = c2;
						}
				}
				return array;
		}

		public static int ReturnZero(int first, int second)
		{
				return 0;
		}

		/// <summary>
		/// Receives the parser, the state's action flag and the counter, and returns the next
		/// state, or -1 to signal an error.
		/// </summary>
		internal delegate int ParseActionDelegate(TableDrivenParser parser, int action, IRowCounter counter);
}
