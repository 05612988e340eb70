/*
 * Formats values as fractions. The constructor runs the common pre-pass, then splits the pattern
 * into an integer part (before sepIdx), a numerator (up to the '/' at andSepIdx) and a
 * denominator, building a formatter for each, plus m_PartIntOnly for values whose fraction
 * vanishes. The denominator is either fixed by digits in the pattern, such as "/16", or chosen per
 * value among denominators with as many digits as its placeholders. FormatNumber splits off the
 * whole part, finds and reduces numerator and denominator, and joins the formatted pieces with a
 * '/' between numerator and denominator.
 */
using System;
using System.Text;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.FormulaModel;

namespace Aspose.Cells.Format
{
	internal class CellsFractionFormatter : AbstractNumberFormatter
	{
		/// <summary>
		/// Null when the pattern has no placeholders before the fraction; the numerator then
		/// carries the whole value.
		/// </summary>
		private readonly AbstractNumberFormatter m_PartInt;
		/// <summary>
		/// Used when the fraction rounds away; when padding was added it reserves the width of the
		/// hidden fraction with '_' codes and spaces.
		/// </summary>
		private readonly AbstractNumberFormatter m_PartIntOnly;
		private readonly AbstractNumberFormatter m_Part1;
		private readonly AbstractCellsFormatter m_Part2;
		/// <summary>
		/// Positive: fixed denominator from the pattern, 16 for "/16". Negative: minus the number
		/// of denominator placeholders, -2 for "/??". Zero: no denominator placeholder.
		/// </summary>
		private readonly int m_Denominator;
		/// <summary>
		/// Exclusive upper bound for candidate denominators, 10^digits (100 for two digits); 0 with
		/// a fixed denominator.
		/// </summary>
		private readonly int m_MaxNum;
		/// <summary>
		/// Values at or below this, 10^-digits, show as 0 when the denominator is variable.
		/// </summary>
		private readonly double m_MaxZero;

		internal CellsFractionFormatter(CellsFormatterParams formatterParams, string filteredPattern)
			: base(formatterParams)
		{
			if (filteredPattern == null)
			{
				filteredPattern = formatterParams.Pattern;
			}

			char[] cs = filteredPattern.ToCharArray();
			StringBuilder sb0 = new StringBuilder(cs.Length);
			// The pre-pass sets m_PatternInfo, for example percent scaling; any rewritten text
			// replaces the pattern before it is split.
			if (this.FixCommonPattern(cs, 0, cs.Length, sb0))
			{
				if (sb0.Length > 0)
				{
					cs = PalString.ToCharArray(sb0);
					sb0.Length = 0;
				}
			}

			int start = 0;
			int end = cs.Length;

			// First pass: sepIdx ends the integer part, andSepIdx is the '/', and denCnt holds the
			// index just after the latest placeholder.
			int sepIdx = 0;
			int andSepIdx = -1;
			int denCnt = -1;

			bool alwaysShowDen = false;
			bool findAnd = false;

			int need;
			int cnt;

			while (start < end)
			{
				switch (cs[start])
				{
					case '#':
					case '0':
						// A placeholder after a gap following an earlier placeholder starts the
						// numerator, so the earlier run becomes the integer part; in "# ?/?" the
						// '?' at 2 sets sepIdx to 1.
						if (denCnt > 0 && denCnt < start)
						{
							sepIdx = denCnt;
							alwaysShowDen = false;
						}
						start++;
						denCnt = start;
						break;
					case '?':
						if (denCnt > 0 && denCnt < start)
						{
							sepIdx = denCnt;
						}
						alwaysShowDen = true;
						start++;
						denCnt = start;
						break;




					case '/':
						andSepIdx = start;

						// Without an integer part the split is done; a '?' numerator sets findAnd
						// and stops. Otherwise the denominator is scanned: a '?' sets findAnd, and
						// a '#' or '0' before any '?' clears notEndWithAnd.
						if (sepIdx < 1)
						{
							alwaysShowDen = false;
							start = end;
							break;
						}

						if (alwaysShowDen)
						{
							findAnd = true;
							start = end;
							break;
						}

						start++;
						denCnt = -1;
						bool notEndWithAnd = true;
						while (start < end)
						{
							switch (cs[start])
							{
								case '#':
								case '0':
									start++;
									denCnt = start;
									if (!findAnd)
									{
										notEndWithAnd = false;
									}

									break;

								case '?':
									findAnd = true;
									start++;
									denCnt = start;							
									break;

								default:
									// Once a placeholder has been seen, digits 1 to 9 extend the
									// denominator and any other character ends the scan.
									if (denCnt > -1)
									{
										if (cs[start] > '0' && cs[start] <= '9')
										{
											start++;
											denCnt = start;
											break;
										}

										start = end;
										break;
									}

									start = AbstractCellsFormatter.ToNextPatternField(cs, start, end);
									break;
							}
						}

						//如果分数区域包含?并且结尾均为[0-9]字符没有出现类似# 0这种格式时，应该显示？，（因为?在excel的现实中是占位字符，所以不会当做格式占位符导致必须显示）
						if (findAnd & notEndWithAnd)
						{
							alwaysShowDen = true;
						}

						break;

					default:
						start = AbstractCellsFormatter.ToNextPatternField(cs, start, end);
						break;
				}
			}
			//---PartInt
			bool isPartIntSimple = true;
			bool shouldShowDen = false;
			StringBuilder strBld1;
			strBld1 = new StringBuilder(cs.Length);
			int needLength = 0;
			bool isPartIntOnly = true;

			denCnt = -1;
			start = 0;
			int appendPos = 0;

			if (sepIdx > 0)
			{
				while (start < sepIdx)
				{
					switch (cs[start])
					{
						case '0':
							if (denCnt > -1 && denCnt < start)
							{
								isPartIntSimple = false;
							}
							shouldShowDen = true;
							denCnt = start + 1;
							break;

						case '#':
							if (denCnt > -1 && denCnt < start)
							{
								isPartIntSimple = false;
							}
							if (shouldShowDen)
							{
								// A '#' after a '0' becomes '0', so "0#" is handled as "00".
								cs[start] = '0';
							}
							denCnt = start + 1;
							break;

						case '?':
							isPartIntSimple = false;
							denCnt = start + 1;
							break;

						case '[':
							if (appendPos < start)
							{
								sb0.Append(cs, appendPos, start - appendPos);
							}
							// Bracketed sections are parsed by the parameter object, given sb0 to
							// write into; it returns the index after the bracket.
							start = m_Params.InitFromSquareBracket(cs, start, end, sb0, false);
							appendPos = start;
							continue;

						case '*':
						case '_':
							isPartIntSimple = false;
							start++;
							if (start < end)
							{
								start++;
							}
							continue;

						default:
							start = this.KeepPatternField(cs, start, end, appendPos, sb0);

							if (start < 0)
							{
								start = -start - 1;
								appendPos = start;
							}

							continue;
					}

					start++;
				}

				// strBld1 becomes the integer pattern: flushed text plus the unflushed tail, or
				// the raw range if nothing was flushed.
				if (appendPos > 0)
				{
					strBld1.Append(sb0.ToString());
					sb0.Length = 0;
					if (appendPos < sepIdx)
					{
						strBld1.Append(cs, appendPos, sepIdx - appendPos);
					}
				}
				else
				{
					strBld1.Append(cs, 0, sepIdx);
				}

				if (isPartIntSimple)
				{
					isPartIntOnly = true;
					this.m_PartInt = new SimpleNumberFormatter(m_Params, strBld1.ToString());
				}
				else
				{
					isPartIntOnly = false;
					CombinedNumberFormatter comb1 = new CombinedNumberFormatter(m_Params, strBld1.ToString());
					this.m_PartInt = comb1;
				}
				// m_PartInt is already built, so setting the character at sepIdx - 1 to '0' only
				// changes strBld1, the base of the whole-number-only pattern, which then prints a
				// digit even for a zero whole part.
				if (!shouldShowDen)
				{
					strBld1[sepIdx - 1] = '0';
				}
				// Baseline length: if the passes below add padding to strBld1, m_PartIntOnly gets
				// its own formatter.
				needLength = strBld1.Length;
			}
			else
			{
				this.m_PartInt = null;
			}
			//----PartFracNum
			isPartIntSimple = true;
			shouldShowDen = false;
			denCnt = -1;
			appendPos = sepIdx;
			while (start < andSepIdx)
			{
				switch (cs[start])
				{
					case '0':
						shouldShowDen = true;
						if (alwaysShowDen)
						{
							isPartIntOnly = false;
							strBld1.Append("_0");
						}
						break;

					case '#':
						if (shouldShowDen)
						{
							cs[start] = '0';
						}
						else
						{
							if (appendPos < start)
							{
								sb0.Append(cs, appendPos, start - appendPos);
							}
							// A '#' before any '0' is dropped; denCnt holds -(sb0.Length)-2, the
							// spot where a '0' can be put back.
							start++;
							appendPos = start;
							denCnt = -sb0.Length - 2;
							continue;
						}
						break;

					case '?':
						isPartIntSimple = false;
						if (alwaysShowDen)
						{
							strBld1.Append(' ');
						}
						// Output position plus one of this '?', so it can become '0' later.
						denCnt = sb0.Length + start - appendPos + 1;
						break;

					case '[':
						if (appendPos < start)
						{
							sb0.Append(cs, appendPos, start - appendPos);
						}
						start = m_Params.InitFromSquareBracket(cs, start, end, sb0, false);
						appendPos = start;
						continue;

					case '*':
					case '_':
						isPartIntSimple = false;
						if (alwaysShowDen)
						{
							isPartIntOnly = false;
							strBld1.Append(cs[start]);
						}
						start++;
						if (start < end)
						{
							if (alwaysShowDen)
							{
								strBld1.Append(cs[start]);
							}
							start++;
						}
						continue;

					default:
						if (alwaysShowDen)
						{
							isPartIntOnly = false;
							this.ToPartIntOnly(cs, start, end, strBld1);
						}
						start = this.KeepPatternField(cs, start, end, appendPos, sb0);

						if (start < 0)
						{
							start = -start - 1;
							appendPos = start;
						}

						continue;
				}

				start++;
			}


			// The numerator must show a digit: the last '?' becomes '0', or a '0' is inserted
			// where the last '#' was dropped. For numerator " #" of "# #/#": the space is flushed,
			// the '#' dropped with denCnt -3, then -(-3)-2 = 1 and '0' goes in at index 1, giving
			// " 0".
			if (!shouldShowDen)
			{
				if (denCnt > 0)
				{
					if (sb0.Length < denCnt)
					{
						cs[appendPos + denCnt - sb0.Length - 1] = '0';
					}
					else
					{
						sb0[denCnt - 1] = '0';
					}
				}
				else if (denCnt < -1)
				{
					denCnt = -denCnt - 2;
					sb0.Insert(denCnt, '0');
				}
			}

			string fracNumPattern = null;

			if (appendPos > sepIdx)
			{
				if (appendPos < andSepIdx)
				{
					sb0.Append(cs, appendPos, andSepIdx - appendPos);
				}
				fracNumPattern = sb0.ToString();
				sb0.Length = 0;
			}
			else
			{
				fracNumPattern = new string(cs, sepIdx, andSepIdx - sepIdx);
			}




			if (isPartIntSimple)
			{
				m_Part1 = new SimpleNumberFormatter(m_Params, fracNumPattern);
			}
			else
			{
				CombinedNumberFormatter comb3 = new CombinedNumberFormatter(m_Params, fracNumPattern);
				m_Part1 = comb3;
			}
			if (alwaysShowDen)
			{
				strBld1.Append("_/");
			}

			//------PartFracDen
			isPartIntSimple = true;
			shouldShowDen = false;
			sb0.Length = 0;
			denCnt = -1;
			need = 0;
			cnt = 0;
			andSepIdx++;
			start = andSepIdx;
			appendPos = start;
			while (start < end)
			{
				switch (cs[start])
				{

					case '0':
						// A '0' after a gap is literal text and is escaped as \0. Otherwise it is
						// a placeholder, and after a fixed digit it multiplies need by 10, so
						// "/100" gives 1, 10, 100.
						if (denCnt > -1 && denCnt < start)
						{
							if (appendPos < start)
							{
								sb0.Append(cs, appendPos, start - appendPos);
							}
							sb0.Append("\\0");
							appendPos = start + 1;
						}
						else
						{
							shouldShowDen = true;
							cnt++;
							if (need > 0)
							{
								need *= 10;
							}
							denCnt = start + 1;
						}
						isPartIntOnly = false;
						strBld1.Append("_0");
						break;

					case '#':
						if (denCnt > -1 && denCnt < start)
						{
							if (appendPos < start)
							{
								sb0.Append(cs, appendPos, start - appendPos);
							}
							sb0.Append("\\0");
							appendPos = start + 1;
						}
						else
						{
							if (shouldShowDen)
							{
								cs[start] = '0';
							}
							cnt++;
							denCnt = start + 1;
						}
						break;

					case '?':
						if (denCnt > -1 && denCnt < start)
						{
							if (appendPos < start)
							{
								sb0.Append(cs, appendPos, start - appendPos);
							}
							sb0.Append("\\0");
							appendPos = start + 1;
						}
						else
						{
							cnt++;
							isPartIntSimple = false;
							strBld1.Append(' ');
							denCnt = start + 1;
						}
						break;

					case '[':
						if (appendPos < start)
						{
							sb0.Append(cs, appendPos, start - appendPos);
						}
						start = m_Params.InitFromSquareBracket(cs, start, end, sb0, false);
						appendPos = start;
						continue;

					case '*':
					case '_':
						isPartIntSimple = false;
						isPartIntOnly = false;
						strBld1.Append(cs[start]);
						start++;
						if (start < end)
						{
							strBld1.Append(cs[start]);
							start++;
						}
						continue;

					default:
						// Digits 1 to 9 at the start or right after the previous character build
						// the fixed denominator; "/16" gives need 1, then 16.
						if ((denCnt < 0 || denCnt == start) && cs[start] > '0' && cs[start] <= '9')
						{
							if (need < 1)
							{
								need = cs[start] - '0';
							}
							else
							{
								need = need * 10;
								need += cs[start] - '0';
							}
							denCnt = start + 1;
						}
						else
						{
							start = this.KeepPatternField(cs, start, end, appendPos, sb0);

							if (start < 0)
							{
								start = -start - 1;
								appendPos = start;
							}
							continue;
						}
						break;
				}

				start++;
			}

			// Text after the last denominator character is the suffix and is also copied to
			// strBld1.
			if (denCnt > -1 && denCnt < end)
			{
				strBld1.Append(cs, denCnt, end - denCnt);
			}

			string fracDenPattern = null;

			if (appendPos > andSepIdx)
			{
				if (appendPos < end)
				{
					sb0.Append(cs, appendPos, end - appendPos);
				}

				fracDenPattern = sb0.ToString();
				sb0.Length = 0;
			}
			else
			{
				fracDenPattern = new string(cs, andSepIdx, end - andSepIdx);
			}

			if (need == 0)
			{
				if (isPartIntSimple)
				{
					this.m_Part2 = new SimpleNumberFormatter(m_Params, fracDenPattern);
				}
				else
				{
					this.m_Part2 = new FractionDenominatorPartFormatter(m_Params, fracDenPattern);
				}
				sb0.Length = 0;
			}
			else
			{
				this.m_Part2 = new CellsTextFormatter(m_Params, fracDenPattern);
			}

			// need becomes minus the placeholder count, -2 for "??", giving m_MaxNum 100 and
			// m_MaxZero 0.01; a fixed denominator leaves both at 0.
			if (need == 0)
			{
				need = -cnt;
			}
			if (need < 0)
			{
				this.m_MaxNum = (int)Math.Pow(10, -need);
				m_MaxZero = Math.Pow(10, need);
			}
			else
			{
				this.m_MaxNum = 0;
				this.m_MaxZero = 0;
			}

			this.m_Denominator = need;

			//v1.5 always show denominator when specified ?/? pattern!
			if (findAnd || (needLength > 0 && strBld1.Length > needLength))
			{
				if (isPartIntOnly)
				{
					this.m_PartIntOnly = new SimpleNumberFormatter(m_Params, strBld1.ToString());
				}
				else
				{
					CombinedNumberFormatter comb2 = new CombinedNumberFormatter(m_Params, strBld1.ToString());
					this.m_PartIntOnly = comb2;
				}
			}
			else if (needLength > 0)
			{
				// Nothing was padded, so the integer formatter also serves whole numbers.
				this.m_PartIntOnly = this.m_PartInt;
			}
			else
			{
				this.m_PartIntOnly = null;
			}
		}

		/// <summary>
		/// Appends padding for the literal at cs[start] to sb: each character of a quoted string,
		/// an escaped character, or a single character becomes '_' followed by it. Only sb changes;
		/// the caller still steps over the literal itself.
		/// </summary>
		private void ToPartIntOnly(char[] cs, int start, int end, StringBuilder sb)
		{
			switch (cs[start])
			{
				case '"':
					start++;
					while (start < end)
					{
						if (cs[start] == '"')
						{
							start++;
							break;
						}
						else
						{
							sb.Append('_');
							sb.Append(cs[start]);
						}

						start++;
					}
					break;

				case '\\':
					sb.Append('_');
					start++;
					if (start < end)
					{
						sb.Append(cs[start]);
						start++;
					}
					break;
				default:
					sb.Append('_');
					sb.Append(cs[start]);
					start++;
					break;
			}
		}


		/// <summary>
		/// Rounds to the nearest fraction with the fixed denominator or the best one for the
		/// fractional part; with denominator 4, 2.3 gives floor(9.2 + 0.5) / 4 = 2.25.
		/// </summary>
		protected override double GetDisplayValue(double dv)
		{
			if (NumberHelper.IsZero(dv))
			{
				return 0;
			}

			bool isNegative = dv < 0;
			if (isNegative)
			{
				dv = -dv;
			}

			int den;
			if (m_Denominator > 0)
			{
				den = m_Denominator;
			}
			else
			{
				den = this.CalcDenominator(dv - Math.Floor(dv));
			}
			dv = Math.Floor(dv * den + 0.5) / den;

			return (isNegative) ? -dv : dv;
		}

		internal override FormattedInfo FormatNumber(FormatOptions options, double dv, NumberPatternType npt)
		{
			// The sign is taken off here and added back once, before the integer part or on the
			// numerator.
			bool isNegative = dv < 0;
			if (isNegative)
			{
				dv = -dv;
			}

			//计算整数部分
			double wholeNumberPart = Math.Floor(dv);

			//存在整数部分
			if (this.m_PartInt != null)
			{
				//计算小数部分
				dv -= wholeNumberPart;

				//如果不存在小数部分，直接进行返回，仅使用整数部分进行返回
				if (dv == 0)
				{
					return this.m_PartIntOnly.Format(options, TypeCode.Double, isNegative ? -wholeNumberPart : wholeNumberPart, npt);
				}

			}

			//临时的分子
			double num;
			//临时的分母
			int most;


			if (this.m_Denominator > 0)
			{
                //计算分子，始终使用在分母坐标系中的数值
				num = dv * this.m_Denominator;

				// Numerators of 32767.5 or more give a masked result built with
				// options.CharForUndisplayable.
				if (num >= 32767.5)
				{
					return FormattedInfo.CreateMaskedInstance(npt, m_Params.FormattedColorOption, options.CharForUndisplayable);
				}

				//如果有整数部分，计算结果为了分数整数部分进行借位，是新的整数部分，仅返回整数部分即可
				if (this.m_PartInt != null)
				{
					// 2.99 with "/4": the fraction 0.99 gives num 3.96, which rounds to 4, the
					// denominator, so only 3 is shown.
					int nn = (int)(num + 0.5);
					//有整数部分，同时分数部分为0或者无限接近0,那么直接返回整数部分即可
					if (nn == 0)
					{
						return this.m_PartIntOnly.Format(options, TypeCode.Double, isNegative ? -wholeNumberPart : wholeNumberPart, npt);
					}
					//有整数部分，同时分数部分大于等于1,整数部分直接加1即可。  #c9336 分数精度丢失 
					else if (nn == m_Denominator)
					{ 
						return this.m_PartIntOnly.Format(options, TypeCode.Double, isNegative ? -wholeNumberPart - 1 : wholeNumberPart + 1, npt);
					}
				}

				//计算好的分母
				most = m_Denominator;
			}
			else
			{
                //以最简方式约分

				//外部的约等于 0，在0.99999999 - 0等价于 0
				if (dv <= this.m_MaxZero)
				{
					num = 0;
					most = 1;
				}
				else
				{
                    //计算分母
					most = this.CalcDenominator(this.m_PartInt != null ? dv : (dv - wholeNumberPart));

					//临时的分子
					num = dv * most;
				}

				//需要对分子进行取整
				int numInt = (int)(num + 0.5);

				//如果存在整数部分且分子为0,那么就直接返回整数部分即可
				if (numInt == 0)
				{
					if (this.m_PartInt != null)
					{
						return this.m_PartIntOnly.Format(options, TypeCode.Double, isNegative ? -wholeNumberPart : wholeNumberPart, npt);
					}
					//如果不存在整数部分，但是仍然计算出了结果为0,强制分母为1
					most = 1;
				}
				//如果分子和分母相同，那么直接返回整数部分加上1
				else if (numInt == most)
				{
					if (this.m_PartInt != null)
					{
						return this.m_PartIntOnly.Format(options, TypeCode.Double, isNegative ? -wholeNumberPart - 1 : wholeNumberPart + 1, npt);
					}
					//如果没有整数部分，分子赋值为1，分母赋值为1
					num = 1;
					most = 1;
				}
				//其他情况分子分母需要约分
				else
				{
					// CalcDenominator favours the larger denominator on ties, so reduction is
					// needed: 0.75 with "?/?" picks 8 (0.75 * 8 = 6 exactly), then gcd 2 gives
					// 3/4.
					int gcd = SimpleStatisticsCalculator.Gcd(most, numInt);
					if (gcd > 1)
					{
						most = most / gcd;
						num = num / gcd;
					}
				}
			}


			FormattedInfo inf;

			if (this.m_PartInt != null)
			{
				// The integer part is formatted unsigned with '-' put in front; the numerator is
				// then formatted positive.
				inf = this.m_PartInt.Format(options, TypeCode.Double, wholeNumberPart, npt);
				if (isNegative)
				{
					inf = inf.InsertValue("-");
				}

				isNegative = false;
				inf = inf.Append(this.m_Part1.Format(options, TypeCode.Double, isNegative ? -num : num, npt), npt);
			}
			else
			{
				inf = this.m_Part1.Format(options, TypeCode.Double, isNegative ? -num : num, npt);
			}

			inf = inf.AppendValue("/");

			if (this.m_Part2 != null)
			{
				// The denominator goes through Format as Int32, so the denominator formatter's own
				// Coefficient applies.
				inf = inf.Append(this.m_Part2.Format(options, TypeCode.Int32, most, npt), npt);
			}

			return inf;
		}

		/// <summary>
		/// Tries each denominator from 2 to m_MaxNum - 1 and keeps the one whose multiple of
		/// decimalPart lies nearest an integer; '&lt;=' lets later, larger ones win ties. Returns 2
		/// when the range is empty.
		/// </summary>
		private int CalcDenominator(double decimalPart)
		{
			//最终结果
			int den = 2;
			double delta = 1;
			double temp;


			for (int de = 2; de < this.m_MaxNum; de++)
			{
				temp = decimalPart * de;
				temp -= Math.Floor(temp);
				if (temp < 0.5)
				{
					if (temp <= delta)
					{
						delta = temp;
						den = de;
					}
				}
				else
				{
					temp = 1 - temp;
					if (temp <= delta)
					{
						delta = temp;
						den = de;
					}
				}
			}

			return den;
		}

		/// <summary>
		/// Forwards the change to the numerator, then the denominator formatter, returning false at
		/// the first that does.
		/// </summary>
		public override bool OnFormatRelInfoChanged(FormatRelInfo relInfo)
		{
			if (!this.m_Part1.OnFormatRelInfoChanged(relInfo))
			{
				return false;
			}
			return this.m_Part2.OnFormatRelInfoChanged(relInfo);
		}

		public override NumberPatternType NumberPatternType
		{
			get
			{
				return NumberPatternType.Fraction;
			}
		}

		public override NumberCategoryType NumberCategoryType
		{
			get
			{
				return NumberCategoryType.Fraction;
			}
		}
	}
}
