/*
 * Formats diagnostic text and sends it, one character at a time, to whichever destination the
 * emitter's current PrintMode (emitter.dnbi) selects: the terminal, a log writer, a capture
 * buffer, a 72-character ring buffer or a named writer. Every formatter funnels into AppendChar.
 * That includes integers, 16.16 fixed-point numbers, roman numerals, token lists, node trees,
 * opcode names and table entries. AppendChar counts terminal and file columns and breaks lines at
 * 79. The static symbolTable maps codes 0–255 to printable forms. InitSymbolTable or
 * ReadSymbolTable must fill it before AppendEncoded, IsSortedBefore, AppendRoman or EncodeName
 * run. BeginMeasure, MarkWrapStart and WriteWrapped use charCount, firstCount, trickCount and
 * trickBuffer to record text in Pseudo mode and replay it split over two lines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

internal sealed class DocumentPrinter
{
	/// <summary>
	/// Supplies the current print mode (dnbi), the line-break character (dngr), the prefix
	/// character code (dngn) and the ReadKey boundaries that AppendOperand, AppendCharacter and
	/// AppendOpcode use to classify indices.
	/// </summary>
	private readonly Emitter3 emitter;

	/// <summary>
	/// Node list taken from the document. BeginCapture pushes a HeaderNode onto it, and TopNode,
	/// AddItemToNode and EndCapture work on its last entry.
	/// </summary>
	private NodeList5 nodes;

	/// <summary>
	/// Non-null only between BeginCapture and EndCapture. While it is set, every WriteText* call
	/// copies its text here as well as to logWriter.
	/// </summary>
	private StringBuilder captureText;

	/// <summary>
	/// Characters that TryAppendChar drops without ending the name being built.
	/// </summary>
	private readonly string excludedChars = StringTable5.Lookup(-843652935);

	/// <summary>
	/// Sum of the lengths of all symbolTable strings. InitSymbolTable recomputes it,
	/// WriteSymbolTable stores it, and ReadSymbolTable uses it to size the last string. It is
	/// static and so shared by every instance.
	/// </summary>
	internal static int totalLength = 0;

	/// <summary>
	/// Characters passed through AppendChar since the last reset by WriteIntList, ResetCount or
	/// BeginMeasure, counted in every mode, NoPrint included. In Pseudo mode it is also the
	/// ring-buffer write position, and WriteIntList checks it against its limit.
	/// </summary>
	private int charCount;

	/// <summary>
	/// Characters on the current terminal line. AppendChar breaks the line when this reaches 79,
	/// and FlushSection, BreakLine callers and ReadTerminalLine reset it to 0.
	/// </summary>
	private int terminalColumn;

	/// <summary>
	/// Characters on the current log line, kept apart from terminalColumn because LogOnly output
	/// advances only this one.
	/// </summary>
	private int fileColumn;

	/// <summary>
	/// Pseudo mode stores a character only while charCount is below this. BeginMeasure sets 1000000
	/// to mean "no mark yet", and MarkWrapStart replaces it with a real bound.
	/// </summary>
	private int trickCount;

	/// <summary>
	/// Value of charCount when MarkWrapStart ran. WriteWrapped splits the recorded text at this
	/// position.
	/// </summary>
	private int firstCount;

	/// <summary>
	/// Style index printed most recently by WriteNode for a Char node, so a run of same-style
	/// characters prints the style name once.
	/// </summary>
	private int lastStyle;

	/// <summary>
	/// Depth beyond which WriteTreeLevel prints a marker instead of recursing. Render reloads it
	/// from the emitter, while WriteAssignment and AppendOperand set it to 0.
	/// </summary>
	private int maxDepth = 10;

	/// <summary>
	/// Items per list level that WriteTreeLevel prints before it truncates. Render forces
	/// non-positive values to 5.
	/// </summary>
	private int maxItems = 100;

	private readonly bool verbose;

	private ITextSource3 input;

	private ITextOutput output;

	/// <summary>
	/// Log destination. When it is null, WriteText* writes only to captureText (if set).
	/// TryOpenOutput assigns it and CloseOutput disposes it.
	/// </summary>
	private TextWriter logWriter;

	/// <summary>
	/// This dictionary and openEntries are only handed out by reference through getters; nothing in
	/// this class reads or fills them.
	/// </summary>
	private Dictionary<int, StreamReader> openReaders = new Dictionary<int, StreamReader>();

	private Dictionary<int, StreamHandle2> openEntries = new Dictionary<int, StreamHandle2>();

	private string currentName;

	private bool compact;

	/// <summary>
	/// Writers for print modes outside the named cases, keyed by the mode's byte value.
	/// FlushSection and AppendChar index it directly, so a mode with no entry throws
	/// KeyNotFoundException.
	/// </summary>
	private readonly Dictionary<byte, TextWriter> namedWriters = new Dictionary<byte, TextWriter>();

	private readonly Dictionary<byte, bool> namedFlags = new Dictionary<byte, bool>();

	/// <summary>
	/// Destination in NewString mode. SetCaptureBuffer can swap it, so callers can collect output
	/// into their own builder.
	/// </summary>
	private StringBuilder captureBuffer = new StringBuilder();

	/// <summary>
	/// Static code-to-printable-string table for codes 0–255, sorted by key so WriteSymbolTable
	/// writes entries in code order.
	/// </summary>
	internal static SortedDictionary<int, string> symbolTable = new SortedDictionary<int, string>();

	/// <summary>
	/// Ring buffer for Pseudo mode. Position charCount is stored at charCount % 72, so only the
	/// most recent 72 stored characters survive.
	/// </summary>
	private char[] trickBuffer = new char[72];

	/// <summary>
	/// Takes input, output, verbosity and the node list from the document once. Later changes to
	/// the document's values are not seen.
	/// </summary>
	internal DocumentPrinter(Emitter3 emitter, Document7 document)
	{
		this.emitter = emitter;
		input = document.ctir();
		output = document.ctit();
		verbose = document.ctjt();
		nodes = document.ctjv();
	}

	/// <summary>
	/// Returns the last node only when it is a HeaderNode. A null list, an empty list or a last
	/// node of another type gives null, because of the `as` cast.
	/// </summary>
	internal HeaderNode TopNode()
	{
		if (nodes == null || nodes.Count <= 0)
		{
			return null;
		}
		return nodes[nodes.Count - 1] as HeaderNode;
	}

	internal TextWriter GetWriter()
	{
		return logWriter;
	}

	internal void SetWriter(TextWriter writer)
	{
		logWriter = writer;
	}

	internal int GetLastStyle()
	{
		return lastStyle;
	}

	internal void SetLastStyle(int style)
	{
		lastStyle = style;
	}

	internal int GetMaxDepth()
	{
		return maxDepth;
	}

	internal void SetMaxDepth(int depth)
	{
		maxDepth = depth;
	}

	internal int GetMaxItems()
	{
		return maxItems;
	}

	internal void SetMaxItems(int items)
	{
		maxItems = items;
	}

	internal Dictionary<int, StreamReader> GetOpenReaders()
	{
		return openReaders;
	}

	internal Dictionary<int, StreamHandle2> GetOpenEntries()
	{
		return openEntries;
	}

	internal string GetCurrentName()
	{
		return currentName;
	}

	internal void SetCurrentName(string name)
	{
		currentName = name;
	}

	/// <summary>
	/// Orders by length first, so "ab" sorts after "b". Strings of equal length are compared
	/// position by position on the first character of each code's symbolTable entry. Identical
	/// strings return true. Every character must be a symbolTable key, or the lookup throws
	/// KeyNotFoundException.
	/// </summary>
	internal bool IsSortedBefore(string first, string second)
	{
		if (first.Length < second.Length)
		{
			return true;
		}
		if (first.Length > second.Length)
		{
			return false;
		}
		for (int i = 0; i < first.Length; i++)
		{
			if (symbolTable[(int)first[i]][0] < symbolTable[(int)second[i]][0])
			{
				return true;
			}
			if (symbolTable[(int)first[i]][0] > symbolTable[(int)second[i]][0])
			{
				return false;
			}
		}
		return true;
	}

	internal Dictionary<byte, TextWriter> GetNamedWriters()
	{
		return namedWriters;
	}

	internal Dictionary<byte, bool> GetNamedFlags()
	{
		return namedFlags;
	}

	/// <summary>
	/// This and the other Open* helpers swallow every exception and return null, so callers must
	/// null-check before use or before passing the result to CloseResource.
	/// </summary>
	internal StreamReader OpenReader(SourceFile file)
	{
		try
		{
			return new StreamReader(file.GetFullPath());
		}
		catch (Exception)
		{
			return null;
		}
	}

	internal StreamReader OpenReader(Stream stream)
	{
		try
		{
			return new StreamReader(stream);
		}
		catch (Exception)
		{
			return null;
		}
	}

	internal TextWriter OpenWriter(FileInfo file)
	{
		try
		{
			return new StreamWriter(file.FullName);
		}
		catch (Exception)
		{
			return null;
		}
	}

	internal TextWriter OpenWriter(Stream stream)
	{
		try
		{
			return new StreamWriter(stream);
		}
		catch (Exception)
		{
			return null;
		}
	}

	internal Stream OpenStream(SourceFile file)
	{
		try
		{
			return File.Open(file.GetFullPath(), FileMode.Open);
		}
		catch (Exception)
		{
			return null;
		}
	}

	/// <summary>
	/// Disposes without a null check, so passing a failed Open* result (null) throws
	/// NullReferenceException.
	/// </summary>
	internal void CloseResource(TextReader reader)
	{
		reader.Dispose();
	}

	internal void CloseResource(TextWriter writer)
	{
		writer.Dispose();
	}

	/// <summary>
	/// Returns null at end of input, which PromptForToken and ReadTerminalLine treat as the end of
	/// the session. Otherwise it wraps the whole line in a ByteString.
	/// </summary>
	internal static ByteString ReadInputLine(TextReader reader, bool trim)
	{
		string text = reader.ReadLine();
		if (text != null)
		{
			return new ByteString(text);
		}
		return null;
	}

	/// <summary>
	/// Prompts until it gets a line with a non-space character. It then returns true, with position
	/// at the first non-space, so "   x" gives 3. A blank line prints a fixed message and prompts
	/// again. End of input writes a newline and a closing message and returns false with line null.
	/// </summary>
	internal bool PromptForToken(out ByteString line, out int position)
	{
		position = 0;
		while (true)
		{
			// The prompt is flushed before reading, so it is visible even when the writer buffers.
			output.GetWriter().Write(StringTable5.Lookup(-845068296));
			output.GetWriter().Flush();
			position = 0;
			line = ReadInputLine(input.GetReader(), true);
			if (line == null)
			{
				break;
			}
			// Only spaces are skipped; a tab counts as content and ends the scan.
			while (position < line.GetLength() && line.CharAt(position) == ' ')
			{
				position++;
			}
			if (position < line.GetLength())
			{
				return true;
			}
			output.GetWriter().WriteLine(StringTable5.Lookup(-843652737));
		}
		output.GetWriter().WriteLine();
		output.GetWriter().Write(StringTable5.Lookup(-843652789));
		return false;
	}

	/// <summary>
	/// Fills codes 0–255. Printable ASCII 32–126 maps to itself. Every other code becomes two
	/// carets plus a suffix: codes below 64 add 64 (0 gives "^^@", 13 gives "^^M"), 127 subtracts
	/// 64 ("^^?"), and 128–255 use two lowercase hex digits (200 gives "^^c8"). totalLength ends at
	/// 95·1 + 33·3 + 128·4 = 706. The method always returns true.
	/// </summary>
	internal bool InitSymbolTable()
	{
		totalLength = 0;
		StringBuilder stringBuilder = new StringBuilder();
		for (int i = 0; i <= 255; i++)
		{
			if (i >= 32 && i <= 126)
			{
				symbolTable[i] = new string((char)i, 1);
				totalLength++;
				continue;
			}
			// The builder is reused across iterations, so it must be cleared before each
			// non-printable code.
			stringBuilder.Length = 0;
			stringBuilder.Append('^').Append('^');
			if (i < 64)
			{
				stringBuilder.Append((char)(i + 64));
			}
			else if (i < 128)
			{
				// In 64–127 only 127 is non-printable, so this branch produces just "^^?".
				stringBuilder.Append((char)(i - 64));
			}
			else
			{
				// Splits the code into high and low nibbles. For 171, 171/16 = 10 gives 'a' and
				// 171%16 = 11 gives 'b', so the entry is "^^ab".
				AppendHexDigit(stringBuilder, i / 16);
				AppendHexDigit(stringBuilder, i % 16);
			}
			symbolTable[i] = stringBuilder.ToString();
			totalLength += symbolTable[i].Length;
		}
		return true;
	}

	/// <summary>
	/// Maps 0–9 to '0'–'9' and 10–15 to 'a'–'f', so 12 gives 'c'. Values above 15 give characters
	/// past 'f'.
	/// </summary>
	private void AppendHexDigit(StringBuilder builder, int digit)
	{
		if (digit < 10)
		{
			builder.Append((char)(digit + 48));
		}
		else
		{
			builder.Append((char)(digit - 10 + 97));
		}
	}

	/// <summary>
	/// Writes the text to the terminal only, without moving terminalColumn. If the emitter has an
	/// output path, the path goes through AppendLiteral and the line is ended. Otherwise verbose
	/// mode prints a fixed terminal line and non-verbose mode just ends the line. When
	/// IsSourceRlc() is true, one more fixed line follows.
	/// </summary>
	internal void WriteStatement(string text)
	{
		WriteTerminal(text);
		if (emitter.GetOutputPath() == null)
		{
			if (verbose)
			{
				WriteRawLine(StringTable5.Lookup(-843652832));
			}
			else
			{
				FlushSection();
			}
		}
		else
		{
			AppendLiteral(emitter.GetOutputPath());
			FlushSection();
		}
		if (emitter.IsSourceRlc())
		{
			WriteRawLine(StringTable5.Lookup(-843652669));
		}
	}

	/// <summary>
	/// This and the other WriteTerminal/WriteRawLine/BreakLine helpers write only when the sink
	/// kind is Terminal, and none of them update terminalColumn; AppendChar and FlushSection do
	/// that.
	/// </summary>
	private void WriteTerminal(char value)
	{
		if (emitter.GetSinkKind() == OutputKind.Terminal)
		{
			output.GetWriter().Write(value);
		}
	}

	private void WriteTerminal(string text)
	{
		if (emitter.GetSinkKind() == OutputKind.Terminal)
		{
			output.GetWriter().Write(text);
		}
	}

	private void WriteRawLine(char value)
	{
		if (emitter.GetSinkKind() == OutputKind.Terminal)
		{
			output.GetWriter().WriteLine(value);
		}
	}

	internal void WriteRawLine(string text)
	{
		if (emitter.GetSinkKind() == OutputKind.Terminal)
		{
			output.GetWriter().WriteLine(text);
		}
	}

	internal void BreakLine()
	{
		if (emitter.GetSinkKind() == OutputKind.Terminal)
		{
			output.GetWriter().WriteLine();
		}
	}

	/// <summary>
	/// Log-side counterpart of WriteTerminal: output goes to logWriter and to captureText, each
	/// only if set, and fileColumn is left to the caller.
	/// </summary>
	internal void WriteText(char value)
	{
		if (logWriter != null)
		{
			logWriter.Write(value);
		}
		if (captureText != null)
		{
			captureText.Append(value);
		}
	}

	internal void WriteText(string text)
	{
		if (logWriter != null)
		{
			logWriter.Write(text);
		}
		if (captureText != null)
		{
			captureText.Append(text);
		}
	}

	internal void WriteTextLine(char value)
	{
		if (logWriter != null)
		{
			logWriter.WriteLine(value);
		}
		if (captureText != null)
		{
			captureText.Append(value).Append(Environment.NewLine);
		}
	}

	internal void WriteTextLine(string text)
	{
		if (logWriter != null)
		{
			logWriter.WriteLine(text);
		}
		if (captureText != null)
		{
			captureText.Append(text).Append(Environment.NewLine);
		}
	}

	internal void BreakTextLine()
	{
		if (logWriter != null)
		{
			logWriter.WriteLine();
		}
		if (captureText != null)
		{
			captureText.Append(Environment.NewLine);
		}
	}

	/// <summary>
	/// Ends the current line in every destination of the current mode and zeroes the matching
	/// column. Pseudo, NewString and NoPrint have no line to end. Any other mode writes a newline
	/// to its named writer. Returns this so calls can chain, as in
	/// FlushSection().AppendText(prefix).
	/// </summary>
	internal DocumentPrinter FlushSection()
	{
		switch (emitter.dnbi)
		{
		case PrintMode.TermAndLog:
			BreakLine();
			BreakTextLine();
			terminalColumn = 0;
			fileColumn = 0;
			break;
		case PrintMode.LogOnly:
			BreakTextLine();
			fileColumn = 0;
			break;
		case PrintMode.TermOnly:
			BreakLine();
			terminalColumn = 0;
			break;
		// The default label sits before the NoPrint group, but C# switch order does not matter:
		// only values not listed anywhere reach it.
		default:
			GetNamedWriters()[(byte)emitter.dnbi].WriteLine();
			break;
		case PrintMode.NoPrint:
		case PrintMode.Pseudo:
		case PrintMode.NewString:
			break;
		}
		return this;
	}

	internal StringBuilder GetCaptureBuffer()
	{
		return captureBuffer;
	}

	internal void SetCaptureBuffer(StringBuilder buffer)
	{
		captureBuffer = buffer;
	}

	/// <summary>
	/// The one place where characters reach a destination. It writes the character, advances the
	/// columns for the active mode and breaks at 79. In Pseudo mode it records into trickBuffer,
	/// and in NewString mode it appends to captureBuffer. charCount grows on every path except the
	/// line-break shortcut, so counts are in characters sent.
	/// </summary>
	internal DocumentPrinter AppendChar(char value)
	{
		// The emitter's line-break character never prints in modes below Pseudo; it ends the line
		// instead and is not counted in charCount.
		if (value == emitter.dngr() && emitter.dnbi < PrintMode.Pseudo)
		{
			FlushSection();
			return this;
		}
		switch (emitter.dnbi)
		{
		case PrintMode.TermAndLog:
			WriteTerminal(value);
			WriteText(value);
			terminalColumn++;
			fileColumn++;
			// Breaks after the 79th character: a column of 78 becomes 79 here, the line ends and
			// the column returns to 0. Terminal and log wrap independently because their columns
			// can differ.
			if (terminalColumn == 79)
			{
				BreakLine();
				terminalColumn = 0;
			}
			if (fileColumn == 79)
			{
				BreakTextLine();
				fileColumn = 0;
			}
			break;
		case PrintMode.LogOnly:
			WriteText(value);
			fileColumn++;
			if (fileColumn == 79)
			{
				BreakTextLine();
				fileColumn = 0;
			}
			break;
		case PrintMode.TermOnly:
			WriteTerminal(value);
			terminalColumn++;
			if (terminalColumn == 79)
			{
				BreakLine();
				terminalColumn = 0;
			}
			break;
		// Stores only while charCount < trickCount, so after MarkWrapStart the buffer stops a
		// fixed number of characters past the mark. Later characters still advance charCount,
		// which WriteWrapped uses to know how much was produced.
		case PrintMode.Pseudo:
			if (charCount < trickCount)
			{
				trickBuffer[charCount % 72] = value;
			}
			break;
		case PrintMode.NewString:
			captureBuffer.Append(value);
			break;
		// Named-writer modes write the character without column tracking and never wrap.
		default:
			GetNamedWriters()[(byte)emitter.dnbi].Write(value);
			break;
		case PrintMode.NoPrint:
			break;
		}
		charCount++;
		return this;
	}

	/// <summary>
	/// Prints a character in its symbolTable form, so code 9 goes out as the three characters
	/// "^^I". Modes above Pseudo skip encoding and take the raw character through AppendChar. The
	/// character must be a symbolTable key (0–255), or the lookup throws.
	/// </summary>
	internal DocumentPrinter AppendEncoded(char value)
	{
		// Modes above Pseudo get the raw character, so NewString and named writers hold unencoded
		// text.
		if (emitter.dnbi > PrintMode.Pseudo)
		{
			AppendChar(value);
			return this;
		}
		if (value == emitter.dngr() && emitter.dnbi < PrintMode.Pseudo)
		{
			FlushSection();
			return this;
		}
		// Each character of the expansion goes through AppendChar separately, so a multi-character
		// form can be split by a 79-column wrap.
		string text = symbolTable[(int)value];
		foreach (char c in text)
		{
			AppendChar(c);
		}
		return this;
	}

	/// <summary>
	/// A null string prints nothing. Characters are not encoded, but the emitter's line-break
	/// character still ends the line, through AppendChar.
	/// </summary>
	internal DocumentPrinter AppendText(string text)
	{
		if (text == null)
		{
			return this;
		}
		foreach (char c in text)
		{
			AppendChar(c);
		}
		return this;
	}

	/// <summary>
	/// The char overload encodes through symbolTable, while the string overload below prints the
	/// text as-is.
	/// </summary>
	internal DocumentPrinter AppendLiteral(char value)
	{
		return AppendEncoded(value);
	}

	internal DocumentPrinter AppendLiteral(string text)
	{
		return AppendText(text);
	}

	/// <summary>
	/// Starts a fresh line before printing if the current mode still has text on its line. That
	/// means a non-zero terminal column in a mode whose numeric value is odd, or a non-zero file
	/// column in a mode at or above LogOnly. The encoded character then begins at column 0.
	/// </summary>
	internal DocumentPrinter AppendWithSpacing(char value)
	{
		if (terminalColumn > 0 && SafeIntMath.IsOdd((int)emitter.dnbi) || fileColumn > 0 && emitter.dnbi >= PrintMode.LogOnly)
		{
			FlushSection();
		}
		AppendEncoded(value);
		return this;
	}

	internal DocumentPrinter AppendWithSpacing(string text)
	{
		if (terminalColumn > 0 && SafeIntMath.IsOdd((int)emitter.dnbi) || fileColumn > 0 && emitter.dnbi >= PrintMode.LogOnly)
		{
			FlushSection();
		}
		AppendText(text);
		return this;
	}

	/// <summary>
	/// Prints the emitter's prefix character first, but only when dngn() is in 0–255; with 92 the
	/// text "x" prints as "\x", and with -1 it prints as "x". The value then goes through
	/// AppendLiteral.
	/// </summary>
	internal DocumentPrinter AppendPrefixed(char value)
	{
		int num = emitter.dngn();
		if (num >= 0 && num < 256)
		{
			AppendChar((char)num);
		}
		AppendLiteral(value);
		return this;
	}

	internal DocumentPrinter AppendPrefixed(string text)
	{
		int num = emitter.dngn();
		if (num >= 0 && num < 256)
		{
			AppendChar((char)num);
		}
		AppendLiteral(text);
		return this;
	}

	/// <summary>
	/// String-returning form of AppendPrefixed for FormatToken. It applies the same 0–255 check but
	/// does not encode the text.
	/// </summary>
	private string PrefixText(string text)
	{
		int num = emitter.dngn();
		if (num >= 0 && num < 256)
		{
			return $"{(char)num}{text}";
		}
		return text;
	}

	/// <summary>
	/// Prints digits[count-1] down to digits[0], because callers store the least significant digit
	/// first. Values 10–15 become 'A'–'F' (55 + 11 = 'B').
	/// </summary>
	private void AppendDigits(byte[] digits, byte count)
	{
		while (count > 0)
		{
			count--;
			if (digits[count] < 10)
			{
				AppendChar((char)(48 + digits[count]));
			}
			else
			{
				AppendChar((char)(55 + digits[count]));
			}
		}
	}

	/// <summary>
	/// Prints a signed decimal by collecting digits least-significant-first and handing them to
	/// AppendDigits. For -123 it prints '-', turns the value into 123, stores 3,2,1 and prints
	/// "123". The 22-byte array holds any int.
	/// </summary>
	internal DocumentPrinter AppendInt(int value)
	{
		byte b = 0;
		byte[] array = new byte[22];
		if (value < 0)
		{
			AppendChar('-');
			// Values below -100000000 are never negated directly, which avoids negating
			// int.MinValue. Instead -1 - value is taken, its last digit is fixed up, and the rest
			// continues as a positive number.
			if (value > -100000000)
			{
				value = -value;
			}
			else
			{
				// For int.MinValue: num = 2147483647, value = 214748364 and num = 7+1 = 8, so the
				// output is "2147483648". For -100000000: num = 99999999 and num%10+1 = 10, so 0
				// is stored with a carry, value becomes 10000000 and the output is "100000000".
				int num = -1 - value;
				value = num / 10;
				num = num % 10 + 1;
				b = 1;
				if (num < 10)
				{
					array[0] = (byte)num;
				}
				else
				{
					array[0] = 0;
					value++;
				}
			}
		}
		do
		{
			array[b] = (byte)(value % 10);
			value /= 10;
			b++;
		}
		while (value != 0);
		AppendDigits(array, b);
		return this;
	}

	/// <summary>
	/// Prints the magnitude as two digits with no sign, so -7 prints "07". Only magnitudes 0–99
	/// give two decimal digits.
	/// </summary>
	internal DocumentPrinter AppendTwoDigits(int value)
	{
		if (value < 0)
		{
			value = -value;
		}
		AppendChar((char)(48 + value / 10));
		AppendChar((char)(48 + value % 10));
		return this;
	}

	/// <summary>
	/// Prints a double quote followed by uppercase hex digits, so 255 gives "FF" after the quote
	/// and 0 gives 0. The do-while guarantees at least one digit.
	/// </summary>
	internal DocumentPrinter AppendQuotedHex(int value)
	{
		byte b = 0;
		byte[] array = new byte[22];
		AppendChar('"');
		do
		{
			array[b] = (byte)(value % 16);
			value /= 16;
			b++;
		}
		while (value != 0);
		AppendDigits(array, b);
		return this;
	}

	/// <summary>
	/// Builds a roman numeral from a fixed table string. The string alternates numeral letters and
	/// divisor digits, and each digit turns a unit into the next smaller one. Starting from a unit
	/// of 1000, it prints the current letter while the value covers the unit. A value that comes to
	/// 0 or below ends the loop, so 0 prints nothing. Characters are read through symbolTable's
	/// first character, which for printable codes is the character itself.
	/// </summary>
	internal DocumentPrinter AppendRoman(int value)
	{
		string text = StringTable5.Lookup(-843652634);
		int index = 0;
		int unit = 1000;
		while (true)
		{
			while (value >= unit)
			{
				AppendChar(symbolTable[(int)text[index]][0]);
				value -= unit;
			}
			if (value <= 0)
			{
				return this;
			}
			// A digit of '2' means the smaller letter sits two steps down, so the divisor is
			// applied twice to get the subtractive step. If value + step still reaches the unit,
			// that smaller letter is printed as a prefix and the step is added back.
			int next = index + 2;
			int step = unit / (symbolTable[(int)text[next - 1]][0] - 48);
			if (symbolTable[(int)text[next - 1]][0] == '2')
			{
				next += 2;
				step /= symbolTable[(int)text[next - 1]][0] - 48;
			}
			if (value + step >= unit)
			{
				AppendChar(symbolTable[(int)text[next]][0]);
				value += step;
			}
			else
			{
				// Otherwise it moves to the next letter and divides the unit by its digit,
				// subtracting 48 to turn the digit character into a number.
				index += 2;
				unit /= symbolTable[(int)text[index - 1]][0] - 48;
			}
		}
	}

	/// <summary>
	/// Reads one line after flushing any prompt. End of input is reported through
	/// emitter.ThrowError. The line is trimmed of trailing spaces and then echoed through the print
	/// machinery, so the log gets a copy of the reply.
	/// </summary>
	private ByteString ReadTerminalLine()
	{
		output.GetWriter().Flush();
		ByteString line = ReadInputLine(input.GetReader(), true);
		if (line == null)
		{
			emitter.ThrowError(StringTable5.Lookup(-843652622));
		}
		// Only trailing spaces are removed; leading spaces and other whitespace stay in the
		// returned line.
		line = line.TrimEnd(' ');
		// True when either the reader or the writer is not the process console. In that case the
		// echo uses the current mode unchanged.
		bool redirected = (input.GetReader() != Console.In || output.GetWriter() != Console.Out) ? true : false;
		terminalColumn = 0;
		// With the console on both ends, the mode is lowered by one for the echo and raised again
		// afterwards. The two steps must stay paired or dnbi is left shifted.
		if (!redirected)
		{
			emitter.dnbi--;
		}
		AppendText(line.ToString());
		FlushSection();
		if (!redirected)
		{
			emitter.dnbi++;
		}
		return line;
	}

	internal ByteString PromptLine(string prompt)
	{
		return AppendText(prompt).ReadTerminalLine();
	}

	/// <summary>
	/// Opens a capture: pushes a new HeaderNode and starts a fresh buffer. Without a node list
	/// nothing happens, captureText stays null and EndCapture does nothing. A second call before
	/// EndCapture drops the earlier text.
	/// </summary>
	internal void BeginCapture()
	{
		if (nodes != null)
		{
			nodes.Add(new HeaderNode());
			captureText = new StringBuilder();
		}
	}

	internal void AddItemToNode(string item)
	{
		if (TopNode() != null)
		{
			TopNode().dhcu().Add(item);
		}
	}

	/// <summary>
	/// Hands the captured text to the top node and clears the buffer. It assumes TopNode() still
	/// returns the HeaderNode that BeginCapture pushed.
	/// </summary>
	internal void EndCapture()
	{
		if (captureText != null)
		{
			TopNode().hawp(captureText.ToString());
		}
		captureText = null;
	}

	/// <summary>
	/// Prints a 16.16 fixed-point value, where 65536 stands for 1.0. It prints the integer part, a
	/// point, and fraction digits until the remaining precision is used up. For 98304 it prints
	/// "1." and then computes value = 10·32768+5 = 327685, giving digit 5 and remainder 50. Since
	/// 50 is not above delta 100, the output stops at "1.5".
	/// </summary>
	internal DocumentPrinter AppendFixed(int value)
	{
		if (value < 0)
		{
			AppendChar('-');
			value = -value;
		}
		AppendInt(value / 65536).AppendChar('.');
		// The +5 rounds the last printed digit, and the loop always prints at least one fraction
		// digit, so 65536 prints as "1.0".
		value = 10 * (value % 65536) + 5;
		int delta = 10;
		do
		{
			// Applies only once delta has passed 65536, at the fifth digit. For value 1 the loop
			// prints "0.0000", reaches 150000 with delta 100000, adds -17232 to get 132768 and
			// prints '2', giving "0.00002".
			if (delta > 65536)
			{
				value += -17232;
			}
			AppendChar((char)(48 + value / 65536));
			value = 10 * (value % 65536);
			delta *= 10;
		}
		while (value > delta);
		return this;
	}

	internal void WriteNodes<T>(List<T> items) where T : Node2
	{
		foreach (T item in items)
		{
			WriteNode(item);
		}
	}

	/// <summary>
	/// Prints a one-line summary of a node. Box-like kinds print a fixed text, a rule prints '|'
	/// and glue prints a space. Ligature and discretionary nodes recurse into their child lists.
	/// Char nodes print their symbol. Kinds not listed (kern, penalty and others) print nothing.
	/// </summary>
	internal void WriteNode(Node2 node)
	{
		switch (node.fach())
		{
		case NodeKind4.HList:
		case NodeKind4.VList:
		case NodeKind4.Insert:
		case NodeKind4.Mark:
		case NodeKind4.Adjust:
		case NodeKind4.Whatsit:
		case NodeKind4.Unset:
			AppendText(StringTable5.Lookup(-844755680));
			break;
		case NodeKind4.Rule:
			AppendChar('|');
			break;
		case NodeKind4.Glue:
			// Glue prints a space unless its Target is the shared Spacing2.eddg instance; this is
			// a reference comparison, not a value comparison.
			if (!ReferenceEquals(((NestedLevel)(object)node).Target, Spacing2.eddg))
			{
				AppendChar(' ');
			}
			break;
		case NodeKind4.Math:
			if ((int)((MarkerItem)(object)node).fogy >= 4)
			{
				AppendText(StringTable5.Lookup(-844755680));
			}
			else
			{
				AppendChar('$');
			}
			break;
		case NodeKind4.Ligature:
			WriteNodes(((ArrayNode2)(object)node).flup);
			break;
		case NodeKind4.Discretionary:
		{
			Block3 block = (Block3)(object)node;
			WriteNodes(block.aiif);
			WriteNodes(block.aiig);
			break;
		}
		case NodeKind4.Char:
		{
			CharCell cell = (CharCell)(object)node;
			// A style prefix prints only when the index differs from lastStyle. Indices outside
			// 0–150 print '*'. Either form is followed by a space, and lastStyle is then updated,
			// so a run of same-style characters shows the style once.
			if (cell.Index != lastStyle)
			{
				if (cell.Index < 0 || cell.Index > 150)
				{
					AppendChar('*');
				}
				else
				{
					AppendPrefixed(emitter.GetStringAt(cell.Index));
				}
				AppendChar(' ');
				lastStyle = cell.Index;
			}
			AppendEncoded(cell.Symbol);
			break;
		}
		}
	}

	/// <summary>
	/// Always prints the style, then a space, then the encoded symbol, and leaves lastStyle
	/// unchanged, unlike WriteNode.
	/// </summary>
	internal DocumentPrinter WriteVariable(CharCell cell)
	{
		if (cell.Index < 0 || cell.Index > 150)
		{
			AppendChar('*');
		}
		else
		{
			AppendPrefixed(emitter.GetStringAt(cell.Index));
		}
		AppendChar(' ').AppendEncoded(cell.Symbol);
		return this;
	}

	/// <summary>
	/// Prints an int list inside braces, limited to roughly 69 printed characters before the
	/// truncation marker.
	/// </summary>
	internal DocumentPrinter WriteBracedList(List<int> codes)
	{
		AppendChar('{');
		WriteIntList(codes, -1, 69);
		AppendChar('}');
		return this;
	}

	internal void WriteTree(List<Node2> items, string prefix)
	{
		WriteTreeLevel(items, 0, prefix);
	}

	/// <summary>
	/// Prints one level of a node tree, one item per line behind prefix. Containers recurse with a
	/// longer prefix. Past maxDepth a non-empty list is replaced by a fixed marker. With maxItems 5
	/// and seven items, five lines print, then a sixth line gets the prefix and the truncation
	/// marker.
	/// </summary>
	private void WriteTreeLevel(List<Node2> items, int depth, string prefix)
	{
		// Uses depth > maxDepth, so depth == maxDepth still prints. An empty list at any depth
		// prints nothing.
		if (depth > maxDepth && items.Count > 0)
		{
			AppendText(StringTable5.Lookup(-843652705));
			return;
		}
		for (int i = 0; i < items.Count; i++)
		{
			FlushSection().AppendText(prefix);
			// The prefix has already been written for this line, so the truncation marker appears
			// indented like an item.
			if (i + 1 > maxItems)
			{
				AppendText(StringTable5.Lookup(-843652699));
				break;
			}
			switch (items[i].fach())
			{
			case NodeKind4.HList:
			case NodeKind4.VList:
			case NodeKind4.Unset:
				// Each node prints its own line through its own method. Boxes recurse into their
				// children only when __n944e6cbc7d74352dcd7d20b4() returns null.
				items[i].__n9c43a12c17325f8d2be4e089(this);
				if (((BlockNode3)(object)items[i]).__n944e6cbc7d74352dcd7d20b4() == null)
				{
					WriteTreeLevel(((BlockNode3)(object)items[i]).agby(), depth + 1, prefix + StringTable5.Lookup(-844757322));
				}
				break;
			case NodeKind4.Rule:
				items[i].__n9c43a12c17325f8d2be4e089(this);
				break;
			case NodeKind4.Insert:
				items[i].__n9c43a12c17325f8d2be4e089(this);
				WriteTreeLevel(((ContextRef)(object)items[i]).GetChildren(), depth + 1, prefix + StringTable5.Lookup(-844757322));
				break;
			case NodeKind4.Whatsit:
				items[i].__n9c43a12c17325f8d2be4e089(this);
				break;
			case NodeKind4.Glue:
			{
				items[i].__n9c43a12c17325f8d2be4e089(this);
				NestedLevel level = (NestedLevel)(object)items[i];
				// Glue shows its child only when Level is at least 100. The child is wrapped in a
				// one-element list so it gets the same depth and item limits.
				if (level.Level >= 100)
				{
					List<Node2> list = new List<Node2>();
					list.Add(level.Child);
					WriteTreeLevel(list, depth + 1, prefix + StringTable5.Lookup(-844757322));
				}
				break;
			}
			case NodeKind4.Kern:
				items[i].__n9c43a12c17325f8d2be4e089(this);
				break;
			case NodeKind4.Math:
				items[i].__n9c43a12c17325f8d2be4e089(this);
				break;
			case NodeKind4.Ligature:
				items[i].__n9c43a12c17325f8d2be4e089(this);
				break;
			case NodeKind4.Penalty:
				items[i].__n9c43a12c17325f8d2be4e089(this);
				break;
			case NodeKind4.Discretionary:
				items[i].__n9c43a12c17325f8d2be4e089(this);
				// A discretionary prints two child lists with different prefix extensions, so the
				// two branches can be told apart in the output.
				WriteTreeLevel(((Block3)(object)items[i]).aiif, depth + 1, prefix + StringTable5.Lookup(-844757322));
				WriteTreeLevel(((Block3)(object)items[i]).aiig, depth + 1, prefix + StringTable5.Lookup(-844871914));
				break;
			case NodeKind4.Mark:
				items[i].__n9c43a12c17325f8d2be4e089(this);
				break;
			case NodeKind4.Adjust:
				items[i].__n9c43a12c17325f8d2be4e089(this);
				WriteTreeLevel(((ElementContainer)(object)items[i]).GetChildren(), depth + 1, prefix + StringTable5.Lookup(-844757322));
				break;
			case NodeKind4.Style:
				items[i].__n9c43a12c17325f8d2be4e089(this);
				break;
			case NodeKind4.Choice:
				items[i].__n9c43a12c17325f8d2be4e089(this);
				break;
			// These math kinds print themselves and take over recursion, so WriteAttributes
			// receives the current depth and prefix.
			case NodeKind4.Ord:
			case NodeKind4.Op:
			case NodeKind4.Bin:
			case NodeKind4.Rel:
			case NodeKind4.Open:
			case NodeKind4.Close:
			case NodeKind4.Punct:
			case NodeKind4.Inner:
			case NodeKind4.Radical:
			case NodeKind4.Under:
			case NodeKind4.Over:
			case NodeKind4.Accent:
			case NodeKind4.VCenter:
			case NodeKind4.Left:
			case NodeKind4.Right:
				((TagNode)(object)items[i]).WriteAttributes(this, depth, prefix);
				break;
			case NodeKind4.Fraction:
				((LayoutNode3)(object)items[i]).WriteAttributes(this, depth, prefix);
				break;
			case NodeKind4.Char:
				items[i].__n9c43a12c17325f8d2be4e089(this);
				break;
			// Kinds with no case get one fixed line instead of being skipped.
			default:
				AppendText(StringTable5.Lookup(-843652694));
				break;
			}
		}
	}

	internal void WriteTree(BlockNode3 block)
	{
		WriteTree(block.agby(), string.Empty);
	}

	/// <summary>
	/// Loads depth and item limits from the emitter, prints the tree from depth 0 with an empty
	/// prefix, and ends the last line. A non-positive item limit becomes 5, so at least five items
	/// show per level.
	/// </summary>
	internal void Render(List<Node2> items)
	{
		maxDepth = emitter.dnfg();
		maxItems = emitter.dnff();
		if (maxItems <= 0)
		{
			maxItems = 5;
		}
		WriteTree(items, string.Empty);
		FlushSection();
	}

	/// <summary>
	/// Wraps a single block in a list so it prints as the root line, with its children below.
	/// </summary>
	internal void Render(BlockNode3 block)
	{
		List<Node2> list = new List<Node2>();
		list.Add((Node2)block);
		Render(list);
	}

	/// <summary>
	/// Prints "{label name=value}" for an assignment. Output goes between emitter.SaveOutputMode
	/// and RestoreOutputMode(false), and both exits call RestoreOutputMode, so any new early return
	/// must too. A null source prints "{label ?}".
	/// </summary>
	internal void WriteAssignment(AssignmentSource source, string label)
	{
		emitter.SaveOutputMode();
		AppendChar('{').AppendText(label).AppendChar(' ');
		if (source == null)
		{
			AppendChar('?');
			AppendChar('}');
			emitter.RestoreOutputMode(false);
			return;
		}
		// TokenList uses a fixed prefix and number. CodeList and kinds ordered below TokenList go
		// through AppendOpcode, which prints the kind's name and then amuc(). Other kinds print
		// '?'.
		ChangeKind kind = source.amub();
		if (kind != ChangeKind.TokenList)
		{
			if (kind == ChangeKind.CodeList)
			{
				AppendOpcode(TokenKind3.ToksRegister, source);
			}
			else if (kind < ChangeKind.TokenList)
			{
				AppendOpcode(TokenKind3.Register, source);
			}
			else
			{
				AppendChar('?');
			}
		}
		else
		{
			AppendPrefixed(StringTable5.Lookup(-844985012)).AppendInt(source.amuc());
		}
		AppendChar('=');
		// Chooses the value form by kind. Integers print as decimal, dimensions as fixed-point
		// plus a unit text, glue and mu-glue through the spacing's Apply with different unit
		// texts, and code lists as an int list. Unknown kinds print '?'.
		switch (source.amub())
		{
		default:
			AppendChar('?');
			break;
		case ChangeKind.Integer:
			AppendInt(((IndexedMarker)(object)source.amuh()).GetValue());
			break;
		case ChangeKind.Dimension:
			AppendFixed(((IndexedMarker)(object)source.amuh()).GetValue()).AppendText(StringTable5.Lookup(-844752525));
			break;
		case ChangeKind.Glue:
			((EdgeRecord)(object)source.amuh()).gvrn().Apply(this, StringTable5.Lookup(-844752525));
			break;
		case ChangeKind.MuGlue:
			((EdgeRecord)(object)source.amuh()).gvrn().Apply(this, StringTable5.Lookup(-844880773));
			break;
		case ChangeKind.TokenList:
		{
			BlockNode3 block = ((BlockValue)(object)source.amuh()).fxbc();
			if (block == null)
			{
				AppendText(StringTable5.Lookup(-844379362));
				break;
			}
			// Limits the tree to one line. maxDepth and maxItems stay at 0 and 1 afterwards, until
			// Render or another caller sets them again.
			maxDepth = 0;
			maxItems = 1;
			IndentedElement wrapper = new IndentedElement();
			wrapper.agby().Add((Node2)block);
			WriteTree((BlockNode3)wrapper);
			break;
		}
		// A null list prints nothing after '='.
		case ChangeKind.CodeList:
		{
			List<int> list = ((EbzCell)(object)source.amuh()).bgdj();
			if (list != null)
			{
				WriteIntList(list, -1, 32);
			}
			break;
		}
		}
		AppendChar('}');
		emitter.RestoreOutputMode(false);
	}

	/// <summary>
	/// These four helpers turn a code into a name with different lookups; all but AppendCode add
	/// the emitter's prefix character.
	/// </summary>
	internal DocumentPrinter AppendCode(int code)
	{
		return AppendText(awc.amsd(code));
	}

	internal DocumentPrinter AppendNumericName(int code)
	{
		return AppendPrefixed(Mode3.dhxr(code));
	}

	internal DocumentPrinter AppendRegister(int code)
	{
		return AppendPrefixed(emitter.GetSourceString(code));
	}

	internal DocumentPrinter AppendSlot(int code)
	{
		return AppendPrefixed(emitter.GetSourceName(code));
	}

	/// <summary>
	/// Prints "name=value" for an entry in the emitter's table, with the branch chosen by where
	/// index falls among ascending ReadKey boundaries. Everything below ReadKey1 and everything
	/// from ReadKey59 up prints '?'. Each region subtracts its own starting key to get a local
	/// number, so key21 + 3 prints as a fixed name followed by 3.
	/// </summary>
	internal DocumentPrinter AppendOperand(int index)
	{
		if (index < emitter.ReadKey1())
		{
			return AppendChar('?');
		}
		CellValue2 cell = emitter.GetCell(index);
		// Control-sequence region: the entry's symbol, '=', then its opcode name, with the index
		// list passed along when the entry is an IndexedSelection.
		if (index < emitter.ReadKey20())
		{
			ControlReference reference = (ControlReference)(object)cell;
			List<int> list = null;
			if (reference is IndexedSelection)
			{
				list = ((IndexedSelection)(object)reference).GetIndices();
			}
			AppendSymbolAt(index).AppendChar('=').AppendOpcode(reference.epwi(), reference.GetArgumentValue(), list);
			// Call-type entries also print ':' and their body, limited to roughly 32 printed
			// characters.
			if (cell.epwi() >= TokenKind3.Call)
			{
				AppendChar(':').WriteIntList(((IndexedSelection)(object)reference).GetIndices(), -1, 32);
			}
			return this;
		}
		// Spacing region [ReadKey20, ReadKey23): each entry holds a Spacing2 and prints through
		// Apply with a unit text.
		if (index < emitter.ReadKey23())
		{
			Spacing2 spacing = ((EdgeRecord)(object)cell).gvrn();
			// In [ReadKey20, ReadKey21) the unit switches at ReadKey20 + 15, so offsets 0–14 use
			// one unit text and higher offsets the other.
			if (index < emitter.ReadKey21())
			{
				AppendNumericName(index - emitter.ReadKey20()).AppendChar('=');
				spacing.Apply(this, (index >= emitter.ReadKey20() + 15) ? StringTable5.Lookup(-844880773) : StringTable5.Lookup(-844752525));
				return this;
			}
			// The region [ReadKey21, ReadKey22) uses one fixed name plus the local number; the
			// rest, up to ReadKey23, uses another.
			if (index < emitter.ReadKey22())
			{
				AppendPrefixed(StringTable5.Lookup(-843660505)).AppendInt(index - emitter.ReadKey21()).AppendChar('=');
				spacing.Apply(this, StringTable5.Lookup(-844752525));
				return this;
			}
			AppendPrefixed(StringTable5.Lookup(-843652543)).AppendInt(index - emitter.ReadKey22()).AppendChar('=');
			spacing.Apply(this, StringTable5.Lookup(-844880773));
			return this;
		}
		// The region [ReadKey23, ReadKey54) holds several sub-ranges with different value types,
		// checked in the order below. The exact key ReadKey24 and the range [ReadKey40, ReadKey45)
		// are tested before the plain upper-bound checks.
		if (index < emitter.ReadKey54())
		{
			// Prints 0 when GetAbezAt() is null, otherwise its ehtv() value.
			if (index == emitter.ReadKey24())
			{
				AppendPrefixed(StringTable5.Lookup(-843652524)).AppendChar('=');
				if (emitter.GetAbezAt() == null)
				{
					return AppendChar('0');
				}
				return AppendInt(emitter.GetAbezAt().ehtv());
			}
			// A null state prints 0. Otherwise the first two entries of ehtw() print, and a
			// trailing marker is added when the first exceeds 1.
			if (index >= emitter.ReadKey40() && index < emitter.ReadKey45())
			{
				AppendOpcode(TokenKind3.SetShape, index, null).AppendChar('=');
				CodeTable2 table = ((StateHolder)(object)emitter.GetCell(index)).GetState();
				if (table == null)
				{
					return AppendChar('0');
				}
				AppendInt(table.ehtw()[0]).AppendChar(' ').AppendInt(table.ehtw()[1]);
				if (table.ehtw()[0] > 1)
				{
					AppendPrefixed(StringTable5.Lookup(-843652507));
				}
				return this;
			}
			// Entries below ReadKey39 print their name through AppendOpcode and their list up to
			// roughly 32 characters. A null cell prints just the name and '='.
			if (index < emitter.ReadKey39())
			{
				AppendOpcode(TokenKind3.AssignToks, index, null).AppendChar('=');
				if (cell != null)
				{
					WriteIntList(((EbzCell)(object)cell).bgdj(), -1, 32);
				}
				return this;
			}
			// The register range from ReadKey39 uses a fixed name plus offset. A null cell leaves
			// the value empty.
			if (index < emitter.ReadKey46())
			{
				AppendPrefixed(StringTable5.Lookup(-843652502)).AppendInt(index - emitter.ReadKey39()).AppendChar('=');
				if (cell != null)
				{
					WriteIntList(((EbzCell)(object)cell).bgdj(), -1, 32);
				}
				return this;
			}
			// Box registers print a fixed text when empty, otherwise the box tree at depth 0 with
			// one item. As in WriteAssignment, this leaves maxDepth and maxItems changed.
			if (index < emitter.ReadKey47())
			{
				AppendPrefixed(StringTable5.Lookup(-844985012)).AppendInt(index - emitter.ReadKey46()).AppendChar('=');
				if (cell == null)
				{
					return AppendText(StringTable5.Lookup(-844379362));
				}
				maxDepth = 0;
				maxItems = 1;
				WriteTree(((BlockValue)(object)cell).fxbc());
				return this;
			}
			// Style slots print their style name from the cell's value. A null cell uses style 0.
			// The exact key ReadKey47 has a fixed name, and from ReadKey48 the offset picks one of
			// three names in blocks of 16: offset 20 prints the second name with 4.
			if (index < emitter.ReadKey49())
			{
				int styleIndex = cell != null ? ((IndexedMarker)(object)cell).GetValue() : 0;
				if (index == emitter.ReadKey47())
				{
					AppendText(StringTable5.Lookup(-843652481));
				}
				else if (index < emitter.ReadKey48() + 16)
				{
					AppendPrefixed(StringTable5.Lookup(-843652596)).AppendInt(index - emitter.ReadKey48());
				}
				else if (index < emitter.ReadKey48() + 32)
				{
					AppendPrefixed(StringTable5.Lookup(-843652579)).AppendInt(index - emitter.ReadKey48() - 16);
				}
				else
				{
					AppendPrefixed(StringTable5.Lookup(-843652564)).AppendInt(index - emitter.ReadKey48() - 32);
				}
				AppendChar('=').AppendPrefixed(emitter.GetStringAt(styleIndex));
				return this;
			}
			// Code tables from ReadKey49 to ReadKey54 each have a fixed name plus offset and print
			// the cell's integer. This branch does not check the cell for null.
			if (index < emitter.ReadKey50())
			{
				AppendPrefixed(StringTable5.Lookup(-843652411)).AppendInt(index - emitter.ReadKey49());
			}
			else if (index < emitter.ReadKey51())
			{
				AppendPrefixed(StringTable5.Lookup(-843652393)).AppendInt(index - emitter.ReadKey50());
			}
			else if (index < emitter.ReadKey52())
			{
				AppendPrefixed(StringTable5.Lookup(-843652390)).AppendInt(index - emitter.ReadKey51());
			}
			else if (index < emitter.ReadKey53())
			{
				AppendPrefixed(StringTable5.Lookup(-843652371)).AppendInt(index - emitter.ReadKey52());
			}
			else
			{
				AppendPrefixed(StringTable5.Lookup(-843652368)).AppendInt(index - emitter.ReadKey53());
			}
			AppendChar('=').AppendInt(((IndexedMarker)(object)cell).GetValue());
			return this;
		}
		// Integer region up to ReadKey57: named entries below ReadKey55, then two numbered ranges.
		// A null cell prints 0.
		if (index < emitter.ReadKey57())
		{
			int value = cell != null ? ((IndexedMarker)(object)cell).GetValue() : 0;
			if (index < emitter.ReadKey55())
			{
				AppendRegister(index - emitter.ReadKey54());
			}
			else if (index < emitter.ReadKey56())
			{
				AppendPrefixed(StringTable5.Lookup(-844727890)).AppendInt(index - emitter.ReadKey55());
			}
			else
			{
				AppendPrefixed(StringTable5.Lookup(-843652479)).AppendInt(index - emitter.ReadKey56());
			}
			AppendChar('=').AppendInt(value);
			return this;
		}
		// Dimension region up to ReadKey59: the value prints as fixed-point followed by a unit
		// text, and a null cell prints as 0.
		if (index < emitter.ReadKey59())
		{
			int value = cell != null ? ((IndexedMarker)(object)cell).GetValue() : 0;
			if (index < emitter.ReadKey58())
			{
				AppendSlot(index - emitter.ReadKey57());
			}
			else
			{
				AppendPrefixed(StringTable5.Lookup(-843652461)).AppendInt(index - emitter.ReadKey58());
			}
			AppendChar('=').AppendFixed(value).AppendText(StringTable5.Lookup(-844752525));
			return this;
		}
		// Indices at ReadKey59 or above fall through to '?'.
		return AppendChar('?');
	}

	/// <summary>
	/// Prints a control-sequence reference by index. It prints single-character names for
	/// [ReadKey2, ReadKey4), plain characters for [ReadKey1, ReadKey2) and stored names below
	/// ReadKey19. The other cases print fixed texts: the exact index ReadKey3, indices below
	/// ReadKey1, indices at ReadKey19 or above, and entries with no GetSgAt value. Multi-character
	/// names end with a space.
	/// </summary>
	internal DocumentPrinter AppendCharacter(int index)
	{
		if (index < emitter.ReadKey4())
		{
			if (index >= emitter.ReadKey2())
			{
				if (index == emitter.ReadKey3())
				{
					return AppendPrefixed(StringTable5.Lookup(-843652286)).AppendPrefixed(StringTable5.Lookup(-843652267));
				}
				// A single-character name is followed by a space only when the emitter classes
				// that character as a Letter, so it stays apart from whatever follows.
				AppendPrefixed((char)(index - emitter.ReadKey2()));
				if (emitter.GetGgxFromKey(index - emitter.ReadKey2()) == TokenKind3.Letter)
				{
					AppendChar(' ');
				}
				return this;
			}
			// Indices below ReadKey1 print a fixed text, as do those at ReadKey19 and above.
			if (index < emitter.ReadKey1())
			{
				return AppendPrefixed(StringTable5.Lookup(-843652441));
			}
			return AppendEncoded((char)(index - emitter.ReadKey1()));
		}
		// Names in [ReadKey4, ReadKey19) print from the emitter's string table. A missing GetSgAt
		// entry prints a separate fixed text.
		if (index >= emitter.ReadKey19())
		{
			return AppendPrefixed(StringTable5.Lookup(-843652441));
		}
		if (emitter.GetSgAt(index) == null)
		{
			return AppendPrefixed(StringTable5.Lookup(-843652427));
		}
		return AppendPrefixed(emitter.TryGetStringById(index)).AppendChar(' ');
	}

	/// <summary>
	/// Returns the same classification as AppendCharacter as a string. Differences: no trailing
	/// spaces, and the plain-character range is not encoded through symbolTable.
	/// </summary>
	internal string FormatToken(int index)
	{
		if (index < emitter.ReadKey4())
		{
			if (index >= emitter.ReadKey2())
			{
				if (index == emitter.ReadKey3())
				{
					return PrefixText(StringTable5.Lookup(-843652286)) + PrefixText(StringTable5.Lookup(-843652267));
				}
				return PrefixText(new string((char)(index - emitter.ReadKey2()), 1));
			}
			if (index < emitter.ReadKey1())
			{
				return PrefixText(StringTable5.Lookup(-843652441));
			}
			return PrefixText(new string((char)(index - emitter.ReadKey1()), 1));
		}
		if (index >= emitter.ReadKey19())
		{
			return PrefixText(StringTable5.Lookup(-843652441));
		}
		if (emitter.GetSgAt(index) == null)
		{
			return PrefixText(StringTable5.Lookup(-843652427));
		}
		return PrefixText(emitter.TryGetStringById(index));
	}

	/// <summary>
	/// Shorter form of AppendCharacter with no bounds or missing-entry checks and no trailing
	/// spaces. Any index at ReadKey4 or above goes straight to TryGetStringById.
	/// </summary>
	internal DocumentPrinter AppendSymbolAt(int index)
	{
		if (index < emitter.ReadKey4())
		{
			if (index < emitter.ReadKey2())
			{
				return AppendEncoded((char)(index - emitter.ReadKey1()));
			}
			if (index < emitter.ReadKey3())
			{
				return AppendPrefixed((char)(index - emitter.ReadKey2()));
			}
			return AppendPrefixed(StringTable5.Lookup(-843652286)).AppendPrefixed(StringTable5.Lookup(-843652267));
		}
		return AppendPrefixed(emitter.TryGetStringById(index));
	}

	/// <summary>
	/// Describes the emitter's current frame: a name for the frame kind, then a fixed text, the
	/// depth and ')'. A non-zero journal value adds one of two texts chosen by leaving, plus the
	/// value. Bottom prints only its name and returns early. Frame kinds not listed print only the
	/// suffix.
	/// </summary>
	internal DocumentPrinter AppendKind(bool leaving)
	{
		Frame frame = emitter.GetCurrentFrame();
		switch (frame)
		{
		// Returns before the depth suffix, so the bottom frame never shows a depth.
		case Frame.Bottom:
			AppendText(StringTable5.Lookup(-843652251));
			return this;
		case Frame.Simple:
		case Frame.SemiSimple:
			if (frame == Frame.SemiSimple)
			{
				AppendText(StringTable5.Lookup(-843652238));
			}
			AppendText(StringTable5.Lookup(-843652346));
			break;
		case Frame.HBox:
		case Frame.AdjustedHBox:
			if (frame == Frame.AdjustedHBox)
			{
				AppendText(StringTable5.Lookup(-843652343));
			}
			AppendText(StringTable5.Lookup(-843652327));
			break;
		case Frame.VBox:
			AppendText(StringTable5.Lookup(-843660758));
			break;
		case Frame.VTop:
			AppendText(StringTable5.Lookup(-843652306));
			break;
		case Frame.Align:
		case Frame.NoAlign:
			if (frame == Frame.NoAlign)
			{
				AppendText(StringTable5.Lookup(-843652301));
			}
			AppendText(StringTable5.Lookup(-845002977));
			break;
		case Frame.Output:
			AppendText(StringTable5.Lookup(-844873421));
			break;
		case Frame.Disc:
			AppendText(StringTable5.Lookup(-844988881));
			break;
		case Frame.Insert:
			AppendText(StringTable5.Lookup(-843661073));
			break;
		case Frame.VCenter:
			AppendText(StringTable5.Lookup(-843661200));
			break;
		case Frame.Math:
		case Frame.MathChoice:
		case Frame.MathShift:
		case Frame.MathLeft:
			AppendText(StringTable5.Lookup(-844942686));
			switch (frame)
			{
			case Frame.MathChoice:
				AppendText(StringTable5.Lookup(-843652295));
				break;
			case Frame.MathShift:
				AppendText(StringTable5.Lookup(-843652149));
				break;
			case Frame.MathLeft:
				AppendText(StringTable5.Lookup(-843652130));
				break;
			}
			break;
		}
		AppendText(StringTable5.Lookup(-843652126)).AppendInt(emitter.GetDepth()).AppendChar(')');
		// Only a non-zero value adds the entering/leaving note.
		int num = emitter.GetJournalValue(-1);
		if (num != 0)
		{
			AppendText(leaving ? StringTable5.Lookup(-843652211) : StringTable5.Lookup(-843652099)).AppendInt(num);
		}
		return this;
	}

	/// <summary>
	/// Prints nothing for 0; any other offset gets a fixed text and the signed number.
	/// </summary>
	internal DocumentPrinter AppendOffset(int offset)
	{
		if (offset != 0)
		{
			AppendText(StringTable5.Lookup(-843652187)).AppendInt(offset);
		}
		return this;
	}

	/// <summary>
	/// Prints a packed token list. Each code of 4095 or more refers to entry code − 4095. Smaller
	/// codes pack category·256 + character: 353 is category 1 with 'a'. Printing stops once
	/// charCount reaches limit. Leftover codes then get a trailing marker. markAt, if it matches an
	/// index, marks the wrap point there.
	/// </summary>
	internal void WriteIntList(List<int> codes, int markAt, int limit)
	{
		if (codes == null)
		{
			return;
		}
		char matchChar = '#';
		int counter = 48;
		// charCount is reset here, so limit counts printed characters in this call only, in every
		// print mode, NoPrint included.
		charCount = 0;
		int i;
		for (i = 0; i < codes.Count && charCount < limit; i++)
		{
			int code = codes[i];
			// Marks the wrap split just before printing the code at markAt.
			if (i == markAt)
			{
				MarkWrapStart();
			}
			// AppendCharacter prints the name with its own trailing space.
			if (code >= 4095)
			{
				AppendCharacter(code - 4095);
				continue;
			}
			// code % 256 gives the character and code / 256 the category, so 0x0641 gives 'A' in
			// category 6, which prints "AA".
			char c = (char)(code % 256);
			switch (code / 256)
			{
			default:
				AppendPrefixed(StringTable5.Lookup(-843652163));
				break;
			case 1:
			case 2:
			case 3:
			case 4:
			case 7:
			case 8:
			case 10:
			case 11:
			case 12:
				AppendEncoded(c);
				break;
			// Category 6 prints the character twice.
			case 6:
				AppendEncoded(c).AppendEncoded(c);
				break;
			// Category 5 prints the current match character and a digit for c. A c above 9 prints
			// '!' and ends the whole list at once, skipping the trailing marker.
			case 5:
				AppendEncoded(matchChar);
				if (c > '\t')
				{
					AppendChar('!');
					return;
				}
				AppendChar((char)(c + 48));
				break;
			// Category 13 makes c the new match character and prints it with the next counter
			// digit, starting at '1'. Once the counter passes '9' it prints ':' and the list ends
			// without the trailing marker.
			case 13:
				matchChar = c;
				AppendEncoded(c);
				counter++;
				AppendChar((char)counter);
				if (counter > 57)
				{
					return;
				}
				break;
			// Category 14 prints a fixed text only for character 0 and nothing otherwise.
			case 14:
				if (c == '\0')
				{
					AppendText(StringTable5.Lookup(-845062988));
				}
				break;
			}
		}
		// Loop ended because the limit was reached while codes remained.
		if (i < codes.Count)
		{
			AppendPrefixed(StringTable5.Lookup(-843652507));
		}
	}

	/// <summary>
	/// Prints a whole list; the limit of 10000000 characters is never reached in practice.
	/// </summary>
	internal void WriteIntList(List<int> codes)
	{
		if (codes != null)
		{
			WriteIntList(codes, -1, 10000000);
		}
	}

	/// <summary>
	/// Appends the symbolTable form of code without the prefix character; code must be a key in
	/// 0–255.
	/// </summary>
	private void AppendWithSymbol(string text, int code)
	{
		AppendText(text).AppendText(symbolTable[code]);
	}

	/// <summary>
	/// Accepts only ToksRegister and Register and throws ArgumentException for any other kind. The
	/// register name comes from the source's kind value, and the number from amuc().
	/// </summary>
	internal DocumentPrinter AppendOpcode(TokenKind3 kind, AssignmentSource source)
	{
		if (kind != TokenKind3.ToksRegister && kind != TokenKind3.Register)
		{
			throw new ArgumentException(StringTable5.Lookup(-843649982));
		}
		return AppendOpcode(kind, (int)source.amub(), null).AppendInt(source.amuc());
	}

	/// <summary>
	/// Tokens with a Tag print as register assignments; otherwise the kind, character and code list
	/// choose the name.
	/// </summary>
	internal DocumentPrinter AppendInstruction(SourceParser.TokenState token)
	{
		if (token.Tag != null)
		{
			return AppendOpcode(token.Kind, token.Tag);
		}
		return AppendOpcode(token.Kind, (int)token.Character, token.Codes);
	}

	/// <summary>
	/// Maps a token kind and its value to a printed name. Most kinds print a fixed prefixed name.
	/// Value picks among variants: 0 versus non-zero, 1 versus other, or a switch on value. Values
	/// with no case and no default print nothing. Unknown kinds print a fixed text.
	/// </summary>
	internal DocumentPrinter AppendOpcode(TokenKind3 kind, int value, List<int> codes)
	{
		switch (kind)
		{
		// Character-category kinds print a category name followed by the character's symbolTable
		// form.
		case TokenKind3.LeftBrace:
			AppendWithSymbol(StringTable5.Lookup(-843649936), value);
			break;
		case TokenKind3.RightBrace:
			AppendWithSymbol(StringTable5.Lookup(-843650029), value);
			break;
		case TokenKind3.MathShift:
			AppendWithSymbol(StringTable5.Lookup(-843650008), value);
			break;
		case TokenKind3.MacParam:
			AppendWithSymbol(StringTable5.Lookup(-843649844), value);
			break;
		case TokenKind3.SupMark:
			AppendWithSymbol(StringTable5.Lookup(-843649813), value);
			break;
		case TokenKind3.SubMark:
			AppendWithSymbol(StringTable5.Lookup(-843649906), value);
			break;
		case TokenKind3.EndV:
			AppendText(StringTable5.Lookup(-843649885));
			break;
		case TokenKind3.Spacer:
			AppendWithSymbol(StringTable5.Lookup(-843649725), value);
			break;
		case TokenKind3.Letter:
			AppendWithSymbol(StringTable5.Lookup(-843649712), value);
			break;
		case TokenKind3.OtherChar:
			AppendWithSymbol(StringTable5.Lookup(-843649682), value);
			break;
		// Register-style kinds reuse AppendOperand's boundaries: value minus the region's start
		// key gives the local number or name.
		case TokenKind3.AssignGlue:
			if (value < emitter.ReadKey21())
			{
				AppendNumericName(value - emitter.ReadKey20());
			}
			else if (value < emitter.ReadKey22())
			{
				AppendPrefixed(StringTable5.Lookup(-843660505)).AppendInt(value - emitter.ReadKey21());
			}
			else
			{
				AppendPrefixed(StringTable5.Lookup(-843652543)).AppendInt(value - emitter.ReadKey22());
			}
			break;
		case TokenKind3.AssignToks:
			if (value < emitter.ReadKey39())
			{
				AppendPrefixed(DescriptorBase.bejh(value - emitter.ReadKey23()));
			}
			else
			{
				AppendPrefixed(StringTable5.Lookup(-843652502)).AppendInt(value - emitter.ReadKey39());
			}
			break;
		case TokenKind3.AssignInt:
			if (value < emitter.ReadKey55())
			{
				AppendRegister(value - emitter.ReadKey54());
			}
			else
			{
				AppendPrefixed(StringTable5.Lookup(-844727890)).AppendInt(value - emitter.ReadKey55());
			}
			break;
		case TokenKind3.AssignDimen:
			if (value < emitter.ReadKey58())
			{
				AppendSlot(value - emitter.ReadKey57());
			}
			else
			{
				AppendPrefixed(StringTable5.Lookup(-843652461)).AppendInt(value - emitter.ReadKey58());
			}
			break;
		case TokenKind3.Accent:
			AppendPrefixed(StringTable5.Lookup(-843649671));
			break;
		case TokenKind3.Advance:
			AppendPrefixed(StringTable5.Lookup(-843649780));
			break;
		case TokenKind3.AfterAssignment:
			AppendPrefixed(StringTable5.Lookup(-843649762));
			break;
		case TokenKind3.AfterGroup:
			AppendPrefixed(StringTable5.Lookup(-843649752));
			break;
		case TokenKind3.AssignFontDimen:
			AppendPrefixed(StringTable5.Lookup(-843649593));
			break;
		case TokenKind3.BeginGroup:
			AppendPrefixed(StringTable5.Lookup(-843649577));
			break;
		case TokenKind3.BreakPenalty:
			AppendPrefixed(StringTable5.Lookup(-843658952));
			break;
		case TokenKind3.CharNum:
			AppendPrefixed(StringTable5.Lookup(-844718030));
			break;
		case TokenKind3.CsName:
			AppendPrefixed(StringTable5.Lookup(-843652286));
			break;
		case TokenKind3.DefFont:
			AppendPrefixed(StringTable5.Lookup(-844748956));
			break;
		case TokenKind3.DelimNum:
			AppendPrefixed(StringTable5.Lookup(-844419504));
			break;
		case TokenKind3.Divide:
			AppendPrefixed(StringTable5.Lookup(-844880676));
			break;
		case TokenKind3.EndCsName:
			AppendPrefixed(StringTable5.Lookup(-843652267));
			break;
		case TokenKind3.EndGroup:
			AppendPrefixed(StringTable5.Lookup(-843649562));
			break;
		case TokenKind3.ExSpace:
			AppendPrefixed(StringTable5.Lookup(-844756260));
			break;
		// The choice is value != 0, so any non-zero value selects the first text.
		case TokenKind3.ExpandAfter:
			AppendPrefixed((value != 0) ? StringTable5.Lookup(-843655318) : StringTable5.Lookup(-843649545));
			break;
		case TokenKind3.HAlign:
			AppendPrefixed(StringTable5.Lookup(-843649659));
			break;
		case TokenKind3.HRule:
			AppendPrefixed(StringTable5.Lookup(-843649656));
			break;
		case TokenKind3.IgnoreSpaces:
			AppendPrefixed((value != 0) ? StringTable5.Lookup(-843649636) : StringTable5.Lookup(-843649623));
			break;
		case TokenKind3.Insert:
			AppendPrefixed(StringTable5.Lookup(-843661073));
			break;
		case TokenKind3.ItalCorr:
			AppendPrefixed(StringTable5.Lookup(-844751364));
			break;
		// Any positive value adds a trailing 's' to the name.
		case TokenKind3.Mark:
			AppendPrefixed(StringTable5.Lookup(-844942933));
			if (value > 0)
			{
				AppendChar('s');
			}
			break;
		case TokenKind3.MathAccent:
			AppendPrefixed(StringTable5.Lookup(-843649466));
			break;
		case TokenKind3.MathCharNum:
			AppendPrefixed(StringTable5.Lookup(-843649451));
			break;
		case TokenKind3.MathChoice:
			AppendPrefixed(StringTable5.Lookup(-843649434));
			break;
		case TokenKind3.Multiply:
			AppendPrefixed(StringTable5.Lookup(-844880551));
			break;
		case TokenKind3.NoAlign:
			AppendPrefixed(StringTable5.Lookup(-843649419));
			break;
		case TokenKind3.NoBoundary:
			AppendPrefixed(StringTable5.Lookup(-843649529));
			break;
		case TokenKind3.NoExpand:
			AppendPrefixed((value != 0) ? StringTable5.Lookup(-843649636) : StringTable5.Lookup(-843649514));
			break;
		case TokenKind3.NonScript:
			AppendPrefixed(StringTable5.Lookup(-843649497));
			break;
		case TokenKind3.Omit:
			AppendPrefixed(StringTable5.Lookup(-843649481));
			break;
		case TokenKind3.Radical:
			AppendPrefixed(StringTable5.Lookup(-844868772));
			break;
		case TokenKind3.ReadToCs:
			AppendPrefixed((value != 0) ? StringTable5.Lookup(-845022279) : StringTable5.Lookup(-845022312));
			break;
		case TokenKind3.Relax:
			AppendPrefixed(StringTable5.Lookup(-843649476));
			break;
		case TokenKind3.SetBox:
			AppendPrefixed(StringTable5.Lookup(-843649344));
			break;
		case TokenKind3.SetPrevGraf:
			AppendPrefixed(StringTable5.Lookup(-843649325));
			break;
		// Only the keys compared here print; any other value prints nothing.
		case TokenKind3.SetShape:
			if (value == emitter.ReadKey24())
			{
				AppendPrefixed(StringTable5.Lookup(-843652524));
			}
			else if (value == emitter.ReadKey41OrMissing())
			{
				AppendPrefixed(StringTable5.Lookup(-843649308));
			}
			else if (value == emitter.ReadKey42OrMissing())
			{
				AppendPrefixed(StringTable5.Lookup(-843649285));
			}
			else if (value == emitter.ReadKey43OrMissing())
			{
				AppendPrefixed(StringTable5.Lookup(-843649385));
			}
			else if (value == emitter.ReadKey44OrMissing())
			{
				AppendPrefixed(StringTable5.Lookup(-843649374));
			}
			break;
		// Value 1 and 0 have their own names; anything else uses the third.
		case TokenKind3.The:
		{
			string text;
			switch (value)
			{
			case 1:
				text = StringTable5.Lookup(-843649195);
				break;
			case 0:
				text = StringTable5.Lookup(-843649180);
				break;
			default:
				text = StringTable5.Lookup(-843649210);
				break;
			}
			AppendPrefixed(text);
			break;
		}
		case TokenKind3.ToksRegister:
			AppendPrefixed(StringTable5.Lookup(-843652502));
			break;
		case TokenKind3.VAdjust:
			AppendPrefixed(StringTable5.Lookup(-843649174));
			break;
		// Values 8 and 9 print nothing, and so do values with no case.
		case TokenKind3.VAlign:
			switch (value)
			{
			case 8:
			case 9:
				break;
			case 0:
				AppendPrefixed(StringTable5.Lookup(-844947490));
				break;
			case 6:
				AppendPrefixed(StringTable5.Lookup(-843649156));
				break;
			case 7:
				AppendPrefixed(StringTable5.Lookup(-843649265));
				break;
			case 10:
				AppendPrefixed(StringTable5.Lookup(-843649260));
				break;
			case 11:
				AppendPrefixed(StringTable5.Lookup(-843649241));
				break;
			}
			break;
		case TokenKind3.VCenter:
			AppendPrefixed(StringTable5.Lookup(-843661200));
			break;
		case TokenKind3.VRule:
			AppendPrefixed(StringTable5.Lookup(-843649236));
			break;
		case TokenKind3.ParEnd:
			AppendPrefixed(StringTable5.Lookup(-844445493));
			break;
		case TokenKind3.Input:
			switch (value)
			{
			case 0:
				AppendPrefixed(StringTable5.Lookup(-844873387));
				break;
			case 1:
				AppendPrefixed(StringTable5.Lookup(-843649232));
				break;
			case 2:
				AppendPrefixed(StringTable5.Lookup(-843649087));
				break;
			}
			break;
		// value % 5 picks the name and values of 5 or more add 's', so 7 prints the second name
		// plus "s".
		case TokenKind3.TopBotMark:
			switch (value % 5)
			{
			case 1:
				AppendPrefixed(StringTable5.Lookup(-843649072));
				break;
			case 2:
				AppendPrefixed(StringTable5.Lookup(-843649056));
				break;
			case 3:
				AppendPrefixed(StringTable5.Lookup(-843649038));
				break;
			case 4:
				AppendPrefixed(StringTable5.Lookup(-843649139));
				break;
			default:
				AppendPrefixed(StringTable5.Lookup(-843649126));
				break;
			}
			if (value >= 5)
			{
				AppendChar('s');
			}
			break;
		case TokenKind3.Register:
			switch (value)
			{
			case 0:
				AppendPrefixed(StringTable5.Lookup(-844727890));
				break;
			case 1:
				AppendPrefixed(StringTable5.Lookup(-843652461));
				break;
			case 2:
				AppendPrefixed(StringTable5.Lookup(-843660505));
				break;
			default:
				AppendPrefixed(StringTable5.Lookup(-843652543));
				break;
			}
			break;
		case TokenKind3.SetAux:
			AppendPrefixed((value == 1) ? StringTable5.Lookup(-843649094) : StringTable5.Lookup(-843649108));
			break;
		case TokenKind3.SetPageInt:
			switch (value)
			{
			case 0:
				AppendPrefixed(StringTable5.Lookup(-843650998));
				break;
			case 1:
				AppendPrefixed(StringTable5.Lookup(-843650983));
				break;
			case 2:
				AppendPrefixed(StringTable5.Lookup(-843650957));
				break;
			}
			break;
		case TokenKind3.SetBoxDimen:
			switch (value)
			{
			case 1:
				AppendPrefixed(StringTable5.Lookup(-843651059));
				break;
			case 2:
				AppendPrefixed(StringTable5.Lookup(-844659555));
				break;
			case 3:
				AppendPrefixed(StringTable5.Lookup(-843651052));
				break;
			}
			break;
		case TokenKind3.LastItem:
			switch (value)
			{
			case 0:
				AppendPrefixed(StringTable5.Lookup(-843651045));
				break;
			case 1:
				AppendPrefixed(StringTable5.Lookup(-843651031));
				break;
			case 2:
				AppendPrefixed(StringTable5.Lookup(-843651014));
				break;
			case 4:
				AppendPrefixed(StringTable5.Lookup(-843650869));
				break;
			case 16:
				AppendPrefixed(StringTable5.Lookup(-843650855));
				break;
			case 17:
				AppendPrefixed(StringTable5.Lookup(-843650828));
				break;
			case 18:
				AppendPrefixed(StringTable5.Lookup(-843650929));
				break;
			case 9:
				AppendPrefixed(StringTable5.Lookup(-843650917));
				break;
			case 3:
				AppendPrefixed(StringTable5.Lookup(-843650904));
				break;
			case 20:
				AppendPrefixed(StringTable5.Lookup(-843650747));
				break;
			case 21:
				AppendPrefixed(StringTable5.Lookup(-843650733));
				break;
			case 22:
				AppendPrefixed(StringTable5.Lookup(-843650709));
				break;
			case 23:
				AppendPrefixed(StringTable5.Lookup(-843650812));
				break;
			case 24:
				AppendPrefixed(StringTable5.Lookup(-843650785));
				break;
			case 25:
				AppendPrefixed(StringTable5.Lookup(-843650773));
				break;
			case 26:
				AppendPrefixed(StringTable5.Lookup(-843650619));
				break;
			case 27:
				AppendPrefixed(StringTable5.Lookup(-843650594));
				break;
			case 28:
				AppendPrefixed(StringTable5.Lookup(-843650584));
				break;
			case 29:
				AppendPrefixed(StringTable5.Lookup(-843650681));
				break;
			case 30:
				AppendPrefixed(StringTable5.Lookup(-843650666));
				break;
			case 31:
				AppendPrefixed(StringTable5.Lookup(-843650651));
				break;
			case 32:
				AppendPrefixed(StringTable5.Lookup(-843650636));
				break;
			case 33:
				AppendPrefixed(StringTable5.Lookup(-843650481));
				break;
			case 34:
				AppendPrefixed(StringTable5.Lookup(-843650470));
				break;
			case 35:
				AppendPrefixed(StringTable5.Lookup(-843650442));
				break;
			case 36:
				AppendPrefixed(StringTable5.Lookup(-843650556));
				break;
			case 37:
				AppendPrefixed(StringTable5.Lookup(-843650541));
				break;
			case 38:
				AppendPrefixed(StringTable5.Lookup(-843650524));
				break;
			case 39:
				AppendPrefixed(StringTable5.Lookup(-843650507));
				break;
			case 40:
				AppendPrefixed(StringTable5.Lookup(-843650361));
				break;
			case 41:
				AppendPrefixed(StringTable5.Lookup(-843650359));
				break;
			case 42:
				AppendPrefixed(StringTable5.Lookup(-843650342));
				break;
			default:
				AppendPrefixed(StringTable5.Lookup(-843650323));
				break;
			}
			break;
		case TokenKind3.Convert:
			switch (value)
			{
			case 0:
				AppendPrefixed(StringTable5.Lookup(-844951495));
				break;
			case 1:
				AppendPrefixed(StringTable5.Lookup(-843650305));
				break;
			case 2:
				AppendPrefixed(StringTable5.Lookup(-845022683));
				break;
			case 3:
				AppendPrefixed(StringTable5.Lookup(-843650420));
				break;
			case 4:
				AppendPrefixed(StringTable5.Lookup(-843650402));
				break;
			case 33:
				AppendPrefixed(StringTable5.Lookup(-843650385));
				break;
			case 5:
				AppendPrefixed(StringTable5.Lookup(-843650383));
				break;
			case 6:
				AppendPrefixed(StringTable5.Lookup(-844673218));
				break;
			case 7:
				AppendPrefixed(StringTable5.Lookup(-843650226));
				break;
			case 20:
				AppendPrefixed(StringTable5.Lookup(-843650215));
				break;
			case 21:
				AppendPrefixed(StringTable5.Lookup(-843650186));
				break;
			case 24:
				AppendPrefixed(StringTable5.Lookup(-843650303));
				break;
			case 25:
				AppendPrefixed(StringTable5.Lookup(-843650273));
				break;
			case 26:
				AppendPrefixed(StringTable5.Lookup(-843650260));
				break;
			case 18:
				AppendPrefixed(StringTable5.Lookup(-843650246));
				break;
			case 19:
				AppendPrefixed(StringTable5.Lookup(-843650102));
				break;
			case 29:
				AppendPrefixed(StringTable5.Lookup(-843650078));
				break;
			case 30:
				AppendPrefixed(StringTable5.Lookup(-843650054));
				break;
			}
			break;
		// Values of 32 or more print an extra prefix before the name chosen by value % 32, so 35
		// prints that prefix and then case 3.
		case TokenKind3.IfTest:
		{
			if (value >= 32)
			{
				AppendPrefixed(StringTable5.Lookup(-843655318));
			}
			switch (value % 32)
			{
			case 1:
				AppendPrefixed(StringTable5.Lookup(-843650157));
				break;
			case 2:
				AppendPrefixed(StringTable5.Lookup(-843650137));
				break;
			case 3:
				AppendPrefixed(StringTable5.Lookup(-843650133));
				break;
			case 4:
				AppendPrefixed(StringTable5.Lookup(-843650113));
				break;
			case 5:
				AppendPrefixed(StringTable5.Lookup(-843647933));
				break;
			case 6:
				AppendPrefixed(StringTable5.Lookup(-843647915));
				break;
			case 7:
				AppendPrefixed(StringTable5.Lookup(-843647897));
				break;
			case 8:
				AppendPrefixed(StringTable5.Lookup(-843647895));
				break;
			case 9:
				AppendPrefixed(StringTable5.Lookup(-843647877));
				break;
			case 10:
				AppendPrefixed(StringTable5.Lookup(-843647986));
				break;
			case 11:
				AppendPrefixed(StringTable5.Lookup(-843647983));
				break;
			case 12:
				AppendPrefixed(StringTable5.Lookup(-843647964));
				break;
			case 13:
				AppendPrefixed(StringTable5.Lookup(-843647958));
				break;
			case 14:
				AppendPrefixed(StringTable5.Lookup(-843647938));
				break;
			case 15:
				AppendPrefixed(StringTable5.Lookup(-843647807));
				break;
			case 16:
				AppendPrefixed(StringTable5.Lookup(-843647789));
				break;
			case 17:
				AppendPrefixed(StringTable5.Lookup(-843647770));
				break;
			case 18:
				AppendPrefixed(StringTable5.Lookup(-843647754));
				break;
			case 19:
				AppendPrefixed(StringTable5.Lookup(-843647865));
				break;
			case 20:
				AppendPrefixed(StringTable5.Lookup(-843647850));
				break;
			case 21:
				AppendPrefixed(StringTable5.Lookup(-843647835));
				break;
			default:
				AppendPrefixed(StringTable5.Lookup(-845026294));
				break;
			}
			break;
		}
		case TokenKind3.FiOrElse:
		{
			string text;
			switch (value)
			{
			case 4:
				text = StringTable5.Lookup(-844686635);
				break;
			case 2:
				text = StringTable5.Lookup(-844751087);
				break;
			default:
				text = StringTable5.Lookup(-844379727);
				break;
			}
			AppendPrefixed(text);
			break;
		}
		// Value 256 has its own name; other values print a category name and the character.
		case TokenKind3.TabMark:
			if (value == 256)
			{
				AppendPrefixed(StringTable5.Lookup(-844701826));
			}
			else
			{
				AppendWithSymbol(StringTable5.Lookup(-843647824), value);
			}
			break;
		case TokenKind3.CarRet:
			AppendPrefixed((value == 257) ? StringTable5.Lookup(-844725653) : StringTable5.Lookup(-843647663));
			break;
		case TokenKind3.SetPageDimen:
			switch (value)
			{
			case 0:
				AppendPrefixed(StringTable5.Lookup(-843647642));
				break;
			case 1:
				AppendPrefixed(StringTable5.Lookup(-843647625));
				break;
			case 2:
				AppendPrefixed(StringTable5.Lookup(-843647737));
				break;
			case 3:
				AppendPrefixed(StringTable5.Lookup(-843647723));
				break;
			case 4:
				AppendPrefixed(StringTable5.Lookup(-843647712));
				break;
			case 5:
				AppendPrefixed(StringTable5.Lookup(-843647686));
				break;
			case 6:
				AppendPrefixed(StringTable5.Lookup(-843647533));
				break;
			default:
				AppendPrefixed(StringTable5.Lookup(-843647518));
				break;
			}
			break;
		case TokenKind3.Stop:
			AppendPrefixed((value == 0) ? StringTable5.Lookup(-844711993) : StringTable5.Lookup(-843647502));
			break;
		case TokenKind3.HSkip:
			switch (value)
			{
			case 4:
				AppendPrefixed(StringTable5.Lookup(-843647609));
				break;
			case 0:
				AppendPrefixed(StringTable5.Lookup(-843647605));
				break;
			case 1:
				AppendPrefixed(StringTable5.Lookup(-843647600));
				break;
			case 2:
				AppendPrefixed(StringTable5.Lookup(-843647580));
				break;
			case 3:
				AppendPrefixed(StringTable5.Lookup(-843647574));
				break;
			}
			break;
		case TokenKind3.VSkip:
			switch (value)
			{
			case 4:
				AppendPrefixed(StringTable5.Lookup(-843647556));
				break;
			case 0:
				AppendPrefixed(StringTable5.Lookup(-843647424));
				break;
			case 1:
				AppendPrefixed(StringTable5.Lookup(-843647403));
				break;
			case 2:
				AppendPrefixed(StringTable5.Lookup(-843647399));
				break;
			case 3:
				AppendPrefixed(StringTable5.Lookup(-843647377));
				break;
			}
			break;
		case TokenKind3.MSkip:
			AppendPrefixed(StringTable5.Lookup(-843647375));
			break;
		case TokenKind3.Kern:
			AppendPrefixed(StringTable5.Lookup(-844723065));
			break;
		case TokenKind3.MKern:
			AppendPrefixed(StringTable5.Lookup(-843647483));
			break;
		case TokenKind3.HMove:
			AppendPrefixed((value == 1) ? StringTable5.Lookup(-843647463) : StringTable5.Lookup(-843647479));
			break;
		case TokenKind3.VMove:
			AppendPrefixed((value == 1) ? StringTable5.Lookup(-843647446) : StringTable5.Lookup(-844991847));
			break;
		// Value 5 has its own name; values over 5 and negative values print the default name.
		case TokenKind3.MakeBox:
			if (value != 5)
			{
				switch (value)
				{
				case 0:
					AppendPrefixed(StringTable5.Lookup(-844985012));
					break;
				case 1:
					AppendPrefixed(StringTable5.Lookup(-844991044));
					break;
				case 2:
					AppendPrefixed(StringTable5.Lookup(-843647426));
					break;
				case 3:
					AppendPrefixed(StringTable5.Lookup(-843660777));
					break;
				case 4:
					AppendPrefixed(StringTable5.Lookup(-843652306));
					break;
				default:
					AppendPrefixed(StringTable5.Lookup(-843652327));
					break;
				}
			}
			else
			{
				AppendPrefixed(StringTable5.Lookup(-843660758));
			}
			break;
		case TokenKind3.LeaderShip:
			switch (value)
			{
			case 100:
				AppendPrefixed(StringTable5.Lookup(-843647296));
				break;
			case 101:
				AppendPrefixed(StringTable5.Lookup(-843647278));
				break;
			case 102:
				AppendPrefixed(StringTable5.Lookup(-843647261));
				break;
			default:
				AppendPrefixed(StringTable5.Lookup(-843647244));
				break;
			}
			break;
		case TokenKind3.StartPar:
			AppendPrefixed((value == 0) ? StringTable5.Lookup(-843647354) : StringTable5.Lookup(-844704824));
			break;
		case TokenKind3.RemoveItem:
			switch (value)
			{
			case 10:
				AppendPrefixed(StringTable5.Lookup(-843647337));
				break;
			case 11:
				AppendPrefixed(StringTable5.Lookup(-843647334));
				break;
			case 12:
				AppendPrefixed(StringTable5.Lookup(-843647315));
				break;
			}
			break;
		case TokenKind3.UnHBox:
			AppendPrefixed((value == 1) ? StringTable5.Lookup(-843647168) : StringTable5.Lookup(-843647299));
			break;
		case TokenKind3.UnVBox:
			switch (value)
			{
			case 1:
				AppendPrefixed(StringTable5.Lookup(-843647150));
				break;
			case 2:
				AppendPrefixed(StringTable5.Lookup(-843647132));
				break;
			case 3:
				AppendPrefixed(StringTable5.Lookup(-843647119));
				break;
			default:
				AppendPrefixed(StringTable5.Lookup(-843647219));
				break;
			}
			break;
		case TokenKind3.Discretionary:
			AppendPrefixed((value == 1) ? StringTable5.Lookup(-844748075) : StringTable5.Lookup(-843658806));
			break;
		case TokenKind3.EqNo:
			AppendPrefixed((value == 1) ? StringTable5.Lookup(-843647195) : StringTable5.Lookup(-843647216));
			break;
		case TokenKind3.MathComp:
			switch (value)
			{
			case 16:
				AppendPrefixed(StringTable5.Lookup(-843647191));
				break;
			case 17:
				AppendPrefixed(StringTable5.Lookup(-843647173));
				break;
			case 18:
				AppendPrefixed(StringTable5.Lookup(-843647026));
				break;
			case 19:
				AppendPrefixed(StringTable5.Lookup(-843647024));
				break;
			case 20:
				AppendPrefixed(StringTable5.Lookup(-843647006));
				break;
			case 21:
				AppendPrefixed(StringTable5.Lookup(-843646989));
				break;
			case 22:
				AppendPrefixed(StringTable5.Lookup(-843647101));
				break;
			case 23:
				AppendPrefixed(StringTable5.Lookup(-843647085));
				break;
			case 26:
				AppendPrefixed(StringTable5.Lookup(-844748523));
				break;
			default:
				AppendPrefixed(StringTable5.Lookup(-844704723));
				break;
			}
			break;
		case TokenKind3.LimitSwitch:
		{
			string text;
			switch (value)
			{
			case 2:
				text = StringTable5.Lookup(-843647041);
				break;
			case 1:
				text = StringTable5.Lookup(-843648960);
				break;
			default:
				text = StringTable5.Lookup(-843647069);
				break;
			}
			AppendPrefixed(text);
			break;
		}
		// The style name comes from value / 2, so 4 and 5 print the same name.
		case TokenKind3.MathStyle:
			WriteOrdinal(value);
			break;
		case TokenKind3.Above:
			switch (value)
			{
			case 1:
				AppendPrefixed(StringTable5.Lookup(-844987326));
				break;
			case 2:
				AppendPrefixed(StringTable5.Lookup(-844914709));
				break;
			case 3:
				AppendPrefixed(StringTable5.Lookup(-843648941));
				break;
			case 4:
				AppendPrefixed(StringTable5.Lookup(-843648915));
				break;
			case 5:
				AppendPrefixed(StringTable5.Lookup(-843648904));
				break;
			default:
				AppendPrefixed(StringTable5.Lookup(-844991870));
				break;
			}
			break;
		case TokenKind3.LeftRight:
			AppendPrefixed((value == 30) ? StringTable5.Lookup(-844736838) : StringTable5.Lookup(-844726658));
			break;
		case TokenKind3.Prefix:
			switch (value)
			{
			case 1:
				AppendPrefixed(StringTable5.Lookup(-845023063));
				break;
			case 2:
				AppendPrefixed(StringTable5.Lookup(-843656661));
				break;
			case 8:
				AppendPrefixed(StringTable5.Lookup(-844421536));
				break;
			default:
				AppendPrefixed(StringTable5.Lookup(-845023748));
				break;
			}
			break;
		case TokenKind3.Def:
			switch (value)
			{
			case 0:
				AppendPrefixed(StringTable5.Lookup(-844777986));
				break;
			case 1:
				AppendPrefixed(StringTable5.Lookup(-844783290));
				break;
			case 2:
				AppendPrefixed(StringTable5.Lookup(-843649005));
				break;
			default:
				AppendPrefixed(StringTable5.Lookup(-843649000));
				break;
			}
			break;
		case TokenKind3.Let:
			AppendPrefixed((value == 0) ? StringTable5.Lookup(-843648963) : StringTable5.Lookup(-843648979));
			break;
		case TokenKind3.ShorthandDef:
			switch (value)
			{
			case 0:
				AppendPrefixed(StringTable5.Lookup(-843648829));
				break;
			case 1:
				AppendPrefixed(StringTable5.Lookup(-843648811));
				break;
			case 2:
				AppendPrefixed(StringTable5.Lookup(-843648797));
				break;
			case 3:
				AppendPrefixed(StringTable5.Lookup(-843648780));
				break;
			case 4:
				AppendPrefixed(StringTable5.Lookup(-843648891));
				break;
			case 5:
				AppendPrefixed(StringTable5.Lookup(-843648873));
				break;
			default:
				AppendPrefixed(StringTable5.Lookup(-843648857));
				break;
			}
			break;
		// The name is followed by the value as quoted hex, so 65 prints the name, a quote, then
		// 41.
		case TokenKind3.CharGiven:
			AppendPrefixed(StringTable5.Lookup(-844718030)).AppendQuotedHex(value);
			break;
		case TokenKind3.MathGiven:
			AppendPrefixed(StringTable5.Lookup(-843649451)).AppendQuotedHex(value);
			break;
		case TokenKind3.DefCode:
			if (value == emitter.ReadKey49())
			{
				AppendPrefixed(StringTable5.Lookup(-843652411));
			}
			else if (value == emitter.ReadKey53())
			{
				AppendPrefixed(StringTable5.Lookup(-843652368));
			}
			else if (value == emitter.ReadKey50())
			{
				AppendPrefixed(StringTable5.Lookup(-843652393));
			}
			else if (value == emitter.ReadKey51())
			{
				AppendPrefixed(StringTable5.Lookup(-843652390));
			}
			else if (value == emitter.ReadKey52())
			{
				AppendPrefixed(StringTable5.Lookup(-843652371));
			}
			else
			{
				AppendPrefixed(StringTable5.Lookup(-843652479));
			}
			break;
		// The group is the offset from ReadKey48: 0, 16 and everything else each have a name.
		case TokenKind3.DefFamily:
			WriteRegisterGroup(value - emitter.ReadKey48());
			break;
		case TokenKind3.HyphData:
			AppendPrefixed((value == 1) ? StringTable5.Lookup(-843658639) : StringTable5.Lookup(-844422568));
			break;
		case TokenKind3.AssignFontInt:
			switch (value)
			{
			case 0:
				AppendPrefixed(StringTable5.Lookup(-843648855));
				break;
			case 1:
				AppendPrefixed(StringTable5.Lookup(-843648840));
				break;
			case 6:
				AppendPrefixed(StringTable5.Lookup(-843648695));
				break;
			}
			break;
		// Prints a fixed text and the font's name. When bhbo() differs from bhbp() it also prints
		// a fixed text, bhbo() as fixed-point, and a unit.
		case TokenKind3.SetFont:
		{
			FieldInfo2 info = emitter.GetHelper().dfot(value);
			AppendText(StringTable5.Lookup(-843648668)).AppendLiteral(info.bhbr());
			if (info.bhbo() != info.bhbp())
			{
				AppendText(StringTable5.Lookup(-844756303)).AppendFixed(info.bhbo()).AppendText(StringTable5.Lookup(-844752525));
			}
			break;
		}
		case TokenKind3.SetInteraction:
			switch (value)
			{
			case 0:
				AppendPrefixed(StringTable5.Lookup(-843648655));
				break;
			case 1:
				AppendPrefixed(StringTable5.Lookup(-843648767));
				break;
			case 2:
				AppendPrefixed(StringTable5.Lookup(-843648737));
				break;
			default:
				AppendPrefixed(StringTable5.Lookup(-843648722));
				break;
			}
			break;
		case TokenKind3.InStream:
			AppendPrefixed((value == 0) ? StringTable5.Lookup(-843648563) : StringTable5.Lookup(-843648710));
			break;
		case TokenKind3.Message:
			AppendPrefixed((value == 0) ? StringTable5.Lookup(-844764738) : StringTable5.Lookup(-843648545));
			break;
		case TokenKind3.CaseShift:
			AppendPrefixed((value == emitter.ReadKey50()) ? StringTable5.Lookup(-844702332) : StringTable5.Lookup(-844725513));
			break;
		case TokenKind3.Xray:
			switch (value)
			{
			case 0:
				AppendPrefixed(StringTable5.Lookup(-844685003));
				break;
			case 1:
				AppendPrefixed(StringTable5.Lookup(-843648530));
				break;
			case 2:
				AppendPrefixed(StringTable5.Lookup(-843648528));
				break;
			case 4:
				AppendPrefixed(StringTable5.Lookup(-843648638));
				break;
			case 5:
				AppendPrefixed(StringTable5.Lookup(-843648623));
				break;
			case 6:
				AppendPrefixed(StringTable5.Lookup(-843648608));
				break;
			default:
				AppendPrefixed(StringTable5.Lookup(-843648590));
				break;
			}
			break;
		case TokenKind3.UndefinedCs:
			AppendText(StringTable5.Lookup(-844992969));
			break;
		// The four call kinds share one name and differ by attribute prefixes derived from the
		// kind's offset from Call. codes must be non-null with at least one element, because
		// codes[0] is read.
		case TokenKind3.Call:
		case TokenKind3.LongCall:
		case TokenKind3.OuterCall:
		case TokenKind3.LongOuterCall:
		{
			// Bit 0 and bit 1 of flags come from the kind's offset, and bit 2 is set when the
			// first code is 3585. If the kind sits three after Call and codes[0] is 3585, flags is
			// 7: all three prefixes print, then a space.
			int flags = (int)kind - (int)TokenKind3.Call;
			if (codes[0] == 3585)
			{
				flags += 4;
			}
			if (SafeIntMath.IsOdd(flags / 4))
			{
				AppendPrefixed(StringTable5.Lookup(-844421536));
			}
			if (SafeIntMath.IsOdd(flags))
			{
				AppendPrefixed(StringTable5.Lookup(-845023063));
			}
			if (SafeIntMath.IsOdd(flags / 2))
			{
				AppendPrefixed(StringTable5.Lookup(-843656661));
			}
			// A space separates any printed prefixes from the name.
			if (flags > 0)
			{
				AppendChar(' ');
			}
			AppendText(StringTable5.Lookup(-843648446));
			break;
		}
		case TokenKind3.EndTemplate:
			AppendPrefixed(StringTable5.Lookup(-843648426));
			break;
		case TokenKind3.Extension:
			switch (value)
			{
			case 0:
				AppendPrefixed(StringTable5.Lookup(-843648402));
				break;
			case 1:
				AppendPrefixed(StringTable5.Lookup(-845013079));
				break;
			case 2:
				AppendPrefixed(StringTable5.Lookup(-843648400));
				break;
			case 3:
				AppendPrefixed(StringTable5.Lookup(-843648511));
				break;
			case 4:
				AppendPrefixed(StringTable5.Lookup(-843648493));
				break;
			case 5:
				AppendPrefixed(StringTable5.Lookup(-843648477));
				break;
			// Extension values above 5 use ErrorDescriptor's message when one exists, and
			// otherwise a fixed text.
			default:
				if (ErrorDescriptor.TryGetMessage(value, out var message))
				{
					AppendPrefixed(message);
				}
				else
				{
					AppendText(StringTable5.Lookup(-843648463));
				}
				break;
			}
			break;
		// Kinds with no case print a fixed text.
		default:
			AppendText(StringTable5.Lookup(-843648298));
			break;
		}
		return this;
	}

	internal void ResetCount()
	{
		charCount = 0;
	}

	/// <summary>
	/// Starts recording output. It hands back the old charCount, restarts the count and switches to
	/// Pseudo mode with no mark yet. The previous mode is not saved, so the caller must restore it
	/// before WriteWrapped prints, or the replay goes into trickBuffer again.
	/// </summary>
	internal void BeginMeasure(out int previousCount)
	{
		previousCount = charCount;
		charCount = 0;
		emitter.dnbi = PrintMode.Pseudo;
		// 1000000 is the "no mark" value that WriteWrapped tests for.
		trickCount = 1000000;
	}

	/// <summary>
	/// Marks the split point at the current count. Recording continues until trickCount = charCount
	/// + 22, but not below 72. A mark at 10 gives 72, and a mark at 60 gives 82.
	/// </summary>
	internal void MarkWrapStart()
	{
		firstCount = charCount;
		trickCount = charCount + 1 + 72 - 51;
		if (trickCount < 72)
		{
			trickCount = 72;
		}
	}

	/// <summary>
	/// Replays recorded text as two lines. Line one holds the text before the mark, placed after
	/// width characters already on the line, and is trimmed from the left with a marker if it
	/// passes 51 columns. Line two is indented to line one's end and holds the text after the mark,
	/// capped at 72 columns with a marker. Both strings also go to the sink, without the indent.
	/// </summary>
	internal void WriteWrapped(int width, LineSink sink)
	{
		StringBuilder stringBuilder = new StringBuilder();
		// If no mark was set, the current position becomes the split, so line two is empty.
		if (trickCount == 1000000)
		{
			MarkWrapStart();
		}
		// Counts what was recorded after the mark: all of it if recording never hit trickCount,
		// otherwise trickCount − firstCount.
		int count = ((charCount < trickCount) ? (charCount - firstCount) : (trickCount - firstCount));
		// With width 10 and firstCount 60, 70 exceeds 51, so indent is 51 and line one starts at
		// 70 − 51 + 3 = 22. After the 3-character marker that leaves 38 characters, ending at
		// column 51.
		int indent = ((width + firstCount <= 51) ? (width + firstCount) : 51);
		int start = ((width + firstCount <= 51) ? 0 : (width + firstCount - 51 + 3));
		if (width + firstCount > 51)
		{
			AppendText(StringTable5.Lookup(-844336599));
			stringBuilder.Append(StringTable5.Lookup(-844336599));
		}
		// Reads through i % 72 because trickBuffer is a ring buffer.
		for (int i = start; i < firstCount; i++)
		{
			AppendChar(trickBuffer[i % 72]);
			stringBuilder.Append(trickBuffer[i % 72]);
		}
		// Line one goes to the sink before the output line is ended.
		sink.fzde(stringBuilder.ToString());
		FlushSection();
		stringBuilder.Length = 0;
		for (int j = 0; j < indent; j++)
		{
			AppendChar(' ');
		}
		// With indent 51 and count 30, 81 exceeds 72, so only 72 − 51 − 3 = 18 characters print,
		// followed by the marker.
		start = ((count + indent <= 72) ? (firstCount + count) : (firstCount + (72 - indent - 3)));
		for (int k = firstCount; k < start; k++)
		{
			AppendChar(trickBuffer[k % 72]);
			stringBuilder.Append(trickBuffer[k % 72]);
		}
		// The 3-character marker fits in the room left by the −3 above.
		if (count + indent > 72)
		{
			AppendText(StringTable5.Lookup(-844336599));
			stringBuilder.Append(StringTable5.Lookup(-844336599));
		}
		sink.fzdg(stringBuilder.ToString());
	}

	internal void NoOperation()
	{
	}

	/// <summary>
	/// Returns false on a space, so the caller can stop building a name. Characters in
	/// excludedChars are dropped but still return true. All others are appended.
	/// </summary>
	internal bool TryAppendChar(char value, StringBuilder builder)
	{
		if (value == ' ')
		{
			return false;
		}
		if (!excludedChars.Contains(value.ToString()))
		{
			builder.Append(value);
		}
		return true;
	}

	internal SourceFile CreateName(StringBuilder builder)
	{
		return new SourceFile(builder.ToString(), true);
	}

	internal DocumentPrinter AppendName(SourceFile file)
	{
		return AppendLiteral(file.GetFileName());
	}

	/// <summary>
	/// Runs the directory and file name through symbolTable so non-printable characters get their
	/// caret forms. The new name is the encoded directory followed by the encoded file name.
	/// Characters must be keys 0–255.
	/// </summary>
	internal SourceFile EncodeName(SourceFile file)
	{
		string text = string.Empty;
		int num = 0;
		while (num < file.GetDirectory().Length)
		{
			text += symbolTable[(int)file.GetDirectory()[num]];
			num++;
		}
		string text2 = string.Empty;
		for (int i = 0; i < file.GetFileName().Length; i++)
		{
			text2 += symbolTable[(int)file.GetFileName()[i]];
		}
		string text3 = string.Empty;
		for (int j = 0; j < file.GetExtension().Length; j++)
		{
			text3 += symbolTable[(int)file.GetExtension()[j]];
		}
		return new SourceFile(text + text2, true);
	}

	internal bool IsCompact()
	{
		return compact;
	}

	internal void SetCompact(bool value)
	{
		compact = value;
	}

	/// <summary>
	/// Keeps the directory, drops the extension and adds suffix, so "report.txt" with ".out"
	/// becomes "report.out" in the same folder.
	/// </summary>
	internal SourceFile MakeSiblingName(FileInfo file, string suffix)
	{
		char c = Path.DirectorySeparatorChar;
		return new SourceFile(file.DirectoryName + c + Path.GetFileNameWithoutExtension(file.Name) + suffix, true);
	}

	/// <summary>
	/// Replaces logWriter with a writer on the archive entry's stream. It returns whether that
	/// worked, leaving logWriter null on failure. Any previous writer is not closed here.
	/// </summary>
	internal bool TryOpenOutput(ArchiveBase archive, SourceFile file)
	{
		TextWriter textWriter = (logWriter = OpenWriter(archive.__nea3a0a0a01009782b8506884(file.GetFileName()).gugq()));
		return textWriter != null;
	}

	/// <summary>
	/// Disposes logWriter without clearing the field, and throws if it is null.
	/// </summary>
	internal void CloseOutput()
	{
		CloseResource(logWriter);
	}

	/// <summary>
	/// Starts a new line when text would run past 79 − margin columns. Otherwise it adds a space if
	/// either line is non-empty. With terminalColumn 70, length 8 and margin 2, 78 exceeds 77, so
	/// the line breaks.
	/// </summary>
	internal void ReserveSpace(string text, int margin)
	{
		if (terminalColumn + text.Length > 79 - margin)
		{
			FlushSection();
		}
		else if (terminalColumn > 0 || fileColumn > 0)
		{
			AppendChar(' ');
		}
	}

	/// <summary>
	/// Breaks once the terminal line is past column 70, otherwise separates with a space when
	/// something is already on a line.
	/// </summary>
	internal void BreakIfFull()
	{
		if (terminalColumn > 70)
		{
			FlushSection();
		}
		else if (terminalColumn > 0 || fileColumn > 0)
		{
			AppendChar(' ');
		}
	}

	/// <summary>
	/// Prints a child element by its item kind. Values print on a new line behind prefix. Resources
	/// and lists recurse into WriteTreeLevel at depth + 1. An empty list prints a fixed text. Kinds
	/// with no case print nothing.
	/// </summary>
	internal void WriteNodeByKind(ChildNode4 child, string prefix, int depth)
	{
		// Uses depth >= maxDepth, one level sooner than WriteTreeLevel. The marker is skipped for
		// Empty children.
		if (depth >= maxDepth)
		{
			if (child.dfkv() != ItemKind.Empty)
			{
				AppendText(StringTable5.Lookup(-843652705));
			}
			return;
		}
		switch (child.dfkv())
		{
		case ItemKind.Value:
			FlushSection().AppendText(prefix);
			((ValueNode4)(object)child).fspz(this);
			break;
		case ItemKind.Resource:
		{
			List<Node2> list = new List<Node2>();
			list.Add((Node2)((ResourceHolder2)(object)child).GetResource());
			WriteTreeLevel(list, depth + 1, prefix);
			break;
		}
		case ItemKind.List:
		{
			ItemListNode listNode = (ItemListNode)(object)child;
			if (listNode.arwy().Count == 0)
			{
				FlushSection().AppendText(StringTable5.Lookup(-844223716));
			}
			else
			{
				WriteTreeLevel(listNode.arwy(), depth + 1, prefix);
			}
			break;
		}
		}
	}

	/// <summary>
	/// Picks a name by value / 2: 0–1, 2–3, 4–5 and 6–7 each have a name, and 8 or more print the
	/// default. Negative values down to -1 fall into case 0.
	/// </summary>
	internal void WriteOrdinal(int value)
	{
		switch (value / 2)
		{
		case 0:
			AppendPrefixed(StringTable5.Lookup(-843648279));
			break;
		case 1:
			AppendPrefixed(StringTable5.Lookup(-843648378));
			break;
		case 2:
			AppendPrefixed(StringTable5.Lookup(-843648362));
			break;
		case 3:
			AppendPrefixed(StringTable5.Lookup(-843648348));
			break;
		default:
			AppendPrefixed(StringTable5.Lookup(-843648324));
			break;
		}
	}

	/// <summary>
	/// Prints one of three names for group 0, group 16 and any other group.
	/// </summary>
	internal DocumentPrinter WriteRegisterGroup(int group)
	{
		return AppendPrefixed((group != 0) ? ((group == 16) ? StringTable5.Lookup(-843652579) : StringTable5.Lookup(-843652564)) : StringTable5.Lookup(-843652596));
	}

	/// <summary>
	/// Like ReserveSpace with a margin of 2: it breaks if the word would pass column 77, otherwise
	/// adds a separating space, then prints the word unencoded.
	/// </summary>
	internal void WriteWord(string word)
	{
		if (terminalColumn + word.Length > 77)
		{
			FlushSection();
		}
		else if (terminalColumn > 0 || fileColumn > 0)
		{
			AppendChar(' ');
		}
		AppendLiteral(word);
	}

	/// <summary>
	/// Writes totalLength and the entry count, then each entry's starting offset in key order, then
	/// the strings. A table starting "^^@", "^^A", "^^B" writes offsets 0, 3, 6. It ends by
	/// printing the count and total on a new line.
	/// </summary>
	internal void WriteSymbolTable(RecordWriter3 writer)
	{
		writer.WriteInt32(totalLength);
		writer.WriteInt32(symbolTable.Count);
		// Offsets are running sums of lengths, so ReadSymbolTable can recover each length as a
		// difference.
		int offset = 0;
		foreach (int key in symbolTable.Keys)
		{
			string text = symbolTable[key];
			writer.WriteInt32(offset);
			offset += text.Length;
		}
		foreach (int key2 in symbolTable.Keys)
		{
			writer.WriteString(symbolTable[key2], false);
		}
		FlushSection().AppendInt(symbolTable.Count).AppendText(StringTable5.Lookup(-843648169)).AppendInt(totalLength);
	}

	/// <summary>
	/// Reads back what WriteSymbolTable wrote. totalLength is bounded to 0–32000 and the count to
	/// 0–3000. The offsets come next, and then each string, whose length is the gap to the next
	/// offset. Entries are stored under keys 0 through count − 1.
	/// </summary>
	internal void ReadSymbolTable(BinaryDataReader reader)
	{
		totalLength = reader.ReadBoundedInt(0, 32000, StringTable5.Lookup(-843648137));
		int count = reader.ReadBoundedInt(0, 3000, StringTable5.Lookup(-843648256));
		int length = totalLength;
		int[] array = new int[count];
		for (int i = 0; i < count; i++)
		{
			array[i] = reader.ReadInt32();
		}
		// With offsets 0, 3, 6 the first two strings each read 3 characters.
		for (int j = 0; j < count - 1; j++)
		{
			symbolTable[j] = reader.ReadAsciiString(array[j + 1] - array[j]);
		}
		// The last string has no following offset, so totalLength supplies its end: with
		// totalLength 706 and last offset 702 it reads 4 characters.
		symbolTable[count - 1] = reader.ReadAsciiString(length - array[array.Length - 1]);
	}

	/// <summary>
	/// Prints a prefixed name followed by the source's count. Values below 16 print as decimal,
	/// exactly 16 prints '*', and anything above prints '-'.
	/// </summary>
	internal DocumentPrinter AppendCounted(string text, CountSource2 source)
	{
		AppendPrefixed(text);
		if (source.fevx() < 16)
		{
			AppendInt(source.fevx());
		}
		else
		{
			AppendChar((source.fevx() == 16) ? '*' : '-');
		}
		return this;
	}
}
