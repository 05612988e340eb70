/*
 * Static helpers for worksheet code: bit counting, leap years, detecting a stream's format from
 * its leading bytes, guessing a text delimiter, classifying strings that may be cell references,
 * bounds checks for rows (0 to 1048575) and columns (0 to 16383), and making unused sheet names.
 * DetectFormat and DetectDelimiter read from the caller's stream and seek it back before most
 * returns. The validators throw CellsException with ExceptionType.InvalidData. The default-name
 * generator advances a counter stored on the WorksheetCollection.
 */
using System;
using System.IO;
using System.Text;
using Aspose.Cells;

internal sealed class SheetHelpers
{
	public SheetHelpers()
	{
	}

	private static CommentPositionComparer sharedInstance;

	/// <summary>
	/// Creates the comparer on first use and returns that same instance afterwards.
	/// </summary>
	internal static CommentPositionComparer GetSharedInstance()
	{
		if (sharedInstance == null)
		{
			sharedInstance = new CommentPositionComparer();
		}

		return sharedInstance;
	}

	internal static int CountSetBits(int value)
	{
		int count = 0;
		// The sign bit is counted separately and cleared so the loop below sees a non-negative
		// value; -1 gives 1 plus 31, that is 32.
		if (value < 0)
		{
			count = 1;
			value &= int.MaxValue;
		}

		while (value != 0)
		{
			// Each pass clears the lowest set bit, so the loop runs once per set bit: 12 (binary
			// 1100) takes two passes.
			value &= value - 1;
			count++;
		}

		return count;
	}

	internal static int CountSetBits(short value)
	{
		// Masking to 16 bits stops sign extension from adding bits: (short)-1 becomes 0xFFFF and
		// counts 16, not 32.
		int bits = value & 0xFFFF;
		int count = 0;
		while (bits != 0)
		{
			bits &= bits - 1;
			count++;
		}

		return count;
	}

	public static bool IsLeapYear(int year)
	{
		return (year % 4 == 0 && year % 100 != 0) || (year % 400 == 0);
	}

	/// <summary>
	/// header holds the stream's first bytes, with the earliest byte lowest, and the stream is
	/// positioned at those bytes. Each recognised lead sequence is shifted out of header while the
	/// stream is moved forward by the same number of bytes. The method returns a format code, or -1
	/// when nothing matches.
	/// </summary>
	internal static int DetectFormat(Stream stream, BinaryReader reader, long header)
	{
		string prefix;
		string rootName;
		int format;
		XmlTokenReader xmlReader;
		int isUnicode;
		string headerName;
		int startOffset = 0;
		isUnicode = 0;
		// A three-byte lead sequence is skipped, and a second copy directly after it is skipped as
		// well; only the doubled case makes the later XML parse restart at offset 3.
		if ((header & 16777215L) == 12565487L)
		{
			stream.Seek(3L, SeekOrigin.Current);
			header >>= 24;
			if ((header & 16777215L) == 12565487L)
			{
				stream.Seek(3L, SeekOrigin.Current);
				header >>= 24;
				startOffset = 3;
			}
		}
		else if ((header & 65535L) == 65279L)
		{
			// Two-byte lead sequences replace the reader with one using another encoding and set
			// isUnicode, which the fixed-length string reads below pass on.
			reader = new BinaryReader(stream, Encoding.Unicode);
			stream.Seek(2L, SeekOrigin.Current);
			isUnicode = 1;
			header >>= 16;
		}
		else if ((header & 65535L) == 65534L)
		{
			reader = new BinaryReader(stream, Encoding.GetEncoding(StringTable.xjd(-301273946)));
			stream.Seek(2L, SeekOrigin.Current);
			isUnicode = 1;
			header >>= 24;
		}

		// On this eight-byte signature, the next eight bytes are read as the new header and the
		// stream is moved back so it still sits at them.
		if (724246166195997197L == header)
		{
			stream.Seek(8L, SeekOrigin.Current);
			header = reader.ReadInt64();
			stream.Seek(-8L, SeekOrigin.Current);
		}

		// Drops leading bytes 10, 13 and 9 one at a time, keeping the stream in step; once header
		// is shifted empty its low byte is 0 and the loop stops.
		while ((header & 255L) == 10L || (header & 255L) == 13L || (header & 255L) == 9L)
		{
			header >>= 8;
			stream.Seek(1L, SeekOrigin.Current);
		}

		if ((header & 255L) == 60L)
		{
			// A five-character prefix is read and lowercased. The switch on its third character
			// only narrows which table strings are compared, and every match rewinds to 0 before
			// returning.
			prefix = StringUtilities.ReadFixedString(reader, 5, isUnicode > 0).ToLower();
			if (prefix != null)
			{
				if (prefix.Length == 4)
				{
					if (prefix == StringTable.xjd(-301400226))
					{
						stream.Seek(0L, SeekOrigin.Begin);
						return 7;
					}
				}
				else if (prefix.Length == 5)
				{
					switch (prefix[2])
					{
						case 't':
							if (prefix == StringTable.xjd(-301400106) || prefix == StringTable.xjd(-301400126))
							{
								stream.Seek(0L, SeekOrigin.Begin);
								return 2;
							}

							break;
						case 'a':
							if (prefix == StringTable.xjd(-301400258))
							{
								stream.Seek(0L, SeekOrigin.Begin);
								return 2;
							}

							break;
						case 'i':
							if (prefix == StringTable.xjd(-301400278) || prefix == StringTable.xjd(-301400282))
							{
								stream.Seek(0L, SeekOrigin.Begin);
								return 2;
							}

							break;
						case 'c':
							if (prefix == StringTable.xjd(-301400302))
							{
								stream.Seek(0L, SeekOrigin.Begin);
								return 2;
							}

							break;
						case 'e':
							if (prefix == StringTable.xjd(-301400306))
							{
								stream.Seek(0L, SeekOrigin.Begin);
								return 2;
							}

							break;
						case 'd':
							if (prefix == StringTable.xjd(-301400198))
							{
								// This prefix needs nine more characters. A full match gives 2 and
								// anything else gives -1, without the XML parse.
								prefix += StringUtilities.ReadFixedString(reader, 9, isUnicode > 0).ToLower();
								stream.Seek(0L, SeekOrigin.Begin);
								if (prefix == StringTable.xjd(-301400245))
								{
									return 2;
								}

								return -1;
							}

							break;
						case 'v':
							if (prefix == StringTable.xjd(-301400202))
							{
								stream.Seek(0L, SeekOrigin.Begin);
								return 6;
							}

							break;
					}
				}
			}

			// Falls back to parsing the root element as XML from startOffset. format starts at 1
			// and any exception is swallowed, so unreadable XML returns 1, or whatever format was
			// set before the failure.
			stream.Seek(startOffset, SeekOrigin.Begin);
			format = 1;
			try
			{
				xmlReader = new XmlTokenReader(stream);
				xmlReader.MoveToContent();
				if (xmlReader.GetQualifiedName() == null)
				{
					stream.Seek(startOffset, SeekOrigin.Begin);
					return -1;
				}

				rootName = xmlReader.GetQualifiedName();
				bool recognized = false;
				// Root names are dispatched by length and one character, then compared in full.
				// Setting recognized skips the namespace fallback below, even when format stays 1.
				switch (rootName?.Length ?? 0)
				{
					case 8:
						switch (rootName[0])
						{
							case 'W':
								if (rootName == StringTable.xjd(-301338789))
								{
									format = 5;
									recognized = true;
								}

								break;
							case 'd':
								if (rootName == StringTable.xjd(-301400918))
								{
									if (StringTable.xjd(-301400846) ==
										xmlReader.GetAttributeValue(StringTable.xjd(-301426644), null))
									{
										format = 4;
									}

									recognized = true;
								}

								break;
						}

						break;
					case 3:
						switch (rootName[2])
						{
							case 'M':
								if (rootName == StringTable.xjd(-301400945))
								{
									format = 7;
									recognized = true;
								}

								break;
							case 'G':
								if (rootName == StringTable.xjd(-301400943))
								{
									format = 6;
									recognized = true;
								}

								break;
							case 'g':
								if (rootName == StringTable.xjd(-301400933))
								{
									format = 6;
									recognized = true;
								}

								break;
						}

						break;
					case 4:
						switch (rootName[0])
						{
							case 'H':
								recognized = rootName == StringTable.xjd(-301400955);
								break;
							case 'h':
								recognized = rootName == StringTable.xjd(-301426606);
								break;
						}

						if (recognized)
						{
							string rootNamespace = xmlReader.GetAttributeValue(StringTable.xjd(-301380479), null);
							if (!string.IsNullOrEmpty(rootNamespace) && rootNamespace.EndsWith(StringTable.xjd(-301400898)))
							{
								// xhtml
								format = 8;
							}
							else
							{
								// html
								format = 2;
							}
						}

						break;
					case 7:
						if (rootName == StringTable.xjd(-301424875))
						{
							// The attribute is looked up with a namespace argument. Only the
							// expected value turns format into 516; otherwise it stays 1.
							if (StringTable.xjd(-301401037) ==
								xmlReader.GetAttributeValue(StringTable.xjd(-301400891), StringTable.xjd(-301380479)))
							{
								format = 516;
							}

							recognized = true;
						}

						break;
				}

				if (!recognized)
				{
					// Unrecognised roots are classified by their namespace suffix. A third suffix
					// leaves format at 1; with no matching suffix, the lowercased root name is
					// looked up, and any kind other than None, Html and Xml gives 2.
					string namespaceUri = xmlReader.GetAttributeValue(StringTable.xjd(-301380479), null);
					if (namespaceUri != null && namespaceUri.EndsWith(StringTable.xjd(-301400898)))
					{
						// xhtml
						format = 8;
					}
					else if (namespaceUri != null && namespaceUri.EndsWith(StringTable.xjd(-301400967)))
					{
						// html
						format = 2;
					}
					else if (namespaceUri == null || !namespaceUri.EndsWith(StringTable.xjd(-301400972)))
					{
						ElementKind kind = MimeLookup.nsz(xmlReader.GetQualifiedName().ToLower());
						switch (kind)
						{
							case ElementKind.None:
							case ElementKind.Html:
								break;
							default:
								if (kind != ElementKind.Xml)
								{
									format = 2;
								}

								break;
						}
					}
				}
			}
			catch
			{
			}

			stream.Seek(startOffset, SeekOrigin.Begin);
			return format;
		}
		else
		{
			if ((header & 255L) == 77L)
			{
				// Four characters after the lead byte are read and compared lowercased; a match
				// rewinds and returns 3.
				if (StringUtilities.ReadFixedString(reader, 4, isUnicode > 0).ToLower().Equals(StringTable.xjd(-301400991)))
				{
					stream.Seek(0L, SeekOrigin.Begin);
					return 3;
				}
			}
			else if ((header & 255L) == 123L)
			{
				// Bytes two to five of header are compared as one 32-bit value; failing that, the
				// second byte alone decides.
				if ((header >> 8 & 0xFFFFFFFFL) == 1718907484L)
				{
					// rtf
					return 9;
				}

				switch ((char)(header >> 8 & 0xFF))
				{
					case '\t':
					case '\n':
					case '\r':
					case ' ':
					case '"':
					case '{':
					case '}':
						// json
						return 7;
				}
			}
			else if ((header & 255L) == 91)
			{
				// A seekable stream must also end with ']'. The code seeks to the final byte and
				// reads to the end, so lastChar holds the last character read. A forward-only
				// stream is accepted on its first byte alone.
				if (stream.CanSeek)
				{
					stream.Seek(-1L, SeekOrigin.End);
					StreamReader tailReader = new StreamReader(stream);
					char[] buffer = new char[1024];
					char lastChar = ' ';
					while (!tailReader.EndOfStream)
					{
						int read = tailReader.Read(buffer, 0, buffer.Length);
						if (read > 0)
						{
							lastChar = buffer[read - 1];
						}
					}

					stream.Seek(0L, SeekOrigin.Begin);
					if (lastChar == ']')
					{
						// json
						return 7;
					}
					else
					{
						return -1;
					}
				}

				// json
				return 7;
			}
			else if ((header & 16777215L) == 2960685L)
			{
				return 11;
			}
			else if ((header & 1099511627775L) == 250944123462L)
			{
				// Scans lines for one whose name before the colon matches the expected header.
				// That line rewinds the stream and returns 3 if it contains the marker; otherwise
				// scanning stops and the method falls through to -1.
				StreamReader lineReader = new StreamReader(stream);
				bool searching = true;
				while (searching && lineReader.Peek() != -1)
				{
					string line = lineReader.ReadLine();
					int colon = line.IndexOf(':');
					if (colon != -1)
					{
						headerName = line.Substring(0, colon).Trim();
						if (headerName != StringTable.xjd(-301400994) &&
							headerName != StringTable.xjd(-301401013) &&
							headerName != StringTable.xjd(-301400646) &&
							headerName != StringTable.xjd(-301400652) &&
							headerName == StringTable.xjd(-301400679))
						{
							stream.Seek(0L, SeekOrigin.Begin);
							if (line.IndexOf(StringTable.xjd(-301400690)) != -1)
							{
								return 3;
							}

							searching = false;
							continue;
						}
					}
				}
			}
			else if ((header & 1099511627775L) == 297632153940L)
			{
				// After the five matched bytes, one optional byte 13 is skipped, and the bytes
				// left in header must equal 12298 to give code 12.
				header >>= 40;
				if ((header & 255L) == 13L)
				{
					header >>= 8;
				}

				if (header == 12298L)
				{
					return 12;
				}
			}
		}

		stream.Seek(0L, SeekOrigin.Begin);
		return -1;
	}

	/// <summary>
	/// Guesses the delimiter of a text stream from its first two lines and returns it as a
	/// character code, or -1. The stream is rewound to 0 because the reader may buffer past the
	/// lines it returns.
	/// </summary>
	internal static int DetectDelimiter(Stream stream)
	{
		string firstLine;
		string secondLine;
		char[] delimiters = new char[] { ',', '\t', ';', '|', ' ' };
		StreamReader reader = new StreamReader(stream);

		firstLine = null;
		secondLine = null;
		if (reader.Peek() != -1)
		{
			firstLine = reader.ReadLine();
		}

		if (reader.Peek() != -1)
		{
			secondLine = reader.ReadLine();
		}

		stream.Seek(0L, SeekOrigin.Begin);
		if (string.IsNullOrEmpty(firstLine))
		{
			return -1;
		}

		if (string.IsNullOrEmpty(secondLine) && firstLine.Length > 1024)
		{
			return -1;
		}

		int[] firstCounts = new int[delimiters.Length];
		// A total of zero or less means no delimiter or a rejected character, so the text is
		// treated as not delimited.
		if (CountDelimiters(firstLine, delimiters, firstCounts) <= 0)
		{
			return -1;
		}

		int[] secondCounts = null;
		if (!string.IsNullOrEmpty(secondLine))
		{
			secondCounts = new int[delimiters.Length];
			if (CountDelimiters(secondLine, delimiters, secondCounts) <= 0)
			{
				return -1;
			}
		}

		if (secondCounts != null)
		{
			// With two lines, the first delimiter in the order comma, tab, semicolon, pipe, space
			// that has equal non-zero weighted counts on both lines wins. For "a,b;c" and "d,e;f"
			// the comma counts are 2 and 2, so ',' is returned.
			for (int index = 0; index < firstCounts.Length; index++)
			{
				if (firstCounts[index] == secondCounts[index] && firstCounts[index] > 0)
				{
					return delimiters[index];
				}
			}

			return -1;
		}
		else
		{
			// With one line, the highest weighted count wins and ties go to the earlier delimiter:
			// "a b c,d" gives space 2 and comma 2, so ',' wins.
			int best = 0;
			for (int index = 1; index < firstCounts.Length; index++)
			{
				if (firstCounts[index] > firstCounts[best])
				{
					best = index;
				}
			}

			if (delimiters[best] <= '\0')
			{
				return -1;
			}

			return delimiters[best];
		}
	}

	/// <summary>
	/// Fills counts with weighted occurrences, where tab and comma add 2 and the others add 1, and
	/// returns the raw number of delimiters seen. Text inside double quotes is skipped, and an
	/// unclosed quote skips to the end. The method returns -1 at the first control character other
	/// than tab, line feed or carriage return, or at 0x7F. For "a\tb c", tab scores 2, space scores
	/// 1, and the result is 2.
	/// </summary>
	private static int CountDelimiters(string line, char[] delimiters, int[] counts)
	{
		int index;
		char[] chars = line.ToCharArray();
		int d;
		char ch;
		int total = 0;
		for (index = 0; index < chars.Length; index++)
		{
			// ignore the char what in \" \"
			if (chars[index] == '"')
			{
				index++;
				for (; index < chars.Length; index++)
				{
					if (chars[index] == '"')
					{
						break;
					}
				}
			}
			else
			{
				// Count the number of occurrences of the separator
				if (chars[index] < ' ')
				{
					ch = chars[index];
					if (ch != '\t' &&
						ch != '\n' &&
						ch != '\r' &&
						ch != ',' &&
						ch != '.')
					{
						return -1;
					}
				}

				if (chars[index] == '\u007f')
				{
					return -1;
				}

				for (d = 0; d < delimiters.Length; d++)
				{
					if (chars[index] == delimiters[d])
					{
						ch = delimiters[d];
						if (ch == '\t' || ch == ',')
						{
							counts[d] += 2;
						}
						else
						{
							counts[d]++;
						}

						total++;
						break;
					}
				}
			}
		}

		return total;
	}

	public static bool LooksLikeReference(string text)
	{
		return LooksLikeReference(text, false);
	}

	/// <summary>
	/// Returns true when text starts with a digit or '.', or with R or C in either case followed by
	/// a digit. It also returns true when text contains any listed punctuation or space, a
	/// character above 0xFF00, or a '.' while dotIsSpecial is set. Otherwise the result is whether
	/// text parses as a valid cell address; "R1C" and "a-b" give true at once, while "AB12" falls
	/// through.
	/// </summary>
	public static bool LooksLikeReference(string text, bool dotIsSpecial)
	{
		char[] chars = text.ToCharArray();
		if (chars.Length > 0)
		{
			switch (chars[0])
			{
				case '.':
				case '0':
				case '1':
				case '2':
				case '3':
				case '4':
				case '5':
				case '6':
				case '7':
				case '8':
				case '9':
					return true;
			}
		}

		for (int i = 0; i < chars.Length; i++)
		{
			if (i == 0)
			{
				// if (C or R) and (C1 or R1) then True
				if (char.IsDigit(chars[i]))
				{
					return true;
				}
				else
				{
					switch (chars[i])
					{
						case 'C':
						case 'R':
						case 'c':
						case 'r':
							if (i + 1 < chars.Length)
							{
								if (char.IsDigit(chars[i + 1]))
								{
									return true;
								}
							}

							break;
					}
				}
			}

			switch (chars[i])
			{
				case ' ':
				case '!':
				case '"':
				case '#':
				case '$':
				case '%':
				case '&':
				case '\'':
				case '(':
				case ')':
				case '+':
				case ',':
				case '-':
				case '<':
				case '=':
				case '>':
				case '@':
				case '\\':
				case '^':
				case '{':
				case '|':
				case '}':
				case '~':
				case '\u00A0':
				case '’':
				case '”':
				case '\u3000':
					return true;
				case '.':
					if (dotIsSpecial)
					{
						return true;
					}

					break;
				default:
					if (chars[i] > 0xFF00)
					{
						return true;
					}
					break;
			}
		}

		return IsValidCellAddress(text);
	}

	/// <summary>
	/// Returns true at once if text contains '!', '+', '-', '[' or ']'. Otherwise the text must
	/// parse with a row other than -1 and a column no greater than 16383.
	/// </summary>
	public static bool IsCellAddressLike(string text)
	{
		char[] chars = text.ToCharArray();
		int index;
		for (index = 0; index < chars.Length; index++)
		{
			switch (chars[index])
			{
				case '!':
				case '+':
				case '-':
				case '[':
				case ']':
					return true;
			}
		}

		int[] cell = CellsHelper.cbpb(chars, 0, chars.Length - 1, false, 1048575, 16383);
		if (cell == null || cell[0] == -1)
		{
			return false;
		}

		if (cell[1] > 16383)
		{
			return false;
		}

		return true;
	}

	public static bool IsValidCellAddress(string text)
	{
		if (text == null || text == string.Empty)
		{
			return false;
		}

		// The parsed row and column must lie within 0 to 1048575 and 0 to 16383; a null parse
		// result or an empty string gives false.
		int[] cell = CellsHelper.cbpb(text.ToCharArray(), 0, text.Length - 1, false, 1048575, 16383);
		if (cell == null)
		{
			return false;
		}

		int row = cell[0];
		int column = cell[1];
		if (row < 0 || row > 1048575 || column < 0 || column > 16383)
		{
			return false;
		}

		return true;
	}

	public static bool IsValidCellAddress(char[] chars)
	{
		if (chars == null || chars.Length == 0)
		{
			return false;
		}

		int[] cell = CellsHelper.cbpb(chars, 0, chars.Length - 1, false, 1048575, 16383);
		if (cell == null)
		{
			return false;
		}

		int row = cell[0];
		int column = cell[1];
		if (row < 0 || row > 1048575 || column < 0 || column > 16383)
		{
			return false;
		}

		return true;
	}

	internal static void ValidateRow(int row)
	{
		if (row < 0 || row > 1048575)
		{
			throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301273961));
		}
	}

	internal static void ValidateColumn(int column)
	{
		if (column < 0 || column > 16383)
		{
			throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301273858));
		}
	}

	internal static void ValidateRowAndColumn(int row, int column)
	{
		if (row < 0 || row > 1048575)
		{
			throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301273961));
		}

		if (column < 0 || column > 16383)
		{
			throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301273858));
		}
	}

	/// <summary>
	/// Besides each single bound, the last row and column must not precede the first ones, so a
	/// single cell such as (5, 5, 5, 5) passes.
	/// </summary>
	internal static void ValidateRange(int firstRow, int firstColumn, int lastRow, int lastColumn)
	{
		if (firstRow < 0 || firstRow > 1048575)
		{
			throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301273894));
		}

		if (firstColumn < 0 || firstColumn > 16383)
		{
			throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301274053));
		}

		if (lastRow < 0 || lastRow > 1048575 || lastRow < firstRow)
		{
			throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301274087));
		}

		if (lastColumn < 0 || lastColumn > 16383 || lastColumn < firstColumn)
		{
			throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301274108));
		}
	}

	internal static void ValidateRowRange(int firstRow, int lastRow)
	{
		if (firstRow < 0 || firstRow > 1048575)
		{
			throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301273894));
		}

		if (lastRow < 0 || lastRow > 1048575 || lastRow < firstRow)
		{
			throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301274087));
		}
	}

	internal static void ValidateColumnRange(int firstColumn, int lastColumn)
	{
		if (firstColumn < 0 || firstColumn > 16383)
		{
			throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301274053));
		}

		if (lastColumn < 0 || lastColumn > 16383 || lastColumn < firstColumn)
		{
			throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301274108));
		}
	}

	/// <summary>
	/// Appends an increasing number to the default sheet name from the globalization settings until
	/// no sheet has that name. The counter lives on the collection, so a later call continues after
	/// the last number used.
	/// </summary>
	internal static string GenerateSheetName(WorksheetCollection sheets)
	{
		string baseName = sheets.cjet().cirt.GlobalizationSettings.GetDefaultSheetName();
		string name;
		do
		{
			sheets.cjby++;
			name = baseName + NumberFormatter.aped(sheets.cjby);
		}
		while (sheets[name] != null);
		return name;
	}

	/// <summary>
	/// Derives an unused name from name, comparing each candidate against existing sheet names
	/// case-insensitively. Each candidate joins the base name, two table strings and the number. A
	/// candidate of 32 or more characters falls back to the counter-based overload.
	/// </summary>
	internal static string GenerateSheetName(WorksheetCollection sheets, string name)
	{
		int position;
		int index;
		int number = 2;
		bool hasNumber;
		int parsed;
		char[] chars;
		// For "Data (3)", the base becomes "Data" and the first number tried is 4. "Data (x)" and
		// "Data ()" leave hasNumber false, so the base is still stripped but counting starts at 2.
		if (name[name.Length - 1] == ')')
		{
			position = name.LastIndexOf('(');
			hasNumber = false;
			parsed = 0;
			if (position != -1)
			{
				chars = name.ToCharArray();
				name = name.Substring(0, position).TrimEnd();
				position++;
				for (; position < chars.Length - 1; position++)
				{
					if (char.IsDigit(chars[position]))
					{
						hasNumber = true;
						parsed = (parsed * 10) + (chars[position] - '0');
					}
					else
					{
						hasNumber = false;
						break;
					}
				}
			}

			if (hasNumber)
			{
				number = parsed + 1;
			}
		}

		string candidate;
		System.Collections.Hashtable existing = new System.Collections.Hashtable(sheets.Count);
		for (index = 0; index < sheets.Count; index++)
		{
			existing.Add(sheets[index].Name.ToUpper(), sheets[index]);
		}

		while (true)
		{
			candidate = name + StringTable.xjd(-301274012) + NumberFormatter.aped(number) + StringTable.xjd(-301355198);
			if (candidate.Length >= 32)
			{
				return GenerateSheetName(sheets);
			}

			if (existing[candidate.ToUpper()] == null)
			{
				return candidate;
			}

			number++;
		}
	}
}
