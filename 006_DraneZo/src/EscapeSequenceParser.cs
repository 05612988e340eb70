/*
 * Parses printer-style escape sequences from a byte stream, starting just after the escape byte
 * 27, and applies a command object for each one. `ParseSequence` buffers the bytes that follow,
 * classes the sequence by its first byte, and leaves the stream where the next read should begin.
 * `ProcessCommand` reduces the buffered text to a key and chooses a handler: prefix tests pick
 * longer combined sequences, and `CreateHandler` serves the rest from the table that
 * `RegisterHandlers` fills. Sequences matching `commandPattern` carry more data, which the
 * `ResponseBuilder` dispatcher reads next. `Main` only checks `commandPattern` against fixed
 * strings.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;

internal sealed class EscapeSequenceParser : EscapeHandlerBase
{
	/// <summary>
	/// Compiled once and shared by all instances. A match means a parameterised sequence is
	/// followed by data for the dispatcher.
	/// </summary>
	private static readonly System.Text.RegularExpressions.Regex commandPattern = new System.Text.RegularExpressions.Regex(ResourceStrings.GetString(8441183));

	/// <summary>
	/// Used only by `ProcessCommand` to shorten a lookup key to the first character.
	/// </summary>
	private static readonly System.Text.RegularExpressions.Regex singlePattern = new System.Text.RegularExpressions.Regex(ResourceStrings.GetString(8441161));

	/// <summary>
	/// Used only by `ProcessCommand` to set a key of first plus last character. It is tested after
	/// `singlePattern`, so it wins when both match.
	/// </summary>
	private static readonly System.Text.RegularExpressions.Regex pairPattern = new System.Text.RegularExpressions.Regex(ResourceStrings.GetString(8441112));

	/// <summary>
	/// Created from `Context` in both constructors and replaceable through `SetDispatcher`. It is
	/// used only when a sequence matches `commandPattern`.
	/// </summary>
	private ResponseBuilder dispatcher;

	public EscapeSequenceParser()
	{
		CreateDispatcher();
	}

	public EscapeSequenceParser(ParserContext processContext)
		: base(processContext)
	{
		CreateDispatcher();
	}

	private void CreateDispatcher()
	{
		dispatcher = new ResponseBuilder(Context);
	}
	
	public ResponseBuilder GetDispatcher()
	{
		return dispatcher;
	}

	public void SetDispatcher(ResponseBuilder value)
	{
		dispatcher = value;
	}

	public override bool ParseSequence(int lastByte, System.IO.Stream stream)
	{
		int firstChar;
		bool endFound;
		// The caller must already have read the ESC byte and pass it in. Any other value throws
		// before the stream is touched.
		if (lastByte != 27)
		{
			throw new System.ArgumentException(ResourceStrings.GetString(8441100));
		}
		// Marks the position just after ESC. The ESC ESC case rewinds to it so the second ESC is
		// read next.
		long pos = stream.Position;
		System.Text.StringBuilder tj = new System.Text.StringBuilder();
		try
		{
			firstChar = stream.ReadByte();
			tj.Append((char)firstChar);
			if (firstChar > 47 && firstChar < 127)
			{
				// Only the five characters fetched here are dispatched as two-byte commands. For
				// any other byte from 48 to 126, the stream steps back one so the caller reads
				// that byte again, and nothing is dispatched.
				if (!(firstChar == ResourceStrings.GetString(9069357)[0] || firstChar == ResourceStrings.GetString(8404309)[0] || firstChar == ResourceStrings.GetString(9010179)[0] || firstChar == ResourceStrings.GetString(8931012)[0] || firstChar == ResourceStrings.GetString(8931004)[0]))
				{
					stream.Seek(stream.Position - 1, System.IO.SeekOrigin.Begin);
					return true;
				}
			}
			else if (firstChar > 32 && firstChar < 48)
			{
				endFound = false;
				do
				{
					firstChar = stream.ReadByte();
					tj.Append((char)firstChar);
					// A byte from 64 to 94 ends the sequence. A `'-'` also ends it when the
					// character before it is a digit, so with `"(1-"` buffered the loop stops at
					// the `'-'`.
					if (firstChar > 63 && firstChar < 95 || firstChar == 45 && tj.Length > 1 && char.IsDigit(tj[tj.Length - 2]))
					{
						endFound = true;
					}
					else if (firstChar == 27)
					{
						// A new ESC ends this sequence without belonging to it. It is dropped from
						// the buffer and the stream steps back so the next call starts on it.
						endFound = true;
						tj.Remove(tj.Length - 1, 1);
						stream.Seek(stream.Position - 1, System.IO.SeekOrigin.Begin);
					}
				} while (!endFound && firstChar != -1);
				// A match means more data follows. The command is applied with `will_continue`
				// true, then the dispatcher reads on from wherever that left the stream.
				if (commandPattern.Match(tj.ToString()).Success)
				{
					ProcessCommand(tj.ToString(), stream, true);
					dispatcher.ParseSequence(0, stream);
					return true;
				}
			}
			else if (firstChar != 27)
			{
				return true;
			}
			else
			{
				// For ESC ESC, the buffer holds the single second ESC character and is processed
				// below as a one-character command.
				stream.Seek(pos, System.IO.SeekOrigin.Begin);
			}
			// Reached by the five two-byte commands, by parameterised sequences that don't match
			// `commandPattern`, and by ESC ESC.
			ProcessCommand(tj.ToString(), stream, false);
		}
		catch (System.IO.IOException e)
		{
			ReportError(e);
		}
		catch (System.UnauthorizedAccessException e)
		{
			ReportError(e);
		}
		// Every path that does not throw returns true.
		return true;
	}

	/// <summary>
	/// Returns `ApplyHandler`'s result, or 0 when no handler is chosen or a compound sequence was
	/// split up.
	/// </summary>
	private int ProcessCommand(string tj, System.IO.Stream stream, bool will_continue)
	{
		// `tf` is the lookup key. A one-character sequence is its own key.
		string tf = tj.Substring(0, 1);
		if (tj.Length > 1)
		{
			if (will_continue)
			{
				// A continuing sequence keys on its first and last characters, so `"*b5W"` gives
				// `"*W"`.
				tf = tj.Substring(0, 1) + tj.Substring(tj.Length - 1);
			}
			else
			{
				// A complete sequence keys on its first two characters plus the last, so `"&l26A"`
				// gives `"&lA"`. If that key ends in a digit, meaning the sequence had no
				// terminator, the whole text is kept as the key.
				tf = tj.Substring(0, 2) + tj.Substring(tj.Length - 1);
				if (char.IsDigit(tf[tf.Length - 1]))
				{
					tf = tj;
				}
				if (singlePattern.Match(tj).Success)
				{
					tf = tj.Substring(0, 1);
				}
				if (pairPattern.Match(tj).Success)
				{
					tf = tj.Substring(0, 1) + tj.Substring(tj.Length - 1);
				}
			}
		}
		IBinaryDocument ops = null;
		// Longer sequences with three or more letters are combined commands. The prefixes are
		// tested in order and the first match wins. Several prefix strings are also keys in
		// `RegisterHandlers` for the same types, so a change to one must be matched in the other.
		if (tj.Length > 4)
		{
			if (HasManyLetters(tj))
			{
				if (tj.StartsWith(ResourceStrings.GetString(8404465)))
				{
					ops = new Command1();
				}
				else if (tj.StartsWith(ResourceStrings.GetString(8403081)) || tj.StartsWith(ResourceStrings.GetString(8403072)))
				{
					ops = new Command2();
				}
				else if (tj.StartsWith(ResourceStrings.GetString(8404143)))
				{
					ops = new Command3();
				}
				else if (tj.StartsWith(ResourceStrings.GetString(8403424)))
				{
					ops = new Command4();
				}
				else if (tj.StartsWith(ResourceStrings.GetString(8403331)))
				{
					// A trailing `'X'` marks a compound sequence. `ProcessCompound` applies its
					// parts separately and `ops` is never applied.
					if (tj[tj.Length - 1] == 'X')
					{
						ProcessCompound(tj);
						return 0;
					}
					ops = new Command5();
				}
				else if (tj.StartsWith(ResourceStrings.GetString(8403597)))
				{
					ops = new Command6();
				}
				else if (tj.StartsWith(ResourceStrings.GetString(8404105)))
				{
					ops = new Command7();
				}
				else if (tj.StartsWith(ResourceStrings.GetString(8438635)))
				{
					ops = new Command8();
				}
				else if (tj.StartsWith(ResourceStrings.GetString(8403433)))
				{
					if (Command9.Pattern.Match(tj).Success)
					{
						ops = new Command9(true);
					}
					else
					{
						ops = new Command10();
					}
				}
				else if (tj.StartsWith(ResourceStrings.GetString(8403581)))
				{
					char ch = tj[tj.Length - 1];
					// A last character after `'I'` picks `Command11`, except `'S'`. Everything
					// else picks `Command12`, so `'J'` gives `Command11` and `'A'` or `'S'` gives
					// `Command12`.
					if (ch > 'I' && ch != 'S')
					{
						ops = new Command11();
					}
					else
					{
						ops = new Command12();
					}
				}
				else if (tj.StartsWith(ResourceStrings.GetString(8403909)))
				{
					char ch = tj[tj.Length - 1];
					// `'Q'`, `'G'` and `'W'` go to `Command13`, `'H'`, `'V'`, `'A'`, `'B'` and
					// `'P'` go to `Command14`, and any other last character goes to `Command15`.
					if (ch == 'Q' || ch == 'G' || ch == 'W')
					{
						ops = new Command13();
					}
					else
					{
						switch (ch)
						{
						case 'H':
						case 'V':
						case 'A':
						case 'B':
						case 'P':
							ops = new Command14();
							break;
						default:
							ops = new Command15();
							break;
						}
					}
				}
				else
				{
					// No prefix matched. A rewrite from `NormalizeCommand` is processed again from
					// the start. Otherwise the key is recorded as unknown and an error is added,
					// and `ops` stays null so 0 is returned.
					string new_op = NormalizeCommand(tj);
					if (new_op != null)
					{
						return ProcessCommand(new_op, stream, will_continue);
					}
					UnknownCommands.Add(tf);
					Context.GetErrorCollector().GetErrors().Add(new UnsupportedCommandException(tf));
				}
			}
			else
			{
				// Combined-looking text with two letters or fewer falls back to a table lookup on
				// the shortened key.
				ops = CreateHandler(tf);
			}
		}
		else if (tj.Equals(ResourceStrings.GetString(8441310)))
		{
			ops = new Command9(true);
		}
		else
		{
			// One specific key is swapped for another before the table lookup.
			if (tf.Equals(ResourceStrings.GetString(8441291)))
			{
				tf = ResourceStrings.GetString(8403660);
			}
			ops = CreateHandler(tf);
		}
		if (ops == null)
		{
			return 0;
		}
		return ApplyHandler(ops, tj, stream);
	}

	/// <summary>
	/// Counts letters anywhere in the text. `"&amp;l1o2A"` has three and returns true, while
	/// `"&amp;l26A"` has two and returns false.
	/// </summary>
	private static bool HasManyLetters(string tj)
	{
		int count = 0;
		foreach (char symbol in tj.ToCharArray())
		{
			if (char.IsLetter(symbol))
			{
				count++;
			}
		}
		return count > 2;
	}

	/// <summary>
	/// Called only after `HasManyLetters` is true, so the second and third letters always exist and
	/// fill `pair`. More than four letters returns null.
	/// </summary>
	private static string NormalizeCommand(string tj)
	{
		char[] pair = new char[2];
		int pos = 0;
		foreach (char symbol in tj.ToCharArray())
		{
			if (char.IsLetter(symbol))
			{
				if (pos > 0 && pos < 3)
				{
					pair[pos - 1] = symbol;
				}
				else if (pos > 3)
				{
					return null;
				}
				pos++;
			}
		}
		// Rebuilds the text when the second and third letters match ignoring case. Take
		// `"&l1a2A"`: `pair` is `'a','A'`, `LastIndexOf('a')` is 3, and `mid` is `Substring(4,
		// 1)`, which is `"2"`. The result is `"&l2A"`, which has only four characters and so goes
		// straight to the table lookup.
		if (char.ToLower(pair[0]) == char.ToLower(pair[1]))
		{
			System.Text.StringBuilder result = new System.Text.StringBuilder(tj.Substring(0, 2));
			int tj_last_pos = tj.LastIndexOf(pair[0]);
			int length = tj.Length - 2;
			string mid = tj.Substring(tj_last_pos + 1, length - tj_last_pos);
			result.Append(mid);
			result.Append(pair[1]);
			return result.ToString();
		}
		return null;
	}

	/// <summary>
	/// Splits a compound sequence from its third character on. Each letter closes one part, keeping
	/// only the digits gathered since the previous letter. For example, `"10x20Y5X"` yields the
	/// prefix plus `"10x"`, `"20Y"` and `"5X"`.
	/// </summary>
	private void ProcessCompound(string tj)
	{
		tj = tj.Substring(2);
		IBinaryDocument instruction;
		System.Text.StringBuilder temp = new System.Text.StringBuilder();
		foreach (char symbol in tj.ToCharArray())
		{
			if (char.IsLetter(symbol))
			{
				string command = ResourceStrings.GetString(8403331) + temp.ToString() + symbol;
				instruction = null;
				if (symbol == 'x' || symbol == 'X')
				{
					instruction = new XCommand();
				}
				else if (symbol == 'y' || symbol == 'Y')
				{
					instruction = new YCommand();
				}
				else if (symbol == 's' || symbol == 'S')
				{
					instruction = new SCommand();
				}
				// Letters other than x, y and s in either case are skipped, but they still clear
				// the digits gathered so far.
				if (instruction != null)
				{
					// Applied with a null stream, so these commands must not read from one.
					ApplyHandler(instruction, command, null);
				}
				temp = new System.Text.StringBuilder();
			}
			else if (char.IsDigit(symbol))
			{
				temp.Append(symbol);
			}
		}
	}

	/// <summary>
	/// Fills `Handlers` with pairs of key string and handler type. These are the keys
	/// `ProcessCommand` builds into `tf` for `CreateHandler` when no prefix test applies.
	/// </summary>
	internal override void RegisterHandlers()
	{
		Handlers.Add(ResourceStrings.GetString(8404553), typeof(Command16));
		Handlers.Add(ResourceStrings.GetString(8404595), typeof(Command17));
		Handlers.Add(ResourceStrings.GetString(8404582), typeof(Command18));
		Handlers.Add(ResourceStrings.GetString(8404540), typeof(Command19));
		Handlers.Add(ResourceStrings.GetString(8404519), typeof(Command20));
		Handlers.Add(ResourceStrings.GetString(8404309), typeof(Command21));
		Handlers.Add(ResourceStrings.GetString(8404301), typeof(Command22));
		Handlers.Add(ResourceStrings.GetString(8404272), typeof(Command23));
		Handlers.Add(ResourceStrings.GetString(8404251), typeof(Command24));
		Handlers.Add(ResourceStrings.GetString(8404238), typeof(Command25));
		Handlers.Add(ResourceStrings.GetString(8404465), typeof(Command1));
		Handlers.Add(ResourceStrings.GetString(8404445), typeof(Command26));
		Handlers.Add(ResourceStrings.GetString(8404416), typeof(Command27));
		Handlers.Add(ResourceStrings.GetString(8404395), typeof(Command28));
		Handlers.Add(ResourceStrings.GetString(8404067), typeof(Command9));
		Handlers.Add(ResourceStrings.GetString(8404054), typeof(Command29));
		Handlers.Add(ResourceStrings.GetString(8404025), typeof(Command30));
		Handlers.Add(ResourceStrings.GetString(8404012), typeof(Command31));
		Handlers.Add(ResourceStrings.GetString(8403991), typeof(Command32));
		Handlers.Add(ResourceStrings.GetString(8402990), typeof(Command33));
		Handlers.Add(ResourceStrings.GetString(8402961), typeof(Command34));
		Handlers.Add(ResourceStrings.GetString(8402948), typeof(Command35));
		Handlers.Add(ResourceStrings.GetString(8403183), typeof(Command36));
		Handlers.Add(ResourceStrings.GetString(8403154), typeof(Command37));
		Handlers.Add(ResourceStrings.GetString(8403144), typeof(Command38));
		Handlers.Add(ResourceStrings.GetString(8403123), typeof(Command39));
		Handlers.Add(ResourceStrings.GetString(8403110), typeof(Command40));
		Handlers.Add(ResourceStrings.GetString(9400158), typeof(Command2));
		Handlers.Add(ResourceStrings.GetString(8404863), typeof(Command41));
		Handlers.Add(ResourceStrings.GetString(8404834), typeof(Command42));
		Handlers.Add(ResourceStrings.GetString(8404821), typeof(Command43));
		Handlers.Add(ResourceStrings.GetString(8931012), typeof(Command44));
		Handlers.Add(ResourceStrings.GetString(8931004), typeof(Command45));
		Handlers.Add(ResourceStrings.GetString(8404792), typeof(Command46));
		Handlers.Add(ResourceStrings.GetString(8404781), typeof(Command47));
		Handlers.Add(ResourceStrings.GetString(8404763), typeof(Command48));
		Handlers.Add(ResourceStrings.GetString(8404750), typeof(Command49));
		Handlers.Add(ResourceStrings.GetString(8404977), typeof(Command50));
		Handlers.Add(ResourceStrings.GetString(8404964), typeof(Command51));
		Handlers.Add(ResourceStrings.GetString(8404943), typeof(Command52));
		Handlers.Add(ResourceStrings.GetString(8404914), typeof(Command53));
		Handlers.Add(ResourceStrings.GetString(8404901), typeof(Command54));
		Handlers.Add(ResourceStrings.GetString(8404872), typeof(Command55));
		Handlers.Add(ResourceStrings.GetString(8404218), typeof(Command56));
		Handlers.Add(ResourceStrings.GetString(8404205), typeof(Command57));
		Handlers.Add(ResourceStrings.GetString(8404176), typeof(Command58));
		Handlers.Add(ResourceStrings.GetString(8404155), typeof(Command59));
		Handlers.Add(ResourceStrings.GetString(8404145), typeof(Command60));
		Handlers.Add(ResourceStrings.GetString(8404143), typeof(Command3));
		Handlers.Add(ResourceStrings.GetString(8404134), typeof(Command61));
		Handlers.Add(ResourceStrings.GetString(8404105), typeof(Command7));
		Handlers.Add(ResourceStrings.GetString(8438635), typeof(Command8));
		Handlers.Add(ResourceStrings.GetString(8404096), typeof(Command62));
		Handlers.Add(ResourceStrings.GetString(8438626), typeof(Command63));
		Handlers.Add(ResourceStrings.GetString(8438613), typeof(Command64));
		Handlers.Add(ResourceStrings.GetString(8438584), typeof(Command65));
		Handlers.Add(ResourceStrings.GetString(8438563), typeof(Command66));
		Handlers.Add(ResourceStrings.GetString(8438550), typeof(Command67));
		Handlers.Add(ResourceStrings.GetString(8438777), typeof(Command68));
		Handlers.Add(ResourceStrings.GetString(8403581), typeof(Command11));
		Handlers.Add(ResourceStrings.GetString(8404704), typeof(Command69));
		Handlers.Add(ResourceStrings.GetString(8404683), typeof(Command70));
		Handlers.Add(ResourceStrings.GetString(8404670), typeof(Command71));
		Handlers.Add(ResourceStrings.GetString(8404641), typeof(Command72));
		Handlers.Add(ResourceStrings.GetString(8404628), typeof(Command73));
		Handlers.Add(ResourceStrings.GetString(8404351), typeof(Command74));
		Handlers.Add(ResourceStrings.GetString(8404322), typeof(Command75));
		Handlers.Add(ResourceStrings.GetString(8403909), typeof(Command13));
		Handlers.Add(ResourceStrings.GetString(8403716), typeof(Command76));
		Handlers.Add(ResourceStrings.GetString(8403951), typeof(Command77));
		Handlers.Add(ResourceStrings.GetString(8403922), typeof(Command78));
		Handlers.Add(ResourceStrings.GetString(8403900), typeof(FloatParameter));
		Handlers.Add(ResourceStrings.GetString(8403879), typeof(Command79));
		Handlers.Add(ResourceStrings.GetString(8403433), typeof(Command10));
		Handlers.Add(ResourceStrings.GetString(8403424), typeof(Command4));
		Handlers.Add(ResourceStrings.GetString(9010179), typeof(Command80));
		Handlers.Add(ResourceStrings.GetString(8403423), typeof(Command81));
		Handlers.Add(ResourceStrings.GetString(8403394), typeof(Command82));
		Handlers.Add(ResourceStrings.GetString(8403381), typeof(Command83));
		Handlers.Add(ResourceStrings.GetString(8403352), typeof(Command84));
		Handlers.Add(ResourceStrings.GetString(8403066), typeof(SCommand));
		Handlers.Add(ResourceStrings.GetString(8403053), typeof(Command85));
		Handlers.Add(ResourceStrings.GetString(8403024), typeof(Command86));
		Handlers.Add(ResourceStrings.GetString(8403003), typeof(Command87));
		Handlers.Add(ResourceStrings.GetString(8438743), typeof(Command88));
		Handlers.Add(ResourceStrings.GetString(8438676), typeof(Command89));
		Handlers.Add(ResourceStrings.GetString(8438724), typeof(Command90));
		Handlers.Add(ResourceStrings.GetString(8438700), typeof(Command91));
		Handlers.Add(ResourceStrings.GetString(8438396), typeof(Command92));
		Handlers.Add(ResourceStrings.GetString(8438375), typeof(Command93));
		Handlers.Add(ResourceStrings.GetString(8438356), typeof(Command94));
		Handlers.Add(ResourceStrings.GetString(8438764), typeof(Command95));
		Handlers.Add(ResourceStrings.GetString(9069357), typeof(Command96));
		Handlers.Add(ResourceStrings.GetString(8403850), typeof(Command97));
		Handlers.Add(ResourceStrings.GetString(8403572), typeof(Command98));
		Handlers.Add(ResourceStrings.GetString(8403522), typeof(Command99));
		Handlers.Add(ResourceStrings.GetString(8403551), typeof(Command100));
		Handlers.Add(ResourceStrings.GetString(8403509), typeof(Command101));
		Handlers.Add(ResourceStrings.GetString(8403480), typeof(Command102));
		Handlers.Add(ResourceStrings.GetString(8403459), typeof(Command103));
		Handlers.Add(ResourceStrings.GetString(8403702), typeof(Command104));
		Handlers.Add(ResourceStrings.GetString(8403673), typeof(Command105));
		Handlers.Add(ResourceStrings.GetString(8403660), typeof(Command106));
		Handlers.Add(ResourceStrings.GetString(8403639), typeof(Command107));
		Handlers.Add(ResourceStrings.GetString(8403610), typeof(Command108));
		Handlers.Add(ResourceStrings.GetString(8403597), typeof(Command6));
		Handlers.Add(ResourceStrings.GetString(8403588), typeof(Command109));
		Handlers.Add(ResourceStrings.GetString(8403311), typeof(Command110));
		Handlers.Add(ResourceStrings.GetString(8403282), typeof(Command111));
		Handlers.Add(ResourceStrings.GetString(8403269), typeof(Command112));
		Handlers.Add(ResourceStrings.GetString(8403240), typeof(Command113));
		Handlers.Add(ResourceStrings.GetString(8403219), typeof(Command114));
		Handlers.Add(ResourceStrings.GetString(8403206), typeof(Command115));
		Handlers.Add(ResourceStrings.GetString(8404490), typeof(XCommand));
		Handlers.Add(ResourceStrings.GetString(8404733), typeof(YCommand));
	}

	[System.STAThread]
	public static void Main(string[] args)
	{
		// The first two strings must match `commandPattern` and the last three must not. Any other
		// outcome throws `SystemException`, and the method does nothing else.
		if (!commandPattern.Match(ResourceStrings.GetString(8441281)).Success)
		{
			throw new System.SystemException(ResourceStrings.GetString(8441279));
		}
		if (!commandPattern.Match(ResourceStrings.GetString(8440952)).Success)
		{
			throw new System.SystemException(ResourceStrings.GetString(8440950));
		}
		if (commandPattern.Match(ResourceStrings.GetString(8440887)).Success)
		{
			throw new System.SystemException(ResourceStrings.GetString(8440877));
		}
		if (commandPattern.Match(ResourceStrings.GetString(8441066)).Success)
		{
			throw new System.SystemException(ResourceStrings.GetString(8441056));
		}
		if (commandPattern.Match(ResourceStrings.GetString(8441005)).Success)
		{
			throw new System.SystemException(ResourceStrings.GetString(8440987));
		}
	}
}
