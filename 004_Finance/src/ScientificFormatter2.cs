/*
 * Formats numbers in scientific notation on top of NumberFormatBase. ParseSection compiles a
 * format section: it records where the exponent starts, takes the precision from the parse state,
 * turns the exponent's digit placeholders into output text, and notes whether the format forces an
 * exponent sign. ScaleValue rounds a value to that precision in mantissa terms, and ApplyPositions
 * then finds the decimal separator and the exponent in the produced characters, inserting a '+'
 * after E when the sign is forced. Both read precision and forceExponentSign, which only
 * ParseSection sets, and the decimal separator comes from host settings at construction and is
 * read again on Release.
 */
using System;


	internal sealed class ScientificFormatter2 : NumberFormatBase
	{


		private int exponentPosition;
		private int precision;
		private char decimalSeparator;
		private bool forceExponentSign;

		internal ScientificFormatter2(ColorParser forMantissa, string formatString) : base(forMantissa, formatString)
		{
			ApplySettings(source.GetHost());
		}

		protected override double ScaleValue(double instNumberToUse)
		{
			// Zero returns at once, because Log10(0) is negative infinity and yields no exponent.
			if (instNumberToUse == 0)
				return 0;
			bool isNegative = false;
			if (instNumberToUse < 0)
			{
				isNegative = true;
				instNumberToUse = -instNumberToUse;
			}
			// Normalises the magnitude to a mantissa of about 1 to 10: for 12345, e is 4, scale is
			// 10^4 and the mantissa 1.2345 is rounded before being multiplied back, while 0.05
			// gives e = -2 and a mantissa of 5.
			int e = (int)Math.Floor(Math.Log10(instNumberToUse));
			double scale = Math.Pow(10, e);
			instNumberToUse /= scale;
			// A small upward nudge so a mantissa stored just below a rounding midpoint still
			// rounds up.
			instNumberToUse += 5e-15;
			instNumberToUse = DoubleMath.RoundAwayFromZero(instNumberToUse, precision);
			instNumberToUse *= scale;
			return isNegative ? -instNumberToUse : instNumberToUse;
		}

		protected override char[] ApplyPositions(char[] ch, int[] beginpos, int[] end)
		{
			// Index 1 holds the decimal separator's position and length and index 2 the exponent's
			// position and its length including the sign, with -1 meaning not found yet.
			beginpos[1] = -1;  // punct0

			// scan for decimal and exp characters
			for (int i = 0; i < ch.Length; ++i)
			{
				if (ch[i] == decimalSeparator)
				{
					beginpos[1] = i; // punct0
					end[1] = 1;      // punct0Len
				}
				else if (ch[i] == 'e' || ch[i] == 'E')
				{
					// An exponent with no earlier decimal separator places a zero-length separator
					// at the E.
					if (beginpos[1] < 0)
					{
						beginpos[1] = i; // punct0
						end[1] = 0;      // punct0Len
					}
					beginpos[2] = i;     // punct1
					if (i + 1 < ch.Length)
					{
						if (ch[i + 1] == '-' || ch[i + 1] == '+')
							end[2] = 2;      // punct1Len
						else if (forceExponentSign)
						{
							// need to add '+' to the end of the 'E' so that parser
							// does not strip exponent
							char[] newch = new char[ch.Length + 1];
							// Copies the characters up to and including E, writes '+', then shifts
							// the rest one place right; beginpos[3] records the new array length.
							Array.Copy(ch, 0, newch, 0, i + 1);
							newch[i + 1] = '+';
							Array.Copy(ch, i + 1, newch, i + 2, ch.Length - i - 1);
							ch = newch;
							end[2] = 2;      // punct1Len
							beginpos[3] = ch.Length; //  punct1End
						}
						else
							end[2] = 1;
					}
					// Returns at the first E, so any characters after it are not scanned for a
					// separator.
					return ch;
				}
			}

			// With neither a separator nor an exponent, both markers sit at the end of the array
			// with zero length.
			if (beginpos[1] < 0)
			{
				beginpos[1] = ch.Length;  // punct0
				end[1] = 0;  // punct0Len
			}

			beginpos[2] = ch.Length; //  punct1
			end[2] = 0;  //  punct1Len

			return ch;
		}


		protected override void ParseSection(char[] numstrList, int stringPosition, int stringLength, ParseState2 forPosAndNeg, SegmentWriter destination)
		{
			// Reset for each section: the exponent sign stays forced unless the first sign in the
			// exponent part is '-'.
			forceExponentSign = true;
			precision = forPosAndNeg.edf();

			forPosAndNeg.edg(-1);  //  punct0
			forPosAndNeg.edh(-1);  //  punct1

			while (stringPosition < stringLength)
			{
				char c = numstrList[stringPosition];
				if (c == 'E' || c == 'e')
				{
					// punct1
					if (forPosAndNeg.edh() < 0)
					{
						// If no decimal separator was seen, two groups are closed at the current
						// output end; otherwise one group is closed just past the separator.
						if (forPosAndNeg.edg() < 0)
						{
							// punct0
							exponentPosition = destination.GetOutputText().Length;
							destination.CloseGroup(true, exponentPosition);
							destination.CloseGroup(true, exponentPosition);

						}
						else
						{
							exponentPosition = forPosAndNeg.edg(); // punct0
							destination.CloseGroup(false, forPosAndNeg.edg() + 1); // punct0
						}

						forPosAndNeg.edh(destination.GetOutputText().Length);  // punct1
						destination.GetOutputText().Append('E');

						// pastZeroOrPound turns true at the first '0', after which '#' and '?'
						// also emit '0', so E#0# emits #00 and, after the trailing clean-up,
						// becomes E00.
						bool pastZeroOrPound = false;
						// Only the first '+' or '-' in the exponent is taken as its sign, and it
						// is not written to the output; later signs are handed to ParseToken.
						bool seenLeadPlus = true;
						++stringPosition;
						while (stringPosition < stringLength)
						{
							switch (numstrList[stringPosition])
							{
								case '0':
									destination.FlushPending();
									pastZeroOrPound = true;
									destination.GetOutputText().Append('0');
									break;
								case '#':
									destination.FlushPending();
									destination.GetOutputText().Append(pastZeroOrPound ? '0' : '#');
									break;
								case '?':
									destination.MarkPosition(false);
									destination.FlushPending();
									destination.GetOutputText().Append(pastZeroOrPound ? '0' : '#');
									break;
								case '+':
									if (seenLeadPlus)
									{
										seenLeadPlus = false;
									}
									else
									{
										stringPosition = ParseToken(numstrList, stringPosition, stringLength, forPosAndNeg, destination);
										continue;
									}
									break;
								case '-':
									if (seenLeadPlus)
									{
										seenLeadPlus = false;
										forceExponentSign = false;
									}
									else
									{
										stringPosition = ParseToken(numstrList, stringPosition, stringLength, forPosAndNeg, destination);
										continue;
									}
									break;
								case '.':
									// A '.' in the exponent moves itself and everything after it
									// into pending text, drops '#' placeholders, and consumes the
									// rest of the section.
									destination.GetPendingText().Append('.');
									++stringPosition;
									while (stringPosition < stringLength)
									{
										if (numstrList[stringPosition] == '#')
											++stringPosition;
										else
										{
											stringPosition = FormatterBase.CopyToken(numstrList, stringPosition, stringLength, destination.GetPendingText());
										}
									}
									continue; // do not fall through
								default:
									stringPosition = ParseToken(numstrList, stringPosition, stringLength, forPosAndNeg, destination);
									continue;
							}
							++stringPosition;
						}

						continue;
					}
					else
					{
						// duplicate exponent symbol
						destination.GetPendingText().Append(numstrList[stringPosition]);
					}
				}
				else
				{
					stringPosition = ParseToken(numstrList, stringPosition, stringLength, forPosAndNeg, destination);
					continue;
				}
				++stringPosition;
			}

			destination.CloseGroup(true, destination.GetOutputText().Length);

			// Removes each '#' after the exponent marker, leaving only the forced digits, and an
			// exponent left with no digits gets a single '0', so E## ends as E0.
			for (int i = destination.GetOutputText().Length - 1; i > forPosAndNeg.edh(); --i)
			{
				if (destination.GetOutputText()[i] == '#')
					destination.GetOutputText().Remove(i, 1);
			}
			if (forPosAndNeg.edh() + 1 == destination.GetOutputText().Length)
				destination.GetOutputText().Append('0');
		}

		private void ApplySettings(FormatSettings crc)
		{
			// Only the decimal separator is read; Release calls this again so a changed settings
			// object takes effect.
			decimalSeparator = crc.GetFormatInfo().ncu();
		}


		public override void Release(FormatSettings crc)
		{
			base.Release(crc);
			ApplySettings(crc);
		}
	}
