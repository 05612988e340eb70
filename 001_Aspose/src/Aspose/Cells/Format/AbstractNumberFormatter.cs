/*
 * Base class for number-style cell formatters. Format turns a DateTime, Int32 or Double into a
 * double, multiplies it by the pattern coefficient and passes it to the subclass's FormatNumber;
 * Boolean and other types take the shared fallback paths. FixCommonPattern is the pre-pass
 * subclasses run on their pattern text: it rebuilds m_PatternInfo (precision, integer digit count,
 * decimal position, coefficient from commas and percent, grouping and parenthesis flags) and may
 * write a rewritten pattern into the caller's StringBuilder. PrecisionAsDisplayed and Format read
 * that state, so the pre-pass must run first. FixPattern chains the pre-pass with a field scan
 * through ProcessPatternField.
 */
using System;
using System.Text;

namespace Aspose.Cells.Format
{
	internal abstract class AbstractNumberFormatter : AbstractCellsFormatter
	{
		/// <summary>
		/// Filled by FixCommonPattern, or shared from another formatter as the scientific formatter
		/// does; read by Format, PrecisionAsDisplayed and subclasses.
		/// </summary>
		protected NumberPatternInfo m_PatternInfo;

		protected abstract double GetDisplayValue(double dv);
		internal abstract FormattedInfo FormatNumber(FormatOptions options, double dv, NumberPatternType npt);

		internal AbstractNumberFormatter(CellsFormatterParams formatterParams)
			: base(formatterParams)
		{
		}

		/// <summary>
		/// Scales into display units, lets the subclass round, then scales back. With a percent
		/// pattern (Coefficient 100), 0.12345 becomes 12.345, is rounded by GetDisplayValue and
		/// divided by 100 again.
		/// </summary>
		internal override double PrecisionAsDisplayed(double dv)
		{
			return this.GetDisplayValue(dv * this.m_PatternInfo.Coefficient) / this.m_PatternInfo.Coefficient;
		}

		internal NumberPatternInfo NumberPatternInfo
		{
			get
			{
				return this.m_PatternInfo;
			}
		}

		/// <summary>
		/// Values reaching FormatNumber from here are already in display units: 0.5 under a percent
		/// pattern arrives as 50.
		/// </summary>
		public override FormattedInfo Format(FormatOptions options, TypeCode type, object value, NumberPatternType npt)
		{
			switch (type)
			{
				case TypeCode.DateTime:
					return this.FormatNumber(options, ((double)ToDouble((DateTime)value) * this.m_PatternInfo.Coefficient), npt);
				case TypeCode.Int32:
					return this.FormatNumber(options, ((double)(int)value * this.m_PatternInfo.Coefficient), npt);
				case TypeCode.Double:
					return this.FormatNumber(options, (double)value * this.m_PatternInfo.Coefficient, npt);
				case TypeCode.Boolean:
					return this.FormatBoolean(options, (bool)value, npt);
				default:
					return this.FormatUnknowValue(value, type, npt);
			}
		}

		/// <summary>
		/// Returns true when sb now holds the effective pattern text for cs[start..end); false
		/// means neither the pre-pass nor the field scan reported a rewrite, so the original range
		/// stands.
		/// </summary>
		protected bool FixPattern(char[] cs, int start, int end, StringBuilder sb)
		{
			bool anyFixed = false;
			int oldLength = sb.Length;
			if (this.FixCommonPattern(cs, start, end, sb))
			{
				// A rewritten pattern from the pre-pass replaces cs and is cut from sb, so the
				// scan below re-reads it from index 0 and appends it itself; without the
				// truncation the text would appear twice.
				if (sb.Length > oldLength)
				{
					cs = sb.ToString(oldLength, sb.Length - oldLength).ToCharArray();
					sb.Length = oldLength;
					start = 0;
					end = cs.Length;
				}
				anyFixed = true;
			}

			// The scan covers the caller's range, or all of cs when it is the rewritten copy.
			int rangeBegin = start;
			int toAppendPos = start;

			// ProcessPatternField returns the next index, or -(i)-1 when everything before i is
			// already in sb; i then starts the unflushed text. A return of -6 means resume at 5
			// and flush from 5 on.
			while (start < end)
			{
				start = this.ProcessPatternField(cs, start, end, toAppendPos, sb);

				if (start < 0)
				{
					start = -start - 1;
					toAppendPos = start;
				}
			}

			// Something was flushed during the scan, so the unflushed tail is appended to make sb
			// complete.
			if (toAppendPos > rangeBegin)
			{
				if (toAppendPos < end)
				{
					sb.Append(cs, toAppendPos, end - toAppendPos);
				}
				return true;
			}

			// The scan flushed nothing but the pre-pass reported a change, so the range is copied
			// unchanged to keep sb complete.
			if (anyFixed)
			{
				sb.Append(cs, rangeBegin, end - rangeBegin);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Scans cs[start..end) once, filling a fresh m_PatternInfo and dropping scaling commas.
		/// Positions are measured in output coordinates: sb.Length + start - toAppendPos is where
		/// cs[start] lands once pending text is flushed. Returns true when sb holds the rewritten
		/// pattern, false when nothing was flushed and cs can be used as is.
		/// </summary>
		protected bool FixCommonPattern(char[] cs, int start, int end, StringBuilder sb)
		{
			this.m_PatternInfo = new NumberPatternInfo();


			int precision = 0;
			bool hasPercent = false;
			bool foundDecimalPt = false;
			int sigcnt = 0;
			double coChanged = 1;
			int patternBegin = start;
			// Output position of each integer placeholder, used to put grouping commas back.
			int[] patternPos = new int[end - start];
			int toAppendPos = start;

			while (start < end)
			{
				switch (cs[start])
				{
					case '0':
						// Digits after the first '.' count toward Precision; before any '.' they
						// are integer placeholders.
						if (foundDecimalPt)
						{
							precision++;
							this.m_PatternInfo.IsEmptyDecimalPart = false;
						}
						else if (this.m_PatternInfo.DecimalPos < 0)
						{
							this.m_PatternInfo.IsEmptyIntegerPart = false;
							// A Coefficient below 1 here means commas came just before this digit,
							// so they were a thousands separator, not scaling; the reset to 1
							// below undoes the scaling. In "#,##0" the comma sets 0.001, then the
							// next '#' marks grouping and restores 1.
							if (this.m_PatternInfo.Coefficient < 1)
							{
								this.m_PatternInfo.HasThousandGroup = true;
							}

							patternPos[sigcnt] = sb.Length + start - toAppendPos;
							sigcnt++;
						}

						this.m_PatternInfo.Coefficient = 1;
						break;

					case '#':
					case '?':
						if (this.m_PatternInfo.DecimalPos < 0)
						{
							if (this.m_PatternInfo.Coefficient < 1)
							{
								this.m_PatternInfo.HasThousandGroup = true;
							}

							patternPos[sigcnt] = sb.Length + start - toAppendPos;
							sigcnt++;
						}
						else
						{
							if (foundDecimalPt)
							{
								precision++;
							}
						}
						this.m_PatternInfo.Coefficient = 1;
						break;

					// Several '%' signs still give one factor of 100, applied after the scan.
					case '%':
						if (!hasPercent)
						{
							hasPercent = true;
						}
						break;

					// Only the first '.' is the decimal point. Commas just before it scale the
					// value, so their factor is kept in coChanged and combined at the end; "0,.00"
					// keeps 0.001.
					case '.':
						if (this.m_PatternInfo.DecimalPos < 0)
						{
							this.m_PatternInfo.DecimalPos = sb.Length + start - toAppendPos;
							foundDecimalPt = true;
							coChanged = this.m_PatternInfo.Coefficient;
							this.m_PatternInfo.Coefficient = 1;
						}
						break;

					case ',':
						//放在前面还是后面不确定时，当成千位分割符
						if (start == patternBegin || (start == toAppendPos && sb.Length < 1))
						{
							break;
						}

						// The previous character is read from cs while still pending or from sb
						// once flushed. After a placeholder the comma run is removed and each
						// comma divides by 1000, so "0,," gives 0.000001; after anything else the
						// comma stays as literal text.
						switch (toAppendPos < start ? cs[start - 1] : sb[sb.Length - 1])
						{
							case '#':
							case '0':
							case '?':
								if (toAppendPos < start)
								{
									sb.Append(cs, toAppendPos, start - toAppendPos);
								}
								start++;
								this.m_PatternInfo.Coefficient *= 0.001;

								while (start < end && cs[start] == ',')
								{
									this.m_PatternInfo.Coefficient *= 0.001;
									start++;
								}
								toAppendPos = start;
								continue;

							default:
								break;
						}
						break;

					// Everything after an exponent marker is kept as pattern fields, so exponent
					// digits never count as placeholders or precision.
					case 'E':
					case 'e':
						start++;
						while (start < end)
						{
							start = this.KeepPatternField(cs, start, end, toAppendPos, sb);

							if (start < 0)
							{
								start = -start - 1;
								toAppendPos = start;
							}
						}

						continue;

					// A fraction slash discards an earlier '%' and stops precision counting;
					// DecimalPos is kept, so after a '.' the digits past the slash are not counted
					// at all.
					case '/':
						hasPercent = false;
						foundDecimalPt = false;
						break;

					case '(':
						this.m_PatternInfo.HasParenthesis = true;
						break;
					// The escaped character is skipped; an escaped '(' still sets HasParenthesis.
					case '\\':
						start++;
						if (start < end)
						{
							if (cs[start] == '(')
							{
								this.m_PatternInfo.HasParenthesis = true;
							}
							start++;
						}
						continue;

					// KeepPatternField uses the same return convention: -(i)-1 means text before i
					// is already in sb.
					default:
						start = this.KeepPatternField(cs, start, end, toAppendPos, sb);

						if (start < 0)
						{
							start = -start - 1;
							toAppendPos = start;
						}

						continue;
				}

				start++;
			}

			// Final Coefficient is the trailing-comma factor times the pre-'.' factor, then times
			// 100 for percent; "0,%" ends with 0.001 * 100 = 0.1.
			if (coChanged != 1)
			{
				this.m_PatternInfo.Coefficient *= coChanged;
			}

			if (hasPercent)
			{
				this.m_PatternInfo.Coefficient *= 100;
			}

			this.m_PatternInfo.Precision = precision;
			// Significand is the total placeholder count: integer placeholders plus decimal
			// digits.
			this.m_PatternInfo.Significand = sigcnt + precision;

			if (this.m_PatternInfo.HasThousandGroup)
			{
				if (toAppendPos < end)
				{
					sb.Append(cs, toAppendPos, end - toAppendPos);
				}

				// Commas were stripped above, so grouping is rebuilt. With 1 to 3 integer
				// placeholders a prefix goes before the first one so a comma is followed by at
				// least three digits: "0" becomes "#,##0", "00" becomes "#,#00".
				if (sigcnt < 4)
				{
					//加2个冗余位来防止格式化时出现大数越界问题(#c6061)
					string fix;
					switch (sigcnt)
					{
						case 1:
							fix = "#,##";
							break;
						case 2:
							fix = "#,#";
							break;
						default:
							fix = "#,";
							break;
					}


					sb.Insert(patternPos[0], fix);
				}
				else
				{
					// With 4 or more, a comma goes before every third placeholder from the right;
					// inserting right to left keeps earlier stored positions valid. Seven
					// placeholders get commas at patternPos[4], then patternPos[1].
					sigcnt -= 3;

					for (; sigcnt > 0; sigcnt -= 3)
					{
						sb.Insert(patternPos[sigcnt], ',');
					}
				}
				return true;
			}

			if (toAppendPos > patternBegin)
			{
				if (toAppendPos < end)
				{
					sb.Append(cs, toAppendPos, end - toAppendPos);
				}
				return true;
			}

			return false;
		}


		/// <summary>
		/// Digits, signs, separators and exponent markers are stepped over without changing output;
		/// other characters go to the base handling.
		/// </summary>
		protected override int ProcessPatternField(char[] cs, int start, int end, int toAppendPos, StringBuilder sb)
		{
			switch (cs[start])
			{
				case '#':
				case '+':
				case ',':
				case '-':
				case '.':
				case '0':
				case 'E':
				case 'e':
					return start + 1;

				default:
					return base.ProcessPatternField(cs, start, end, toAppendPos, sb);
			}
		} 

		public override NumberPatternType NumberPatternType
		{
			get
			{
				return NumberPatternType.Number;
			}
		}

		public override NumberCategoryType NumberCategoryType
		{
			get
			{
				return NumberCategoryType.Number;
			}
		}
	}
}
