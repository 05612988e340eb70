/*
 * Formats a number in General style, fitting as many significant digits as the available width
 * allows and switching to E notation when the value cannot be shown in fixed form. Optional
 * positive and negative section formats are bound first. Their text is placed before and after the
 * digits, and their offsets are merged in that order. BindTyped routes Int32, Double and DateTime
 * values to FormatValue. FormatValue strips the sign, asks the settings for a width and calls
 * FormatDigits to build the digit string. The decimal separator is read from the settings at
 * construction and again on Release.
 */
using System;
using System.Text;

internal sealed class ConditionalNode : FormatterBase
{
    private IObjectBinder positiveFormat;
    private IObjectBinder negativeFormat;
    private char decimalSeparator;
    private int[] offsets;
    private bool positiveIsDate;
    private bool negativeIsDate;
    private bool hasSections;
    /// <summary>
    /// Marks the node as having sections when either format is present. A DateTime format that
    /// allows a positive offset sets a date flag, and negative input is later rejected while that
    /// flag is set. Offsets are concatenated as positive section first, then negative.
    /// </summary>
    internal ConditionalNode(ColorParser entityReader, FormatterBase posFormat, FormatterBase negFormat) : base(entityReader, string.Empty)
    {
        this.ApplySeparator(this.source.GetHost());
        this.positiveFormat = posFormat;
        this.negativeFormat = negFormat;
        this.hasSections = false;
        this.positiveIsDate = false;
        this.negativeIsDate = false;
        if (posFormat != null)
        {
            this.hasSections = true;
            if ((posFormat.GetSourceName() == CellFormatCategory.DateTime) && ((DateFormatBase) posFormat).AllowsPositiveOffset())
            {
                this.positiveIsDate = true;
            }
            if (posFormat.GetOffsets() != null)
            {
                this.offsets = posFormat.GetOffsets();
            }
        }
        if (negFormat != null)
        {
            this.hasSections = true;
            if ((negFormat.GetSourceName() == CellFormatCategory.DateTime) && ((DateFormatBase) negFormat).AllowsPositiveOffset())
            {
                this.negativeIsDate = true;
            }
            if (negFormat.GetOffsets() != null)
            {
                if (this.offsets != null)
                {
                    int[] destinationArray = new int[this.offsets.Length + negFormat.GetOffsets().Length];
                    Array.Copy(this.offsets, destinationArray, this.offsets.Length);
                    Array.Copy(negFormat.GetOffsets(), 0, destinationArray, this.offsets.Length, negFormat.GetOffsets().Length);
                    this.offsets = destinationArray;
                }
                else
                {
                    this.offsets = new int[negFormat.GetOffsets().Length];
                    Array.Copy(negFormat.GetOffsets(), this.offsets, this.offsets.Length);
                }
            }
        }
    }

    /// <summary>
    /// Entry n (for n of 1 or more) is 10^n - 0.5, the smallest value whose rounded integer part
    /// needs n+1 digits. It is indexed by the available width to test whether the integer part
    /// fits; widths reach at most 11, the last index.
    /// </summary>
    private static readonly double[] roundingLimits = new double[] { 
        0.95, 9.5, 99.5, 999.5, 9999.5, 99999.5, 999999.5, 9999999.5, 99999999.5, 999999999.5, 9999999999.5, 
        99999999999.5
     };
    [System.Runtime.CompilerServices.SpecialName]
    internal override int[] GetOffsets()
    {
        return this.offsets;
    }

    protected override void ProcessChars(char[] data, int index, int count)
    {
    }

    /// <summary>
    /// The base binder runs first, and any category other than None means it has already produced
    /// the result. DateTime values are turned into a serial number so they format like any other
    /// double.
    /// </summary>
    public override FormatResult BindTyped(SectionMarkerSettings context, TypeCode typeCode, object oValue)
    {
        int num3;
        FormatResult item = base.BindTyped(context, typeCode, oValue);
        if (item.myp() != CellFormatCategory.None)
        {
            return item;
        }
        switch (typeCode)
        {
            case TypeCode.Int32:
                num3 = (int) oValue;
                this.FormatValue(context, (double) num3, item);
                return item;

            case TypeCode.Double:
                this.FormatValue(context, (double) oValue, item);
                return item;

            case TypeCode.DateTime:
                this.FormatValue(context, this.ToSerialNumber((DateTime) oValue), item);
                return item;
        }
        this.WriteValue(oValue, typeCode, item);
        return item;
    }

    /// <summary>
    /// Works on the absolute value and adds the minus sign itself. A section result that reports
    /// failure through myo, or a negative value combined with a date section, produces the context
    /// marker instead of digits.
    /// </summary>
    private void FormatValue(SectionMarkerSettings context, double numVal, FormatResult item)
    {
        bool isNeg;
        if (numVal < 0.0)
        {
            isNeg = true;
            numVal = -numVal;
        }
        else
        {
            isNeg = false;
        }
        FormatResult valuePart = null;
        FormatResult exponentPart = null;
        if (this.hasSections)
        {
            if (isNeg && (this.positiveIsDate || this.negativeIsDate))
            {
                item.bxl(context.Marker());
                return;
            }
            if (this.positiveFormat != null)
            {
                valuePart = this.positiveFormat.BindTyped(context, TypeCode.Double, numVal);
                if (valuePart.myo())
                {
                    item.bxl(context.Marker());
                    return;
                }
            }
            if (this.negativeFormat != null)
            {
                exponentPart = this.negativeFormat.BindTyped(context, TypeCode.Double, numVal);
                if (exponentPart.myo())
                {
                    item.bxl(context.Marker());
                    return;
                }
            }
        }
        // The default width of 12 applies only when the context has no settings.
        int num = 12;
        if (context.Settings() != null)
        {
            // The text passed to bis is the minus sign plus both section texts, and the returned
            // count is used as the digit width.
            StringBuilder prefix = null;
            if (isNeg)
            {
                prefix = new StringBuilder();
                prefix.Append('-');
            }
            if (this.hasSections)
            {
                if (prefix == null)
                {
                    prefix = new StringBuilder();
                }
                if (valuePart != null)
                {
                    prefix.Append(valuePart.bxl(0, false));
                }
                if (exponentPart != null)
                {
                    prefix.Append(exponentPart.bxl(0, false));
                }
            }
            num = context.Settings().bis((prefix == null) ? null : prefix.ToString());
        }
        // A width below 1 leaves nothing to show. The marker is written only when sections are
        // present; otherwise the item is left untouched.
        if (num < 1)
        {
            if (this.hasSections)
            {
                item.bxl(context.Marker());
            }
            return;
        }
        string s = null;
        if (numVal == 0.0)
        {
            s = StringTable2.fmp(1901582280);
        }
        else
        {
            // A negative value gives up one position to the minus sign and is capped at 11. For
            // example, a width of 12 becomes 11 and a width of 8 becomes 7. A positive value is
            // only capped at 11, which keeps the width within roundingLimits.
            if (isNeg)
            {
                if (num < 12)
                {
                    num--;
                }
                else
                {
                    num = 11;
                }
            }
            else if (num > 11)
            {
                num = 11;
            }
            // A null result means even E notation does not fit the width, so the marker is written
            // instead.
            s = this.FormatDigits(context, numVal, num);
            if (s == null)
            {
                item.bxl(context.Marker());
                return;
            }
        }
        char[] destination = s.ToCharArray();
        if (this.hasSections)
        {
            int index;
            int num5;
            char[] chArray4;
            // Size of the combined output: optional minus sign, then positive-section text, then
            // the digits, then negative-section text.
            char[] sourceArray = new char[((((isNeg ? 1 : 0) + ((valuePart == null) ? 0 : ((valuePart.myq() == null) ? 0 : valuePart.myq().Length))) + destination.Length) + ((exponentPart == null) ? 0 : ((exponentPart.myq() == null) ? 0 : exponentPart.myq().Length)))];
            if (this.offsets != null)
            {
                item.bxl(this.offsets);
            }
            int destinationIndex = 0;
            if (isNeg)
            {
                sourceArray[0] = '-';
                destinationIndex = 1;
            }
            // val counts the offsets already recorded, so offsets from the negative section are
            // appended after those from the positive section.
            int val = 0;
            if (valuePart != null)
            {
                if (valuePart.myt() != null)
                {
                    int length = valuePart.myt().Length;
                    val = length;
                    // Offsets from the positive section are shifted right by one when a leading
                    // minus sign precedes them.
                    if (destinationIndex > 0)
                    {
                        for (index = 0; index < length; index++)
                        {
                            item.bxl(index, valuePart.myw(index) + destinationIndex);
                        }
                    }
                    else if (length != this.offsets.Length)
                    {
                        Array.Copy(valuePart.myt(), this.offsets, length);
                    }
                }
                char[] prefixChars = valuePart.myq();
                if (prefixChars != null)
                {
                    Array.Copy(prefixChars, 0, sourceArray, destinationIndex, prefixChars.Length);
                    destinationIndex += prefixChars.Length;
                }
            }
            Array.Copy(destination, 0, sourceArray, destinationIndex, destination.Length);
            destinationIndex += destination.Length;
            if (exponentPart != null)
            {
                // Offsets from the negative section are shifted by the position where its text
                // starts, which comes after the digits.
                int num2 = exponentPart.myu();
                if (num2 > 0)
                {
                    for (num5 = 0; num5 < num2; num5++)
                    {
                        item.bxl(val, exponentPart.myw(num5) + destinationIndex);
                        val++;
                    }
                }
                chArray4 = exponentPart.myq();
                if (chArray4 != null)
                {
                    Array.Copy(chArray4, 0, sourceArray, destinationIndex, chArray4.Length);
                    destinationIndex += chArray4.Length;
                }
            }
            destination = sourceArray;
        }
        else if (isNeg)
        {
            char[] chArray5 = new char[destination.Length + 1];
            chArray5[0] = '-';
            Array.Copy(destination, 0, chArray5, 1, destination.Length);
            destination = chArray5;
        }
        // Stores the assembled characters under the Number category.
        item.bxl(CellFormatCategory.Number, destination);
    }

    /// <summary>
    /// Returns null when the value cannot be shown in TotalLength characters. A result of at least
    /// 9999.5 uses fixed form if the rounded integer part fits, otherwise E notation. Values below
    /// 1 use leading zeros or a negative exponent. Values from 1 up to 9999.5 always use fixed
    /// form.
    /// </summary>
    private string FormatDigits(SectionMarkerSettings ctx, double numVal, int TotalLength)
    {
        if (numVal == 0.0)
        {
            return StringTable2.fmp(1901582280);
        }
        if (numVal >= 9999.5)
        {
            StringBuilder builder;
            int num3;
            // Any E-notation result needs at least 5 characters, so a smaller width cannot show a
            // large value.
            if (TotalLength < 5)
            {
                return null;
            }
            builder = new StringBuilder(TotalLength);
            // The integer cast truncates, which for a value of 1 or more gives the exponent of the
            // leading digit; for example, 123456789 gives 8.
            num3 = (int) Math.Log10(numVal);
            // If the value is too large to fit, the width left for decimals is the total minus 6:
            // one leading digit, the separator, "E", the sign and two exponent digits. A
            // three-digit exponent costs 7. Traced with 123456789 and width 8: num3 = 8, 2
            // decimals remain, the value is divided by 10^6 to 123.46 and rounds to 123, giving
            // "1.23E+08".
            if (numVal >= roundingLimits[TotalLength])
            {
                TotalLength -= (num3 > 99) ? 7 : 6;
                if (TotalLength > 0)
                {
                    numVal /= Math.Pow(10.0, (double) (num3 - TotalLength));
                }
                else
                {
                    numVal /= Math.Pow(10.0, (double) num3);
                }
                builder.Append((long) (numVal + 0.5));
                // Rounding can carry into an extra digit (9.996 becomes 10.0), so the exponent is
                // raised to match.
                if (builder.Length > ((TotalLength > 0) ? (TotalLength + 1) : 1))
                {
                    num3++;
                }
                this.TrimTrailingZeros(builder, 0);
                this.AppendExponent(builder, num3);
                return builder.ToString();
            }
            // Scales the value so it has TotalLength-1 digits, leaving one position for the
            // separator. For example, 12345.678 at width 11 is multiplied by 10^5 to 1234567800.
            // Trimmed down to the integer digits, that becomes "12345678", and the separator goes
            // after 5 digits: "12345.678".
            if (TotalLength > (num3 + 2))
            {
                numVal *= Math.Pow(10.0, (double) ((TotalLength - (num3 + 2))));
            }
            builder.Append((long) (numVal + 0.5));
            // A carry adds a digit, so the integer part is one longer. For example, 99999.99999999
            // at width 11 becomes 100000, with no separator left after trimming.
            if (builder.Length > ((TotalLength >= (num3 + 2)) ? (TotalLength - 1) : TotalLength))
            {
                num3++;
            }
            this.TrimTrailingZeros(builder, num3);
            if (builder.Length > (num3 + 1))
            {
                builder.Insert(num3 + 1, this.decimalSeparator);
            }
            return builder.ToString();
        }
        int exp;
        StringBuilder builder2;
        if (numVal < 1.0)
        {
            int num6;
            StringBuilder builder3;
            // num6 is the position of the first significant decimal digit; for example, 0.00123
            // gives floor(-2.91) = -3, so num6 = 3.
            num6 = -((int) Math.Floor(Math.Log10(numVal)));
            // When the leading zeros alone would use up the width, the value is shown in E
            // notation. If the width is below 5, the same string used for zero is returned.
            if (num6 >= (TotalLength - 1))
            {
                if (TotalLength < 5)
                {
                    return StringTable2.fmp(1901582280);
                }
                builder3 = new StringBuilder(TotalLength);
                TotalLength -= (num6 > 99) ? 7 : 6;
                if (TotalLength > 0)
                {
                    numVal *= Math.Pow(10.0, (double) (TotalLength + num6));
                }
                else
                {
                    numVal *= Math.Pow(10.0, (double) num6);
                }
                builder3.Append((long) (numVal + 0.5));
                // A carry from rounding (9.99E-04 becoming 1.00E-03) moves the exponent one step
                // toward zero.
                if (builder3.Length > ((TotalLength > 0) ? (TotalLength + 1) : 1))
                {
                    num6--;
                }
                this.TrimTrailingZeros(builder3, 0);
                this.AppendExponent(builder3, -num6);
                return builder3.ToString();
            }
            builder2 = new StringBuilder(TotalLength);
            // Fixed form with leading zeros: "0." plus num6-1 zeros, then the value scaled so the
            // digits fill the width. For example, 0.00123 at width 11 gives "0.00" followed by
            // 1230000, trimmed to "0.00123".
            if ((TotalLength < 5) || (num6 < 4) || (TotalLength == 6))
            {
                this.AppendLeadingZeros(builder2, num6);
                int length = builder2.Length;
                builder2.Append((int) ((numVal * Math.Pow(10.0, (double) (TotalLength - 2))) + 0.5));
                // A carry produced one more digit than fits. When there is more than one leading
                // zero, one zero before the digits is removed; for example, 0.0999999999 at width
                // 11 becomes "0.1". Otherwise the leading "0." is removed.
                if ((builder2.Length - length) > ((TotalLength - 1) - num6))
                {
                    if (num6 > 1)
                    {
                        builder2.Remove(length - 1, 1);
                        length--;
                    }
                    else
                    {
                        builder2.Remove(0, 2);
                        length = 1;
                    }
                }
                this.TrimTrailingZeros(builder2, length);
                return builder2.ToString();
            }
            // Other small values are scaled to a mantissa first. E notation is chosen if rounding
            // carried or if the digits would not fit after the leading zeros; otherwise the digits
            // are placed behind "0." and the zeros.
            if (TotalLength > 6)
            {
                numVal *= Math.Pow(10.0, (double) ((TotalLength + num6) - 6));
            }
            else
            {
                numVal *= Math.Pow(10.0, (double) num6);
            }
            builder2.Append((long) (numVal + 0.5));
            bool rounded = false;
            if (builder2.Length > (TotalLength - 5))
            {
                num6--;
                rounded = true;
            }
            this.TrimTrailingZeros(builder2, 0);
            if (rounded || (builder2.Length >= (TotalLength - num6)))
            {
                this.AppendExponent(builder2, -num6);
            }
            else
            {
                string digits = builder2.ToString();
                builder2.Length = 0;
                this.AppendLeadingZeros(builder2, num6);
                builder2.Append(digits);
            }
            return builder2.ToString();
        }
        // A value from 1 up to 9999.5 that rounds to more integer digits than the width allows
        // cannot be shown. For example, 999.7 at width 3 would need "1000".
        if (numVal >= roundingLimits[TotalLength])
        {
            return null;
        }
        // exp is the number of integer digits minus one; the scaling, the carry check and the
        // separator position then follow the same scheme as the large-value fixed branch.
        if (numVal >= 1000.0)
        {
            exp = 3;
        }
        else if (numVal >= 100.0)
        {
            exp = 2;
        }
        else if (numVal >= 10.0)
        {
            exp = 1;
        }
        else
        {
            exp = 0;
        }
        if (TotalLength > (exp + 2))
        {
            numVal *= Math.Pow(10.0, (double) ((TotalLength - exp) - 2));
        }
        builder2 = new StringBuilder(TotalLength);
        builder2.Append((long) (numVal + 0.5));
        if (builder2.Length > ((TotalLength >= (exp + 2)) ? (TotalLength - 1) : TotalLength))
        {
            exp++;
        }
        this.TrimTrailingZeros(builder2, exp);
        if (builder2.Length > (exp + 1))
        {
            builder2.Insert(exp + 1, this.decimalSeparator);
        }
        return builder2.ToString();
    }

    /// <summary>
    /// Removes trailing '0' characters but never at or before index start. For example, "1230000"
    /// with start 0 becomes "123", and "100000" with start 5 stays "100000".
    /// </summary>
    private void TrimTrailingZeros(StringBuilder sb, int start)
    {
        int index = sb.Length - 1;
        while (index > start)
        {
            if (sb[index] != '0')
            {
                break;
            }
            index--;
        }
        sb.Length = index + 1;
    }

    /// <summary>
    /// Writes "0", the separator, and AbsExp-1 zeros; for example, AbsExp 3 gives "0.00".
    /// </summary>
    private void AppendLeadingZeros(StringBuilder sb, int AbsExp)
    {
        sb.Append('0');
        sb.Append(this.decimalSeparator);
        for (int i = 1; i < AbsExp; i++)
        {
            sb.Append('0');
        }
    }

    /// <summary>
    /// Puts the separator after the first digit when there is more than one digit, then adds a
    /// signed exponent of at least two digits. For example, "123" with -5 becomes "1.23E-05", and
    /// "1" with 3 becomes "1E+03".
    /// </summary>
    private void AppendExponent(StringBuilder sb, int exp)
    {
        if (sb.Length > 1)
        {
            sb.Insert(1, this.decimalSeparator);
        }
        sb.Append('E');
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
        sb.Append(exp);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override CellFormatCategory GetSourceName()
    {
        return CellFormatCategory.General;
    }

    private void ApplySeparator(FormatSettings ctx)
    {
        this.decimalSeparator = ctx.GetFormatInfo().ncu();
    }

    /// <summary>
    /// Re-reads the decimal separator, so later formatting follows the given settings.
    /// </summary>
    public override void Release(FormatSettings ctx)
    {
        this.ApplySeparator(ctx);
    }
}
