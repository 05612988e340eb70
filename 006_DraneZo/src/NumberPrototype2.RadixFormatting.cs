sealed partial class NumberPrototype2 : NumberWrapper
{
    /// <summary>
    /// Number prototype members and the formatting helpers they rely on. InitializeMembers fills a
    /// table with the constants object and six native functions. ValueOf unwraps a NumberWrapper,
    /// returns a ValueFactory receiver unchanged, and raises a type error for anything else.
    /// ToFixed validates the digit count, then picks between a table string, NumberToString and
    /// .NET fixed formatting. NumberToString turns DoubleConversion's shortest digits and point
    /// position into plain, fractional or exponential notation, while the radix helpers build digit
    /// strings in another base.
    /// </summary>
    internal NumberPrototype2(Context context, ExecutionAgent agent, NumberConstants constants, FunctionLibrary2 library) : base(context, SymbolCategory.Object | SymbolCategory.PlainObject)
    {
        owner = library;
        ownerContext = agent;
        primitiveValue = constants;
    }

    override protected void
    InitializeMembers ()
    {
        // Capacity 8 leaves room for the seven entries added below.
        BindingTable table = new BindingTable(8, false);

        table[(PropertyKey)StringTable.Get(618869798)] = new CellValue((Value)primitiveValue, new System.Nullable<bool>(true),
            new System.Nullable<bool>(false), new System.Nullable<bool>(true));

        table[(PropertyKey)StringTable.Get(618876662)] = new CellValue((Value)new NativeFunction(GetRealm(), StringTable.Get(618876662), new
                                                    System.Func<Value, Value[], Value>(this.NumberToString), 1, BindingMode.HasValue),
            new System.Nullable<bool>(true), new System.Nullable<bool>(false), new System.Nullable<bool>(true));

        table[(PropertyKey)StringTable.Get(618876613)] = new CellValue((Value)new NativeFunction(GetRealm(), StringTable.Get(618876613), new
                                                    System.Func<Value, Value[], Value>(ToLocaleString), 0, BindingMode.HasValue),
            new System.Nullable<bool>(true), new System.Nullable<bool>(false), new System.Nullable<bool>(true));

        table[(PropertyKey)StringTable.Get(618876058)] = new CellValue((Value)new NativeFunction(GetRealm(), StringTable.Get(618876058), new
                                                    System.Func<Value, Value[], Value>(ValueOf), 0, BindingMode.HasValue),
            new System.Nullable<bool>(true), new System.Nullable<bool>(false), new System.Nullable<bool>(true));

        table[(PropertyKey)StringTable.Get(618863287)] = new CellValue((Value)new NativeFunction(GetRealm(), StringTable.Get(618863287), new
                                                    System.Func<Value, Value[], Value>(ToFixed), 1, BindingMode.HasValue),
            new System.Nullable<bool>(true), new System.Nullable<bool>(false), new System.Nullable<bool>(true));

        table[(PropertyKey)StringTable.Get(618863237)] = new CellValue((Value)new NativeFunction(GetRealm(), StringTable.Get(618863237), new
                                                    System.Func<Value, Value[], Value>(ToExponential), 1, BindingMode.HasValue),
            new System.Nullable<bool>(true), new System.Nullable<bool>(false), new System.Nullable<bool>(true));

        table[(PropertyKey)StringTable.Get(618863209)] = new CellValue((Value)new NativeFunction(GetRealm(), StringTable.Get(618863209), new
                                                    System.Func<Value, Value[], Value>(ToPrecision), 1, BindingMode.HasValue),
            new System.Nullable<bool>(true), new System.Nullable<bool>(false), new System.Nullable<bool>(true));

        DefineProperties(table);
    }

    Value
    ValueOf (Value thisValue, Value[] args)
    {
        NumberWrapper number = thisValue as NumberWrapper;
        if (number != null)
        {
            return number.GetPrimitiveValue();
        }

        // A receiver that is a ValueFactory is returned unchanged instead of being unwrapped.
        if (thisValue is ValueFactory) return thisValue;
        Logger3.ThrowTypeError(ownerContext, null);
        return null;
    }

    Value
    ToFixed (Value thisValue, Value[] args)
    {
        // A missing argument defaults to 0, and the integer-or-infinity result is cast straight to
        // int before the range test.
        int digits = (int)NumberMath.ToIntegerOrInfinity(ArgumentHelper.GetArgument(args, 0, (Value)0));
        if (digits < 0 || digits > 100) Logger3.ThrowRangeError(ownerContext, StringTable.Get(620517210));
        // Together with the test above, the accepted digit counts are 0 through 99.
        if (digits == 100) Logger3.ThrowRangeError(ownerContext, StringTable.Get(620517122));
        double number = NumberMath.ToNumber(thisValue);
        if (double.IsNaN(number)) return (Value)StringTable.Get(618870643);
        // Magnitudes of 1e21 and above skip fixed notation and use the general number-to-string
        // path.
        if (System.Math.Abs(number) >= 1e+21) return (Value)NumberToString(number);
        // Values whose fractional part is practically zero are formatted through their long
        // truncation; the format string is a table string followed by the digit count.
        if (System.Math.Abs(number - (long)number) < 4.94e-322)
            return (Value)((long)number).ToString(StringTable.Get(619506201) + digits.ToString(),
                System.Globalization.CultureInfo.InvariantCulture);
        return (Value)number.ToString(StringTable.Get(619506201) + digits.ToString(),
            System.Globalization.CultureInfo.InvariantCulture);
    }

    static string
    FormatExponential (ref DigitBuffer digits, int exponent, bool negative, int precision)
    {
        bool exponentNegative = false;
        if (exponent < 0)
        {
            exponentNegative = true;
            exponent = -exponent;
        }

        StringBuilderWrapper builder = new StringBuilderWrapper(new CharBuffer<char>(new char[128]));
        if (negative) builder.Append('-');
        builder.Append(digits[0]);
        // With precision 1 only the leading digit is written, with no point. Otherwise the
        // remaining digits follow, padded with zeros up to precision; for example, digits 12 with
        // precision 4 and exponent 3 give 1.200e+3.
        if (precision != 1)
        {
            builder.Append('.');
            if (digits.Length - 1 > 0) builder.Append(digits.Slice(1, digits.Length - 1));
            int length = digits.Length;
            System.Text.StringBuilder zeros = new System.Text.StringBuilder();
            // precision must not be less than digits.Length, because StringBuilder.Append rejects
            // a negative repeat count.
            zeros.Append('0', precision - length);
            builder.Append(zeros.ToString());
        }

        builder.Append('e');
        builder.Append(exponentNegative ? '-' : '+');
        builder.Append(exponent.ToString(System.Globalization.CultureInfo.InvariantCulture));

        return builder.ToString();
    }

    internal static string
    ToRadixString (long value, int radix)
    {
        int digit;
        if (value == 0) return StringTable.Get(619642612);
        StringBuilderWrapper builder = new StringBuilderWrapper(new CharBuffer<char>(new char[64]));
        // Each pass appends the least significant digit, used as an index into a table string,
        // then divides. For 10 in base 2 the indexes come out 0,1,0,1, and the reverse below puts
        // them in most-significant-first order. A negative value never enters the loop and leaves
        // the builder empty.
        for (; value > 0; value /= radix, builder.Append(StringTable.Get(620524770)[digit]))
            digit = (int)(value % radix);
        builder.Reverse();
        return builder.ToString();
    }

    internal static string
    FractionToRadix (double value, int radix)
    {
        if (value == 0) return StringTable.Get(619642612);
        StringBuilderWrapper builder = new StringBuilderWrapper(new CharBuffer<char>(new char[64]));
        // Each step multiplies by the radix, takes the integer part as the next digit and keeps
        // the remainder, stopping when nothing is left or after 50 digits; 0.5 in base 2 yields
        // one digit, index 1, then stops.
        while (value > 0 && builder.GetLength() < 50)
        {
            double scaled = value * radix;
            int digit = (int)(value * radix);
            value = scaled - digit;
            builder.Append(StringTable.Get(620524770)[digit]);
        }

        return builder.ToString();
    }

    internal static string
    NumberToString (double value)
    {
        if (double.IsNaN(value)) return StringTable.Get(618870643);
        if (value == 0) return StringTable.Get(619642612);
        if (double.IsInfinity(value))
        {
            if (double.IsNegativeInfinity(value) == false) return StringTable.Get(619137806);
            return StringTable.Get(618863227);
        }

        DigitBuffer digits = new DigitBuffer(new CharBuffer<char>(new char[25]));
        // DoubleConversion fills digits in Shortest mode and returns the sign separately; point
        // counts how many of those digits stand before the decimal point, as the branches below
        // use it.
        DoubleConversion.Convert(ref digits, value, DoubleConversionMode.Shortest, 0, out bool negative, out int point);
        StringBuilderWrapper builder = new StringBuilderWrapper(new CharBuffer<char>(new char[64]));
        if (negative) builder.Append('-');
        // Whole numbers with point up to 21 are written as the digits followed by point minus
        // length zeros; 123000 gives digits 123 and point 6, so three zeros are added.
        if (digits.Length <= point && point <= 21)
        {
            builder.Append(digits.GetDigits().Slice(0, digits.Length));
            System.Text.StringBuilder zeros = new System.Text.StringBuilder();
            zeros.Append('0', point - digits.Length);
            builder.Append(zeros.ToString());
        }
        else
        {
            // A point inside the digit run splits the digits; 1.5 gives digits 15 and point 1.
            if (0 < point && point <= 21)
            {
                builder.Append(digits.GetDigits().Slice(0, point));
                builder.Append('.');
                builder.Append(digits.GetDigits().Slice(point, digits.Length - point));
            }
            else
            {
                // Small fractions with point from 0 down to -5 get a table prefix, then -point
                // zeros, then the digits; 0.001 has digits 1 and point -2, so two zeros come
                // before the 1.
                if (point <= 0 && point > -6)
                {
                    builder.Append(StringTable.Get(620516495));
                    System.Text.StringBuilder zeros = new System.Text.StringBuilder();
                    zeros.Append('0', -point);
                    builder.Append(zeros.ToString());
                    CharBuffer<char> significant = digits.GetDigits().Slice(0, digits.Length);
                    builder.Append(significant);
                }
                else
                {
                    builder.Append(digits.Digits[0]);
                    if (digits.Length != 1)
                    {
                        builder.Append('.');
                        builder.Append(digits.GetDigits().Slice(1, digits.Length - 1));
                    }

                    builder.Append('e');
                    builder.Append(point >= 0 ? '+' : '-');
                    // The printed exponent is point - 1 without its sign; 1e21 has digits 1 and
                    // point 22, giving e+21, and 1e-7 has point -6, giving e-7.
                    int exponent = point - 1;
                    if (exponent < 0) exponent = -exponent;
                    builder.Append(exponent.ToString(System.Globalization.CultureInfo.InvariantCulture));
                }
            }
        }

        return builder.ToString();
    }
}
