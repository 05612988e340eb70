/*
 * Formats numbers, dates and booleans in the General style, fitting each number into a character
 * budget. Format turns the value into a double and passes it to FormatNumber. FormatNumber splits
 * off the sign and formats the optional header and tail formatters with the absolute value. It
 * then asks the options' digits calculator, or a static limit, how many characters remain, and
 * builds the digits with DBNumGeneral when DBNum is set or with FormatNumberDigits otherwise.
 * FormatNumberDigits chooses plain or E notation with the help of RemoveTailZero, AppendHeaderZero
 * and AppendE. The decimal separator is the only locale value kept, and OnFormatRelInfoChanged
 * refreshes it.
 */
using System;
using System.Text;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Format
{
    internal class CellsGeneralFormatter : AbstractCellsFormatter
    {
        /// <summary>
        /// Optional formatter whose output is placed before the number; FormatNumber always passes
        /// it the absolute value, so it never sees the sign.
        /// </summary>
        private readonly ICellsFormatter m_Header;

        private readonly ICellsFormatter m_Tail;

        /// <summary>
        /// True only when the header is a DateTime formatter whose NeedDateTime is set; a negative
        /// value then makes FormatNumber return a masked result.
        /// </summary>
        private readonly bool m_NeedDateHeader;

        private readonly bool m_NeedDateTail;

        /// <summary>
        /// True when a header or a tail exists; FormatNumber then measures their text to narrow the
        /// digit budget and joins the pieces at the end.
        /// </summary>
        private readonly bool m_HasAppend;

        /// <summary>
        /// Non-null only when the params have a positive DBNum; it then replaces the digit logic
        /// below.
        /// </summary>
        private readonly DBNumGeneral m_DBNumGeneral;

        // fields updatable by OnFormatRelInfoChanged ////////

        private char m_DecimalChar;

        // Limit of double.如果超过这个界限用 e+ 格式输出.
        private static readonly double[] m_Limit = new double[]
                                                       {
                                                           0.95, 9.5, 99.5, 999.5, 9999.5, 99999.5, 999999.5,
                                                           9999999.5, 99999999.5, 999999999.5, 9999999999.5, 99999999999.5,
                                                           999999999999.5, 9999999999999.5, 99999999999999.5, 999999999999999.5,
                                                           1e16
                                                       };
        //字母一般在 0-16 范围内.超过16的基本上在格式化时都用e+

        internal CellsGeneralFormatter(CellsFormatterParams formatterParams, ICellsFormatter header,
                                       ICellsFormatter tail)
                : base(formatterParams)
        {
            // init the fields updatable by OnFormatRelInfoChanged
            InitLocaleVars(m_Params.FormatRelInfo);

            m_Header = header;
            m_Tail = tail;

            bool hasAppend = false;
            bool needDateOfHeader = false;
            bool needDateOfTail = false;

            if (header != null)
            {
                hasAppend = true;
                // The && stops evaluation early, so the cast to AbstractDateFormatter happens only
                // for formatters that report a DateTime pattern.
                if ((header.NumberPatternType == NumberPatternType.DateTime)
                    && ((AbstractDateFormatter)header).NeedDateTime)
                {
                    needDateOfHeader = true;
                }
            }
            if (tail != null)
            {
                hasAppend = true;
                if ((tail.NumberPatternType == NumberPatternType.DateTime)
                    && ((AbstractDateFormatter)tail).NeedDateTime)
                {
                    needDateOfTail = true;
                }
            }
            m_HasAppend = hasAppend;
            m_NeedDateHeader = needDateOfHeader;
            m_NeedDateTail = needDateOfTail;

            if (formatterParams.DBNum > 0)
            {
                m_DBNumGeneral = new DBNumGeneral(formatterParams);
            }
            else
            {
                m_DBNumGeneral = null;
            }

        }


        internal ICellsFormatter HeaderFormatter
        {
            get { return m_Header; }
        }

        internal ICellsFormatter TailFormatter
        {
            get { return m_Tail; }
        }

        public override FormattedInfo Format(FormatOptions options, TypeCode vt, object value,
                                             NumberPatternType npt)
        {
            switch (vt)
            {
            case TypeCode.DateTime:
                return FormatNumber(options, ToDouble((DateTime)value), npt);
            case TypeCode.Double:
                return FormatNumber(options, (double)value, npt);
            case TypeCode.Int32:
                int eValue = (int)value;
                return FormatNumber(options, eValue, npt);
            case TypeCode.Boolean:
                return FormatBoolean(options, (bool)value, npt);
            default:
                // Types other than dates, doubles, Int32 and booleans go to FormatUnknowValue.
                return FormatUnknowValue(value, vt, npt);
            }
        }

        private FormattedInfo FormatNumber(FormatOptions options, double dv, NumberPatternType npt)
        {
            bool negatived;
            // Values that NumberHelper treats as zero become exactly 0 and positive, so a tiny
            // negative never shows a minus sign.
            if (NumberHelper.IsZero(dv))
            {
                negatived = false;
                dv = 0;
            }
            else if (dv < 0)
            {
                negatived = true;
                dv = -dv;
            }
            else
            {
                negatived = false;
            }
            FormattedInfo header = null;
            FormattedInfo tail = null;

            //如果有附加项目先计算附加项目...
            if (m_HasAppend)
            {
                // With a date header or tail, a negative value is shown as masked characters; this
                // check runs before either one is formatted.
                if (negatived && (m_NeedDateHeader || m_NeedDateTail))
                {
                    return FormattedInfo.CreateMaskedInstance(npt, m_Params.FormattedColorOption,
                                                              options.CharForUndisplayable);
                }

                if (m_Header != null)
                {
                    header = m_Header.Format(options, TypeCode.Double, dv, npt);
                    // A header or tail that cannot be displayed is returned as the whole result.
                    if (!header.Displayable)
                    {
                        return header;
                    }
                }

                if (m_Tail != null)
                {
                    tail = m_Tail.Format(options, TypeCode.Double, dv, npt);
                    if (!tail.Displayable)
                    {
                        return tail;
                    }
                }
            }
            //非数不转换...
            FormattedInfo result;

            if (m_DBNumGeneral != null)
            {
                result = FormattedInfo.CreateInstance(npt, m_Params.FormattedColorOption,
                                                      PalString.ToCharArray(m_DBNumGeneral.Transfer(dv, null)));
            }
            else
            {
                //计算位数...
                int digitMax;
                // The digit budget comes from the options' calculator when one exists, otherwise
                // from the static limit in FormatRelInfo. With a header or tail, their text,
                // placeholders included, goes to the calculator so that their width counts against
                // the budget.
                if (options.DigitsCalculator == null)
                {
                    digitMax = m_Params.FormatRelInfo.StaticMaxDigitsForGeneral;
                }
                else if (!m_HasAppend)
                {
                    digitMax = options.DigitsCalculator.GetMaxDigits(null, negatived);
                }
                else
                {
                    var text = new StringBuilder();
                    if (header != null)
                    {
                        text.Append(header.GetFormattedStringWithPlaceHolder(0, false));
                    }
                    if (tail != null)
                    {
                        text.Append(tail.GetFormattedStringWithPlaceHolder(0, false));
                    }
                    digitMax = options.DigitsCalculator.GetMaxDigits(text.ToString(), negatived);
                }

                // A budget below one character cannot hold even a single digit, so the value is
                // masked.
                if (digitMax < 1)
                {
                    return FormattedInfo.CreateMaskedInstance(npt, m_Params.FormattedColorOption,
                               options.CharForUndisplayable);
                }
                if (NumberHelper.IsZero(dv))
                {
                    result = FormattedInfo.CreateInstance(npt, m_Params.FormattedColorOption, "0");
                }
                else
                {
                    // A null result means the number cannot fit in digitMax characters, even in E
                    // notation.
                    string temp = FormatNumberDigits(options, dv, digitMax);
                    if (temp == null)
                    {
                        return FormattedInfo.CreateMaskedInstance(npt, m_Params.FormattedColorOption,
                                   options.CharForUndisplayable);
                    }

                    result = FormattedInfo.CreateInstance(npt, m_Params.FormattedColorOption, temp);
                }
            }

            //计算完成...
            if (negatived)
            {
                // The minus sign is inserted through InsertValue on the header when there is one,
                // otherwise on the number; then number and tail are appended.
                header = header != null ? header.InsertValue("-").Append(result, npt) : result.InsertValue("-");
                return tail != null ? header.Append(tail, npt) : header;
            }
            if (!m_HasAppend)
            {
                return result;
            }
            if (header != null)
            {
                return tail == null ? header.Append(result, npt) : header.Append(result, npt).Append(tail, npt);
            }
            return result.Append(tail, npt);
        }

        private string FormatNumberDigits(FormatOptions options, double dv, int maxDigits)
        {
            if (NumberHelper.IsZero(dv))
            {
                return "0";
            }
            else if (dv >= 9999.5)
            {
                // From 9999.5 on, rounding gives at least five integer digits, and E notation such
                // as "1E+04" is also five characters, so a smaller budget cannot fit.
                if (maxDigits < 5)
                {
                    return null;
                }
                var sb = new StringBuilder(maxDigits);
                // intDigit is the power of ten of the leading digit, e.g. 4 for 12345.6.
                int intDigit = (int)Math.Log10(dv);
                // m_Limit[n] is the smallest value whose rounded integer part needs more than n
                // characters, e.g. m_Limit[5] is 99999.5, so larger values switch to E notation.
                if (dv >= m_Limit[maxDigits])
                {
                    // Reserves room for the decimal point, "E", the sign and two exponent digits,
                    // or three exponent digits past E+99. What is left is the count of digits
                    // after the leading one.
                    maxDigits -= (intDigit > 99 ? 7 : 6);
                    if (maxDigits > 0)
                    {
                        dv = dv / Math.Pow(10, intDigit - maxDigits);
                    }
                    else
                    {
                        dv = dv / Math.Pow(10, intDigit);
                    }
                    // E.g. 123456789012 with 11 characters: 11-6=5, 123456789012/10^6 rounds to
                    // 123457, which becomes "1.23457E+11".
                    sb.Append(PalFormatter.LongToStr((long)(dv + 0.5)));
                    // Rounding up added a digit (999999.99 rounds to 1000000), so the exponent
                    // grows by one and the trailing zeros go, giving e.g. "1E+12".
                    if (sb.Length > (maxDigits > 0 ? maxDigits + 1 : 1))
                    {
                        intDigit++;
                    }
                    RemoveTailZero(sb, 0);
                    AppendE(sb, intDigit);
                }
                else
                {
                    if (maxDigits > intDigit + 2)
                    {
                        // Scales so the rounded integer holds maxDigits-1 digits, one character
                        // being kept for the decimal point. E.g. 12345.678 with 11 characters
                        // becomes 1234567800, trimmed to "12345678", shown as "12345.678".
                        dv = dv * Math.Pow(10, maxDigits - intDigit - 2);
                    }

                    sb.Append((long)(dv + 0.5));
                    // A carry from rounding moves the decimal point one place right.
                    if (sb.Length > (maxDigits >= intDigit + 2 ? maxDigits - 1 : maxDigits))
                    {
                        intDigit++;
                    }

                    RemoveTailZero(sb, intDigit);
                    if (sb.Length > intDigit + 1)
                    {
                        sb.Insert(intDigit + 1, m_DecimalChar);
                    }
                }
                return sb.ToString();
            }

            if (dv < 1)
            {
                // exp is the position after the decimal point of the first significant digit:
                // 0.0123 gives 2.
                int exp = -(int)Math.Floor(Math.Log10(dv));
                if (exp < maxDigits - 1)
                {
                    var sb = new StringBuilder(maxDigits);
                    // Plain decimal form. AppendHeaderZero writes "0." and the zeros before the
                    // first digit, then the value is scaled to maxDigits-2 digits. E.g. 0.0123
                    // with 11 characters gives "0.0" plus 12300000, trimmed to "0.0123".
                    if ((maxDigits < 5 || exp < 4) || maxDigits == 6)
                    {
                        AppendHeaderZero(sb, exp);
                        int valueStartPos = sb.Length;
                        //2 -> '.' + '0' 进位...
                        sb.Append((long)(dv * Math.Pow(10, maxDigits - 2) + 0.5));
                        // Rounding carried into the last header zero. For exp>1 that zero is
                        // removed (0.0999999999 becomes "0.1"). For exp=1 the "0." is dropped and
                        // the carry makes the integer 1.
                        if (sb.Length - valueStartPos > maxDigits - 1 - exp)
                        {
                            if (exp > 1)
                            {
                                sb.Remove(valueStartPos - 1, 1);
                                valueStartPos -= 2;
                            }
                            else
                            {
                                sb.Remove(0, 2);
                                valueStartPos = 0;
                            }
                        }
                        RemoveTailZero(sb, valueStartPos);
                        return sb.ToString();
                    }
                    // When rounding carries at four leading zeros, e.g. 0.00099999999 with 11
                    // characters, the value becomes "0.001".
                    if (exp == 4)
                    {
                        string t = PalFormatter.LongToStr((long)(dv * Math.Pow(10, maxDigits - 2) + 0.5));
                        if (t.Length > maxDigits - 5)
                        {
                            AppendHeaderZero(sb, 3);
                            sb.Append(t[0]);
                            return sb.ToString();
                        }
                    }
                    if (maxDigits > 6)
                    {
                        // Scales to at most maxDigits-5 significant digits. Too many digits after
                        // rounding means a carry, and E notation is forced with the exponent
                        // reduced by one.
                        dv = dv * Math.Pow(10, (maxDigits + exp) - 6);
                    }
                    else
                    {
                        dv = dv * Math.Pow(10, exp);
                    }
                    sb.Append((long)(dv + 0.5));
                    bool needE = false;
                    if (sb.Length > maxDigits - 5)
                    {
                        exp--;
                        needE = true;
                    }
                    RemoveTailZero(sb, 0);
                    // Plain form is kept only when the trimmed digits fit after the leading zeros.
                    // E.g. with 11 characters 0.00012345 stays "0.00012345", while 0.0000123456789
                    // becomes "1.23457E-05".
                    if (needE || sb.Length >= maxDigits - exp)
                    {
                        AppendE(sb, -exp);
                    }
                    else
                    {
                        string temp = sb.ToString();
                        sb.Length = 0;
                        AppendHeaderZero(sb, exp);
                        sb.Append(temp);
                    }
                    return sb.ToString();
                }
                if (maxDigits < 5)
                {
                    // With fewer than five characters there is no room for E notation, so only 0,
                    // 1, 0.1 or 0.01 can come out, chosen by rounding.
                    if (exp == 1)
                    {
                        return dv < 0.5 ? "0" : "1";
                    }
                    if (exp >= maxDigits)
                    {
                        return "0";
                    }
                    if (exp == 2)
                    {
                        return dv < 0.05 ? "0" : "0.1";
                    }
                    return dv < 0.005 ? "0" : "0.01";
                }
                else
                {
                    var sb = new StringBuilder(maxDigits); //0.000043223...
                    // The value is too small for plain form in this budget, so E notation is used.
                    // Room for the point, "E", the sign and the exponent digits is reserved the
                    // same way as for large values.
                    maxDigits -= (exp > 99 ? 7 : 6);
                    //9-7:为(e+的长度: '.e+*'), '.' 为小数了; 6 为 (e+**: '.e+**'), '.'为小数点...
                    if (maxDigits > 0)
                    {
                        dv = dv * Math.Pow(10, maxDigits + exp);
                    }
                    else
                    {
                        dv = dv * Math.Pow(10, exp);
                    }
                    sb.Append((long)(dv + 0.5));
                    if (sb.Length > (maxDigits > 0 ? maxDigits + 1 : 1))
                    {
                        //0.00009999995->1.00e-**
                        exp--;
                    }
                    RemoveTailZero(sb, 0);
                    AppendE(sb, -exp);

                    return sb.ToString();
                }
            }

            // Values from 1 up to 9999.5 that still exceed the budget cannot be shown, and null
            // makes the caller mask them.
            if (dv >= m_Limit[maxDigits])
            {
                return null;
            }

            int intEnd;
            // intEnd is the index of the last integer digit in the rounded string (0 for 1 to 9, 3
            // for 1000 and more).
            if (dv >= 1000)
            {
                intEnd = 3;
            }
            else if (dv >= 100)
            {
                intEnd = 2;
            }
            else if (dv >= 10)
            {
                intEnd = 1;
            }
            else
            {
                intEnd = 0;
            }

            if (maxDigits > intEnd + 2)
            {
                dv = dv * Math.Pow(10, maxDigits - intEnd - 2);
            }

            var buffer = new StringBuilder(maxDigits);
            buffer.Append((long)(dv + 0.5)); //数比较大，不会有进位问题...
            // If rounding added a digit, as with 9.9999999999, the decimal point moves one place
            // right.
            if (buffer.Length > (maxDigits >= intEnd + 2 ? maxDigits - 1 : maxDigits))
            {
                intEnd++;
            }
            RemoveTailZero(buffer, intEnd);
            if (buffer.Length > intEnd + 1)
            {
                buffer.Insert(intEnd + 1, m_DecimalChar);
            }
            return buffer.ToString();
        }

        /// <summary>
        /// Trims trailing '0' characters but never at or before lastIntPos, so integer digits stay
        /// even if they are zeros.
        /// </summary>
        private void RemoveTailZero(StringBuilder sb, int lastIntPos)
        {
            int lastPos = sb.Length - 1;
            for (; lastPos > lastIntPos; lastPos--)
            {
                if (sb[lastPos] != '0')
                {
                    break;
                }
            }
            sb.Length = lastPos + 1;
        }

        /// <summary>
        /// Writes "0" and the decimal separator followed by exp-1 zeros; for exp of 1 or less only
        /// "0." is written.
        /// </summary>
        private void AppendHeaderZero(StringBuilder sb, int exp)
        {
            sb.Append('0');
            sb.Append(m_DecimalChar);
            for (int i = 1; i < exp; i++)
            {
                sb.Append('0');
            }
        }

        /// <summary>
        /// Puts the decimal separator after the first digit only when more digits follow, then "E",
        /// the sign, and an exponent padded to at least two digits: -5 gives "E-05".
        /// </summary>
        private void AppendE(StringBuilder sb, int exp)
        {
            if (sb.Length > 1)
            {
                sb.Insert(1, m_DecimalChar);
            }

            sb.Append("E");
            if (exp >= 0)
            {
                sb.Append('+');
            }
            else
            {
                sb.Append('-');
                exp = -exp;
            }

            if (exp < 10)
            {
                sb.Append('0');
            }
            sb.Append(PalFormatter.IntToStr(exp));
        }


        public override NumberPatternType NumberPatternType
        {
            get { return NumberPatternType.General; }
        }

        public override NumberCategoryType NumberCategoryType
        {
            get { return NumberCategoryType.General; }
        }

        private void InitLocaleVars(FormatRelInfo relInfo)
        {
            m_DecimalChar = relInfo.LocaleNumberFormatConstants.NumberDecimalSeparator;
        }

        // implement the abstract method OnFormatRelInfoChanged,
        // this method will be called by the outer when
        // the FormatRelInfo is changed.
        public override bool OnFormatRelInfoChanged(FormatRelInfo relInfo)
        {
            // Refreshes the one locale value kept here; the digit limit and the General formatter
            // are read from m_Params.FormatRelInfo at format time. Always reports true.
            InitLocaleVars(relInfo);
            return true;
        }
    }
}
