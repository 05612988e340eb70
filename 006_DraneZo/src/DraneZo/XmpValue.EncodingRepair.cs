namespace DraneZo
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Xml;
    using SelneNo;

    /// <summary>
    /// XMP field value representation
    /// </summary>
    public partial class XmpValue
    {
        /// <summary>
        /// One instance can carry several kinds at once: a parsed string keeps its text and may
        /// also set the integer, double and date flags.
        /// </summary>
        private string Value;
        private int ValueInteger;
        private double ValueDouble;
        private DateTimeOffset ValueDateTime;
        private XmpField ValueField;
        private KeyValuePair<string, XmpValue> NamedValue;
        private XmpField[] ValueStructure;
        private XmpValue[] Array;
        private Dictionary<string, XmpValue> NamedValues;
        private XmlNode Raw;
        private bool IsInt;
        private bool IsDoubleValue;
        private bool IsDateTimeValue;
        private bool IsNamed;

        /// <summary>
        /// Constructs string value, optionally repairing its encoding, and detects numbers and dates in it.
        /// </summary>
        internal XmpValue(string value, bool repairtString)
        {
            // Number and date detection below looks at the text as passed in, not at the repaired
            // copy. A null value with repair on throws from ToCharArray; with repair off it simply
            // leaves IsString false.
            Value = repairtString ? RepairEncoding(value) : value;
            InitSimpleTypes(value);
        }

        /// <summary>
        /// Constructs simple integer
        /// </summary>
        /// <param name="value">The value.</param>
        public XmpValue(int value)
        {
            ValueInteger = value;
            IsInt = true;
        }

        /// <summary>
        /// Constructs simple double
        /// </summary>
        /// <param name="value">The value.</param>
        public XmpValue(double value)
        {
            ValueDouble = value;
            IsDoubleValue = true;
        }

        /// <summary>
        /// Constructs raw XML element value
        /// </summary>
        /// <param name="value">The raw XML element value.</param>
        internal XmpValue(XmlNode value)
        {
            Raw = value;
        }

        /// <summary>
        /// Constructs simple DateTime
        /// </summary>
        /// <param name="value">The value.</param>
        public XmpValue(DateTime value)
        {
            // DateTime converts implicitly to DateTimeOffset: Utc kind gets offset zero, while
            // Local and Unspecified get the local zone's offset.
            ValueDateTime = value;
            IsDateTimeValue = true;
        }

        /// <summary>
        /// Constructs array value
        /// </summary>
        /// <param name="array">The value.</param>
        public XmpValue(XmpValue[] array)
        {
            // The array is stored as given, not copied, so later edits to it show through this
            // value.
            Array = array;
        }

        /// <summary>
        /// Constructs simple value
        /// </summary>
        /// <param name="value">The value.</param>
        internal XmpValue(XmpField value)
        {
            ValueField = value;
        }

        /// <summary>
        /// Constructs structure value
        /// </summary>
        /// <param name="value">The value.</param>
        internal XmpValue(XmpField[] value)
        {
            ValueStructure = value;
        }

        /// <summary>
        /// Constructs named value
        /// </summary>
        /// <param name="value">The value.</param>
        internal XmpValue(KeyValuePair<string, XmpValue> value)
        {
            NamedValue = value;
            IsNamed = true;
        }

        /// <summary>
        /// Constructs named values
        /// </summary>
        /// <param name="value">The value.</param>
        internal XmpValue(KeyValuePair<string, XmpValue>[] value)
        {
            InitNamedValues(value);
        }

        /// <summary>
        /// Constructs simple value of unknown type
        /// </summary>
        /// <param name="value">The value.</param>
        internal XmpValue(object value)
        {
            // Tests run in order and the first match wins. A null value matches nothing and throws
            // ArgumentException, as does a null or unsupported element inside an array.
            if (value is string)
            {
                // Strings here always go through encoding repair and never through number or date
                // detection, unlike the string-and-flag constructor.
                Value = RepairEncoding(value as string);
                return;
            }

            if (value is int)
            {
                ValueInteger = (int)value;
                IsInt = true;
                return;
            }

            if (value is double)
            {
                ValueDouble = (double)value;
                IsDoubleValue = true;
                return;
            }

            if (value is DateTime)
            {
                // Uses the same Kind-based offset rule as the DateTime constructor.
                ValueDateTime = (DateTimeOffset)(DateTime)value;
                IsDateTimeValue = true;
                return;
            }

            if (value is DateTimeOffset)
            {
                ValueDateTime = (DateTimeOffset)value;
                IsDateTimeValue = true;
                return;
            }

            if (value is XmpField)
            {
                ValueField = (XmpField)value;
                return;
            }

            if (value is XmpField[])
            {
                ValueStructure = (XmpField[])value;
                return;
            }

            if (value is KeyValuePair<string, XmpValue>)
            {
                NamedValue = (KeyValuePair<string, XmpValue>)value;
                IsNamed = true;
                return;
            }

            if (value is KeyValuePair<string, XmpValue>[])
            {
                InitNamedValues((KeyValuePair<string, XmpValue>[])value);
                return;
            }

            // An int[] is not an object[], because value-type arrays are not covariant, so it
            // needs its own branch. A string[] would also pass the object[] test.
            if (value is int[])
            {
                InitArray(value as int[]);
                return;
            }

            if (value is string[])
            {
                InitArray(value as string[]);
                return;
            }

            if (value is object[])
            {
                InitArray(value as object[]);
                return;
            }

            // Catches the remaining arrays, such as double[], and converts them element by
            // element. A multidimensional array fails at GetValue(i), which needs a
            // one-dimensional array.
            if (value is System.Array)
            {
                System.Array array = value as System.Array;
                Array = new XmpValue[array.Length];
                for (int i = 0; i < array.Length; i++)
                {
                    Array[i] = new XmpValue(array.GetValue(i));
                }

                return;
            }

            throw new ArgumentException("Not supported data type");
        }

        /// <summary>
        /// A string can set several flags at once: "42" sets both IsInt and IsDouble and stays a
        /// string as well.
        /// </summary>
        private void InitSimpleTypes(string value)
        {
            // Uses the current culture and integer style, so "42.0" and "1,000" are not integers.
            if (int.TryParse(value, out int intValue))
            {
                ValueInteger = intValue;
                IsInt = true;
            }

            // NumberStyles.Any with the invariant culture accepts thousands separators and
            // exponents: "1,000" gives 1000, and so does "1e3".
            if (double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out double doubleValue))
            {
                ValueDouble = doubleValue;
                IsDoubleValue = true;
            }

            if (DateTimeOffset.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTimeOffset dateTimeValue))
            {
                // Text already in round-trip "o" form is left as a plain string; only other date
                // spellings set the date flag.
                if (value != dateTimeValue.ToString("o"))
                {
                    ValueDateTime = dateTimeValue;
                    IsDateTimeValue = true;
                }
            }
        }

        /// <summary>
        /// Characters from 127 to 255 are read as single Windows-1252 bytes, e.g. U+0080 becomes
        /// '€' (U+20AC). Characters below 127 or above 255 pass through unchanged.
        /// </summary>
        private static string RepairEncoding(string value)
        {
            StringBuilder result;
            char[] chars = value.ToCharArray();
            var sb = new StringBuilder(chars.Length);
            result = sb;

            foreach (char c in chars)
            {
                if (c < 127 || c > 255)
                {
                    result.Append(c);
                }
                else
                {
                    result.Append(RepairChar((byte)c));
                }
            }

            return result.ToString();
        }

        private static char RepairChar(byte byteValue)
        {
            int byteValueInt = byteValue & 0xff;
            if (byteValueInt < 128)
            {
                return (char)byteValue;
            }

            switch (byteValueInt)
            {
                // These five codes have no character in Windows-1252 and become a space.
                case 129:
                case 141:
                case 143:
                case 144:
                case 157:
                    return ' ';
                default:
                    {
                        var bytes = new[] { byteValue };
                        return Encoding.GetEncoding("windows-1252").GetString(bytes, 0, 1)[0];
                    }
            }
        }

        /// <summary>
        /// A later pair with the same key overwrites an earlier one; a null key throws from the
        /// dictionary indexer.
        /// </summary>
        private void InitNamedValues(KeyValuePair<string, XmpValue>[] value)
        {
            NamedValues = new Dictionary<string, XmpValue>();
            foreach (KeyValuePair<string, XmpValue> pair in value)
            {
                NamedValues[pair.Key] = pair.Value;
            }
        }

        private void InitArray<T>(T[] value)
        {
            Array = new XmpValue[value.Length];
            for (int i = 0; i < value.Length; i++)
            {
                Array[i] = new XmpValue((object)value[i]);
            }
        }

        /// <summary>
        /// Simple value type is string
        /// </summary>
        public bool IsString => Value != null;

        /// <summary>
        /// Simple value type is int
        /// </summary>
        public bool IsInteger => IsInt;

        /// <summary>
        /// Simple value type is double
        /// </summary>
        public bool IsDouble => IsDoubleValue;

        /// <summary>
        /// Simple value type is date and time
        /// </summary>
        public bool IsDateTime => IsDateTimeValue;

        /// <summary>
        /// Value is field.
        /// Used for array of structures
        /// </summary>
        public bool IsField => ValueField != null;

        /// <summary>
        /// Is pair of named values
        /// </summary>
        public bool IsNamedValue => IsNamed;

        /// <summary>
        /// Raw XML element value
        /// </summary>
        public bool IsRaw => Raw != null;

        /// <summary>
        /// Value created with name-value pairs using a collection initializer
        /// </summary>
        public bool IsNamedValues => NamedValues != null;

        /// <summary>
        /// Value is structure
        /// Used for structure initialization
        /// </summary>
        public bool IsStructure => ValueStructure != null;

        /// <summary>
        /// Value is array.
        /// </summary>
        public bool IsArray => Array != null;

        /// <summary>
        /// Convert value to string
        /// Null value is returned if value type is not a string
        /// </summary>
        public string ToStringValue()
        {
            return Value;
        }

        /// <summary>
        /// Convert value to integer
        /// If value type is no integer then zero is returned
        /// </summary>
        public int ToInteger()
        {
            return ValueInteger;
        }

        /// <summary>
        /// Convert value to double
        /// If value type is no double then zero is returned
        /// </summary>
        public double ToDouble()
        {
            return ValueDouble;
        }

        /// <summary>
        /// Convert value to date and time
        /// If value type is not a date and time the minimum date is returned
        /// </summary>
        public DateTime ToDateTime()
        {
            // Applies the stored offset and returns local machine time; GetDateTimeOffset keeps
            // the original offset.
            return ValueDateTime.LocalDateTime;
        }

        /// <summary>
        /// Convert value to date and time
        /// If value type is not a date and time the minimum date is returned
        /// </summary>
        internal DateTimeOffset GetDateTimeOffset()
        {
            return ValueDateTime;
        }

        /// <summary>
        /// Convert value to array
        /// If value type is not an array the null value is returned
        /// </summary>
        public XmpValue[] ToArray()
        {
            return Array;
        }

        /// <summary>
        /// Convert value to XML element
        /// If value type is not a XML element the null value is returned
        /// </summary>
        public XmlNode ToRaw()
        {
            return Raw;
        }

        /// <summary>
        /// Convert value to structure
        /// If value type is not a structure the null value is returned
        /// </summary>
        public XmpField[] ToStructure()
        {
            return ValueStructure;
        }

        /// <summary>
        /// Convert value to field
        /// If value type is not a field the null value is returned
        /// </summary>
        public XmpField ToField()
        {
            return ValueField;
        }

        /// <summary>
        /// Convert value to named value
        /// </summary>
        public KeyValuePair<string, XmpValue> ToNamedValue()
        {
            return NamedValue;
        }

        /// <summary>
        /// Convert value to named values
        /// Values created with name-value pairs using a collection initializer
        /// </summary>
        public KeyValuePair<string, XmpValue>[] ToNamedValues()
        {
            // Pair order follows dictionary enumeration, which is not guaranteed to match the
            // order the pairs were given in.
            if (NamedValues == null)
            {
                return null;
            }

            int index = 0;
            var result = new KeyValuePair<string, XmpValue>[NamedValues.Count];
            foreach (KeyValuePair<string, XmpValue> pair in NamedValues)
            {
                result[index++] = pair;
            }

            return result;
        }

        /// <summary>
        /// Convert value to dictionary
        /// If value type is not created with name-value pairs using a collection initializer the null value is returned
        /// </summary>
        public Dictionary<string, XmpValue> ToDictionary()
        {
            return NamedValues;
        }

        /// <summary>
        /// Flag checks run in a fixed order, so a parsed numeric string prints as its number: "007"
        /// gives "7". Numbers use the current culture. Field and raw XML values fall through to
        /// object.ToString.
        /// </summary>
        internal string ToPlainString()
        {
            if (IsInteger)
            {
                return ToInteger().ToString();
            }

            if (IsDouble)
            {
                return ToDouble().ToString();
            }

            if (IsDateTime)
            {
                return ValueDateTime.ToString();
            }

            if (IsStructure)
            {
                return ToStructure().ToString();
            }

            if (IsNamedValue)
            {
                // A single pair prints as key=value, several pairs as [k1=v1, k2=v2], and arrays
                // as [a, b].
                return ArrayToString(ToNamedValue());
            }

            if (IsNamedValues)
            {
                return ArrayToString(ToNamedValues());
            }

            if (IsArray)
            {
                return ArrayToString(ToArray());
            }

            return IsString ? Value : base.ToString();
        }

        /// <summary>
        /// Convert value to string
        /// </summary>
        /// <returns>String value.</returns>
        public override string ToString()
        {
            // Unlike ToPlainString, arrays are joined with ", " and no brackets, and named values
            // show only the value of the first pair.
            if (IsInteger)
            {
                return ValueInteger.ToString();
            }

            if (IsDouble)
            {
                return ValueDouble.ToString(CultureInfo.InvariantCulture);
            }

            if (IsDateTime)
            {
                return StreamUtility.ConvertToIso8601Safe(ValueDateTime);
            }

            if (IsStructure)
            {
                return ToStructure().ToString();
            }

            if (IsNamedValue)
            {
                return ToNamedValue().Value.ToString();
            }

            if (IsNamedValues)
            {
                return ToNamedValues().Length > 0 ? ToNamedValues()[0].Value.ToString() : string.Empty;
            }

            if (IsArray)
            {
                XmpValue[] value = ToArray();
                if (value.Length == 0)
                {
                    return string.Empty;
                }

                var result = new StringBuilder(value[0].ToString());
                for (int i = 1; i < value.Length; i++)
                {
                    result.Append(", ");
                    result.Append(value[i].ToString());
                }

                return result.ToString();
            }

            return IsString ? Value : base.ToString();
        }

        private string ArrayToString(XmpValue[] value)
        {
            var str = "[";
            for (int i = 0; i < value.Length; i++)
            {
                if (i > 0)
                {
                    str = str + ", ";
                }

                str = str + value[i].ToPlainString();
            }

            str = str + "]";
            return str;
        }

        private string ArrayToString(KeyValuePair<string, XmpValue>[] value)
        {
            var str = "[";
            for (int i = 0; i < value.Length; i++)
            {
                if (i > 0)
                {
                    str = str + ", ";
                }

                str = str + ArrayToString(value[i]);
            }

            str = str + "]";
            return str;
        }

        private string ArrayToString(KeyValuePair<string, XmpValue> value)
        {
            return value.Key + "=" + value.Value.ToPlainString();
        }

        /// <summary>
        /// Convert value to string
        /// </summary>
        /// <param name="formatProvider">The format provider.</param>
        /// <returns>String value.</returns>
        public string ToString(IFormatProvider formatProvider)
        {
            // Here arrays and named values yield only their first element, and structures ignore
            // the provider.
            if (IsInteger)
            {
                return Convert.ToString(ValueInteger, formatProvider);
            }

            if (IsDouble)
            {
                return Convert.ToString(ValueDouble, formatProvider);
            }

            if (IsDateTime)
            {
                return Convert.ToString((object)ValueDateTime, formatProvider);
            }

            if (IsStructure)
            {
                return ToStructure().ToString();
            }

            if (IsNamedValue)
            {
                return ToNamedValue().Value.ToString(formatProvider);
            }

            if (IsNamedValues)
            {
                KeyValuePair<string, XmpValue>[] namedValues = ToNamedValues();
                return namedValues.Length > 0 ? namedValues[0].Value.ToString(formatProvider) : string.Empty;
            }

            if (IsArray)
            {
                XmpValue[] array = ToArray();
                return array.Length > 0 ? array[0].ToString(formatProvider) : string.Empty;
            }

            return IsString ? Convert.ToString(Value, formatProvider) : base.ToString();
        }

        /// <summary>
        /// Implements Implicit casting from string to XmpValue
        /// </summary>
        /// <param name="value">String value.</param>
        /// <returns>An instance of <see cref="XmpValue"/></returns>
        public static implicit operator XmpValue(string value)
        {
            // A single string argument binds to the object constructor. Encoding is repaired,
            // numbers and dates are not detected, and null throws ArgumentException.
            return new XmpValue(value);
        }

        /// <summary>
        /// Implements Implicit casting from int to XmpValue
        /// </summary>
        /// <param name="value">Integer value.</param>
        /// <returns>An instance of <see cref="XmpValue"/></returns>
        public static implicit operator XmpValue(int value)
        {
            return new XmpValue(value);
        }

        /// <summary>
        /// Implements Implicit casting from double to XmpValue
        /// </summary>
        /// <param name="value">Double value.</param>
        /// <returns>An instance of <see cref="XmpValue"/></returns>
        public static implicit operator XmpValue(double value)
        {
            return new XmpValue(value);
        }

        /// <summary>
        /// Implements Implicit casting from <see cref="DateTime"/> to <see cref="XmpValue"/>
        /// </summary>
        /// <param name="value">Date and time value.</param>
        /// <returns>An instance of <see cref="XmpValue"/></returns>
        public static implicit operator XmpValue(DateTime value)
        {
            return new XmpValue(value);
        }

        /// <summary>
        /// Implements Implicit casting from object[] to XmpValue (array)
        /// </summary>
        /// <param name="value">Array of values.</param>
        /// <returns>An instance of <see cref="XmpValue"/></returns>
        public static implicit operator XmpValue(object[] value)
        {
            // Goes through the object constructor, so a null array throws ArgumentException.
            return new XmpValue((object)value);
        }

        /// <summary>
        /// Implements explicit casting from XmpValue to array
        /// </summary>
        /// <param name="value">Structured value.</param>
        /// <returns>Array of values.</returns>
        public static explicit operator XmpValue[](XmpValue value)
        {
            return value?.ToArray();
        }

        /// <summary>
        /// Implements explicit casting from XmpValue to array
        /// </summary>
        /// <param name="value">Structured value.</param>
        /// <returns>Array of values.</returns>
        public static explicit operator object[]( XmpValue value)
        {
            if (value == null)
            {
                return null;
            }

            // XmpValue[] converts to object[] by array covariance; the elements stay XmpValue
            // instances, not the original values.
            object[] array = value.ToArray();
            return array;
        }

        /// <summary>
        ///  Implements explicit casting from XmpValue to string
        /// </summary>
        /// <param name="value">Structured value.</param>
        /// <returns>String value.</returns>
        public static explicit operator string( XmpValue value)
        {
            return value?.ToStringValue();
        }

        /// <summary>
        /// Implements explicit casting from XmpValue to named value
        /// </summary>
        /// <param name="value">Structured value.</param>
        /// <returns>Named value.</returns>
        public static explicit operator KeyValuePair<string, XmpValue>(XmpValue value)
        {
            // KeyValuePair is a struct, so null cannot pass through and is rejected. A value that
            // is not a named pair yields a pair with a null key and null value.
            if (value == null)
            {
                throw new ArgumentException("Named value cannot be an empty reference");
            }

            return value.ToNamedValue();
        }

        /// <summary>
        /// Implements explicit casting from XmpValue to named values
        /// </summary>
        /// <param name="value">Structured value.</param>
        /// <returns>Named values.</returns>
        public static explicit operator KeyValuePair<string, XmpValue>[]( XmpValue value)
        {
            return value?.ToNamedValues();
        }
    }
}
