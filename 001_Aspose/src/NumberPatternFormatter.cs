/// <summary>
/// Formats a number in two stages: a base ilp formatter first produces plain text, which is then
/// rewritten segment by segment against the digit placeholders parsed from a pattern. Initialize
/// loads the runs of placeholders per segment, their positions and the mark tables from an iip
/// builder. Format and Accepts read that state. FormatNumber lets the subclass replace literals and
/// widens placeholders whose digits overflow the room the text gives them. It then copies text and
/// placeholder output into a longer result, filling right-to-left segments backwards.
/// </summary>
internal abstract class NumberPatternFormatter : NumberFormatBase
{
	protected char decimalSeparator;

	protected char groupSeparator;

	private ilp baseFormat;

	/// <summary>
	/// One array of placeholder formatters per segment; a null entry leaves that segment's text to
	/// be copied unchanged.
	/// </summary>
	private CharSkipper[][] segmentRuns;

	private int[][] segmentSizes;

	/// <summary>
	/// Set for segments whose placeholders are matched from the right end of the text, backwards.
	/// </summary>
	private FlagSet2 bidiFlags;

	private int[] startMarks;

	private int[] featureMarks;

	private int[] tagMarks;

	private int[] spanMarks;

	/// <summary>
	/// Extra characters added to every output length; startMarks is loaded only when this is
	/// positive.
	/// </summary>
	private int committedLength;

	protected abstract char[] ReplaceLiterals(char[] text, int[] starts, int[] offsets);

	internal NumberPatternFormatter(FormatContext2 context)
		: base(context)
	{
	}

	internal override ConvertedValue Format(FormatContext context, double value, FormatFlags flags)
	{
		ConvertedValue converted = baseFormat.Format(context, value, flags);
		return FormatNumber(converted.brto(), context, flags);
	}

	internal ConvertedValue FormatNumber(char[] text, FormatContext context, FormatFlags flags)
	{
		// segmentStarts[i] begins segment i and segmentStarts[i + 1] ends it, while
		// segmentOffsets[i] skips leading characters such as a minus sign. ReplaceLiterals
		// receives both arrays after their outer entries are set.
		int[] segmentStarts = new int[segmentRuns.Length + 1];
		int[] segmentOffsets = new int[segmentStarts.Length];
		segmentStarts[0] = 0;
		if (text.Length != 0 && text[0] == '-')
		{
			segmentOffsets[0] = 1;
		}
		else
		{
			segmentOffsets[0] = 0;
		}
		segmentStarts[segmentStarts.Length - 1] = text.Length;
		segmentOffsets[segmentOffsets.Length - 1] = 0;
		text = ReplaceLiterals(text, segmentStarts, segmentOffsets);
		int extraLength = committedLength;
		// extraBySegment starts as the shared startMarks array and is copied before its first
		// change, so the pattern's own table is never altered.
		int[] extraBySegment = startMarks;
		// spanMarks[segment] caps how many digit placeholders (ValueKind FormatFlags.apt) are
		// examined in a segment; a cap below 1 skips the segment.
		if (spanMarks != null)
		{
			CharSkipper[][] runs = segmentRuns;
			for (int segment = 0; segment < runs.Length; segment++)
			{
				if (spanMarks[segment] < 1)
				{
					continue;
				}
				CharSkipper[] run = runs[segment];
				int remaining = spanMarks[segment];
				int[] sizes = segmentSizes[segment];
				int available = segmentStarts[segment + 1] - (segmentStarts[segment] + segmentOffsets[segment]);
				// The walk starts at the last placeholder. The first placeholder whose position
				// exceeds the room takes the shortfall through SetFractionDigits. Each later one
				// takes its integer digits through CopyIntegerToFractionDigits, and the ones
				// before it are cleared.
				if (bidiFlags[segment])
				{
					int added = 0;
					bool firstDigit = true;
					bool grouping = aikr.biin();
					for (int index = run.Length - 1; index > -1; index--)
					{
						if (run[index].ValueKind() != FormatFlags.apt)
						{
							continue;
						}
						FractionFormatter formatter = (FractionFormatter)run[index];
						if (!firstDigit)
						{
							formatter.CopyIntegerToFractionDigits();
							added += (grouping ? formatter.ComputeResultLength() : formatter.GetIntegerDigits());
						}
						else if (sizes[index] > available)
						{
							firstDigit = false;
							if (extraBySegment == startMarks)
							{
								if (extraBySegment == null)
								{
									extraBySegment = new int[runs.Length];
								}
								else
								{
									extraBySegment = new int[extraBySegment.Length];
									System.Array.Copy(startMarks, 0, extraBySegment, 0, extraBySegment.Length);
								}
							}
							if (grouping)
							{
								int integerDigits = formatter.GetIntegerDigits();
								int size = sizes[index];
								// With grouping, a width of w characters holds w - (w - 1) / 4
								// digits: width 9 ("1,234,567") holds 7 digits and width 5 holds
								// 4. With size 9, room 5 and 4 integer digits, SetFractionDigits
								// receives 7 - 4 = 3 and added grows by 4.
								int digits = size - (size - 1) / 4 - integerDigits;
								if (digits + (digits - 1) / 4 >= available)
								{
									formatter.SetFractionDigits(integerDigits);
									added += formatter.ComputeResultLength();
								}
								else
								{
									formatter.SetFractionDigits(size - (size - 1) / 4 - (available - (available - 1) / 4));
									added += size - available;
								}
							}
							else
							{
								int digits = (sizes[index] - available > formatter.GetIntegerDigits()) ? formatter.GetIntegerDigits() : (sizes[index] - available);
								formatter.SetFractionDigits(digits);
								added += digits;
							}
						}
						else
						{
							formatter.ClearFractionDigits();
						}
						// remaining reaches 1 at the last placeholder the cap allows, which ends
						// the walk.
						if (remaining != 1)
						{
							remaining--;
							continue;
						}
						break;
					}
					if (added > 0)
					{
						extraLength += added;
						extraBySegment[segment] += added;
					}
					continue;
				}
				// Here the end of a placeholder is its position plus its integer digits. Position
				// 2 with 3 digits in a room of 4 gives an end of 5 and a shortfall of 1. Only
				// extraLength grows here, not extraBySegment.
				bool firstPass = true;
				for (int position = 0; position < run.Length; position++)
				{
					if (run[position].ValueKind() != FormatFlags.apt)
					{
						continue;
					}
					FractionFormatter digitFormatter = (FractionFormatter)run[position];
					if (!firstPass)
					{
						digitFormatter.CopyIntegerToFractionDigits();
						extraLength += digitFormatter.GetIntegerDigits();
					}
					else
					{
						int end = sizes[position] + digitFormatter.GetIntegerDigits();
						if (end > available)
						{
							firstPass = false;
							end = ((!(end - available > digitFormatter.GetIntegerDigits())) ? (end - available) : digitFormatter.GetIntegerDigits());
							extraLength += end;
							digitFormatter.SetFractionDigits(end);
						}
						else
						{
							digitFormatter.ClearFractionDigits();
						}
					}
					if (remaining != 1)
					{
						remaining--;
						continue;
					}
					break;
				}
			}
		}
		// A per-call copy of tagMarks, because the loops below overwrite its entries with output
		// positions.
		int[] marks = null;
		if (tagMarks != null)
		{
			marks = new int[tagMarks.Length];
			if (marks.Length == 1)
			{
				marks[0] = tagMarks[0];
			}
			else
			{
				System.Array.Copy(tagMarks, marks, marks.Length);
			}
		}
		char[] result = null;
		int outPos = 0;
		int inPos = 0;
		// With no added length and no marks, the text from ReplaceLiterals is returned unchanged.
		if (extraLength > 0 || marks != null)
		{
			result = new char[text.Length + extraLength];
			int markIndex = 0;
			outPos = 0;
			inPos = 0;
			CharSkipper[][] runs = segmentRuns;
			for (int segment = 0; segment < runs.Length; segment++)
			{
				if (runs[segment] == null)
				{
					continue;
				}
				int segmentStart = segmentStarts[segment] + segmentOffsets[segment];
				int segmentEnd = segmentStarts[segment + 1];
				// Literal text between the previous segment and this one, including a skipped
				// sign, is copied as it is.
				int gap = segmentStart - inPos;
				if (gap > 0)
				{
					System.Array.Copy(text, inPos, result, outPos, gap);
					inPos = segmentStart;
					outPos += gap;
				}
				CharSkipper[] run = runs[segment];
				int[] sizes = segmentSizes[segment];
				// outPos jumps to the end of the segment, widened by its extra length. Each chunk
				// of text or placeholder output is then placed just before the last one written.
				// Marks are assigned downward from featureMarks[segment] - 1.
				if (bidiFlags[segment])
				{
					if (featureMarks != null)
					{
						markIndex = featureMarks[segment] - 1;
					}
					outPos += segmentEnd - segmentStart;
					if (extraBySegment != null)
					{
						outPos += extraBySegment[segment];
					}
					inPos = segmentEnd;
					int previousSize = 0;
					for (int index = run.Length - 1; index > -1; index--)
					{
						int count = System.Math.Min(inPos - segmentStart, sizes[index] - previousSize);
						previousSize = sizes[index];
						if (count > 0)
						{
							outPos -= count;
							inPos -= count;
							System.Array.Copy(text, inPos, result, outPos, count);
						}
						ConvertedValue converted = run[index].FormatDigits(context, System.TypeCode.Double, 0.0, flags);
						if (converted.brtn() > 0)
						{
							char[] chars = converted.brto();
							outPos -= chars.Length;
							System.Array.Copy(chars, 0, result, outPos, chars.Length);
						}
						count = converted.brts();
						if (count <= 0)
						{
							continue;
						}
						int k = count - 1;
						while (k > -1)
						{
							// Each mark is combined through ConvertedValue.brtj with the output
							// position of the placeholder's k-th mark offset.
							marks[markIndex] = ConvertedValue.brtj(marks[markIndex], outPos + converted.brtq(k));
							k--;
							markIndex--;
						}
					}
					int tail = inPos - segmentStart;
					if (tail > 0)
					{
						outPos -= tail;
						inPos -= tail;
						System.Array.Copy(text, inPos, result, outPos, tail);
					}
					outPos += segmentEnd - segmentStart;
					if (extraBySegment != null)
					{
						outPos += extraBySegment[segment];
					}
					inPos = segmentEnd;
					if (featureMarks != null)
					{
						markIndex = featureMarks[segment];
					}
					continue;
				}
				// Text is copied up to each placeholder's position, shifted by GetDigitBalance for
				// digit placeholders. The placeholder's own output follows, and its marks are
				// recorded in increasing order.
				int lastSize = 0;
				for (int position = 0; position < run.Length; position++)
				{
					int size = sizes[position];
					CharSkipper skipper = run[position];
					if (skipper.ValueKind() == FormatFlags.apt)
					{
						size += ((FractionFormatter)skipper).GetDigitBalance();
					}
					int copyCount = System.Math.Min(segmentEnd - inPos, size - lastSize);
					lastSize = size;
					if (copyCount > 0)
					{
						System.Array.Copy(text, inPos, result, outPos, copyCount);
						outPos += copyCount;
						inPos += copyCount;
					}
					ConvertedValue digitValue = skipper.FormatDigits(context, System.TypeCode.Double, 0.0, flags);
					copyCount = digitValue.brts();
					if (copyCount > 0)
					{
						for (int k = 0; k < copyCount; k++)
						{
							marks[markIndex] = ConvertedValue.brtj(marks[markIndex], outPos + digitValue.brtq(k));
							markIndex++;
						}
					}
					if (digitValue.brtn() > 0)
					{
						char[] digitChars = digitValue.brto();
						System.Array.Copy(digitChars, 0, result, outPos, digitChars.Length);
						outPos += digitChars.Length;
					}
				}
			}
			int rest = text.Length - inPos;
			if (rest > 0)
			{
				System.Array.Copy(text, inPos, result, outPos, rest);
			}
			text = result;
		}
		return ConvertedValue.brti(flags, bbrw.alku(), text, marks);
	}

	/// <summary>
	/// When the pattern has no runs, only the base formatter is created.
	/// </summary>
	protected void Initialize(iip pattern, string text)
	{
		segmentRuns = pattern.GetSegmentRuns();
		baseFormat = new ilp(bbrw, text);
		if (segmentRuns != null)
		{
			int[][] sizes = pattern.GetSegmentSizes();
			segmentSizes = sizes;
			committedLength = pattern.GetCommittedLength();
			if (committedLength > 0)
			{
				startMarks = pattern.GetStartMarks();
			}
			bidiFlags = pattern.GetBidiState();
			tagMarks = pattern.GetTagMarks();
			featureMarks = pattern.GetFeatureMarks();
			if ((spanMarks = pattern.GetSpanMarks()) != null)
			{
				text.IndexOf('.');
			}
		}
	}

	/// <summary>
	/// Negative results encode the next scan position p as -p - 1, so a character at index 4
	/// returns -6, meaning position 5. Literal text from start up to index is appended to the
	/// pending text before a placeholder is handled.
	/// </summary>
	protected int ParsePatternChar(char[] pattern, int index, int end, int start, iip builder)
	{
		switch (pattern[index])
		{
		// '0' flushes with true and '?' with false. The second argument is true when the
		// placeholder directly follows another of its kind, or follows one across a ',' while
		// aikr.biin() holds and aikr.biik() is negative.
		case '0':
			if (start < index)
			{
				builder.GetPendingText().Append(pattern, start, index - start);
				builder.Flush(true, false);
			}
			else
			{
				builder.Flush(true, index > 0 && (pattern[index - 1] == '0' || (index > 1 && aikr.biin() && aikr.biik() < 0 && pattern[index - 1] == ',' && pattern[index - 2] == '0')));
			}
			builder.GetFullText().Append('#');
			return -index - 2;
		case '#':
			if (start < index)
			{
				builder.GetPendingText().Append(pattern, start, index - start);
			}
			builder.Flush();
			builder.GetFullText().Append('#');
			return -index - 2;
		// A ',' becomes a grouping mark only while aikr.biik() is negative; otherwise index + 1 is
		// returned in plain form.
		case ',':
			if (aikr.biik() > -1)
			{
				return index + 1;
			}
			if (start < index)
			{
				builder.GetPendingText().Append(pattern, start, index - start);
			}
			builder.GetFullText().Append(',');
			return -index - 2;
		// While aikr.biik() is negative, a '.' records the length of the full text through
		// aikr.biij. Otherwise the decimal separator is added as literal text.
		case '.':
			if (start < index)
			{
				builder.GetPendingText().Append(pattern, start, index - start);
			}
			if (aikr.biik() < 0)
			{
				builder.Flush(true, builder.GetFullText().Length);
				aikr.biij(builder.GetFullText().Length);
				builder.GetFullText().Append('.');
			}
			else
			{
				builder.GetPendingText().Append(decimalSeparator);
			}
			return -index - 2;
		case '?':
			if (start < index)
			{
				builder.GetPendingText().Append(pattern, start, index - start);
				builder.Flush(false, false);
			}
			else
			{
				builder.Flush(false, index > 0 && (pattern[index - 1] == '?' || (index > 1 && aikr.biin() && aikr.biik() < 0 && pattern[index - 1] == ',' && pattern[index - 2] == '?')));
			}
			builder.GetFullText().Append('#');
			return -index - 2;
		case '[':
			if (start < index)
			{
				builder.GetPendingText().Append(pattern, start, index - start);
			}
			return -bbrw.alkp(pattern, index, end, builder.GetPendingText(), false) - 1;
		default:
			return yzg(pattern, index, end, start, builder.GetPendingText());
		}
	}

	/// <summary>
	/// Each separator comes from bbrw.alla() when that supplies a non-zero character, and otherwise
	/// from the defaults of the chart format.
	/// </summary>
	protected void LoadSymbols(ChartFormat format)
	{
		jzq symbols = bbrw.alla();
		if (symbols != null)
		{
			if (symbols.ldl() != 0)
			{
				decimalSeparator = symbols.ldl();
			}
			else
			{
				decimalSeparator = format.xoy().wgm();
			}
			if (symbols.bwkm() != 0)
			{
				groupSeparator = symbols.bwkm();
			}
			else
			{
				groupSeparator = format.xoy().wgn();
			}
		}
		else
		{
			decimalSeparator = format.xoy().wgm();
			groupSeparator = format.xoy().wgn();
		}
	}

	/// <summary>
	/// Every placeholder in every non-null run must accept the format; with no runs the result is
	/// true.
	/// </summary>
	public override bool Accepts(ChartFormat format)
	{
		LoadSymbols(format);
		baseFormat.Accepts(format);
		if (segmentRuns != null)
		{
			for (int i = 0; i < segmentRuns.Length; i++)
			{
				if (segmentRuns[i] != null)
				{
					CharSkipper[] run = segmentRuns[i];
					foreach (CharSkipper skipper in run)
					{
						if (!skipper.Accepts(format))
						{
							return false;
						}
					}
				}
			}
		}
		return true;
	}
}
