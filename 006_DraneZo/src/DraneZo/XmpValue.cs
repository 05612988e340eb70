using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using System.Xml;

namespace DraneZo
{
    /// <summary>
    /// The parsed value of the xmp field.
    /// </summary>
    public class XmpValue
    {
        /// <summary>
        /// Gets an instance of the XmpValue containing an integer value.
        /// </summary>
        /// <param name="value">The integer value.</param>
        public XmpValue(int value)
        {
            this.intValue = value;
            // The flag is what marks an integer, since intValue defaults to 0 and cannot signal
            // that no integer is held. hasDouble and hasDate work the same way.
            this.hasInt = true;
        }

        /// <summary>
        /// Gets an instance of the XmpValue containing a double value.
        /// </summary>
        /// <param name="value">The double value.</param>
        public XmpValue(double value)
        {
            this.doubleValue = value;
            this.hasDouble = true;
        }

        /// <summary>
        /// Gets an instance of the XmpValue containing a date time value.
        /// </summary>
        /// <param name="value">The date time value.</param>
        public XmpValue(DateTime value)
        {
            // DateTime converts implicitly to DateTimeOffset. A UTC value gets a zero offset, and
            // a Local or Unspecified value gets the local offset.
            this.dateValue = value;
            this.hasDate = true;
        }

        /// <summary>
        /// Gets an instance of the XmpValue containing an array value.
        /// </summary>
        /// <param name="array">Array of the xmp values.</param>
        public XmpValue(XmpValue[] array)
        {
            // A null array leaves every Is* property false, so the value renders through base
            // ToString.
            this.arrayValue = array;
        }

        /// <summary>
        /// Indicated whether the value is a string or not.
        /// </summary>
        public bool IsString
        {
            // Several Is* properties can be true at once. Text such as "42" built through the
            // (string, bool) constructor is a string, an integer and a double.
            get { return this.strValue != null; }
        }

        /// <summary>
        /// Indicated whether the value is an integer or not.
        /// </summary>
        public bool IsInteger
        {
            get { return this.hasInt; }
        }

        /// <summary>
        /// Indicated whether the value is a double or not.
        /// </summary>
        public bool IsDouble
        {
            get { return this.hasDouble; }
        }

        /// <summary>
        /// Indicated whether the value is a date time or not.
        /// </summary>
        public bool IsDateTime
        {
            get { return this.hasDate; }
        }

        /// <summary>
        /// Indicated whether the value is structured field or not.
        /// </summary>
        public bool IsField
        {
            get { return this.fieldValue != null; }
        }

        /// <summary>
        /// Indicated whether the value is named value or not.
        /// </summary>
        public bool IsNamedValue
        {
            get { return this.hasNamedValue; }
        }

        /// <summary>
        /// Indicated whether the value is a raw xml data or not.
        /// </summary>
        public bool IsRaw
        {
            get { return this.rawValue != null; }
        }

        /// <summary>
        /// Indicated whether the value are named values or not.
        /// </summary>
        public bool IsNamedValues
        {
            get { return this.namedValues != null; }
        }

        /// <summary>
        /// Indicated whether the value is a structure or not.
        /// </summary>
        public bool IsStructure
        {
            get { return this.fieldsValue != null; }
        }

        /// <summary>
        /// Indicated whether the value is an array or not.
        /// </summary>
        public bool IsArray
        {
            get { return this.arrayValue != null; }
        }

        /// <summary>
        /// Gets a string value.
        /// </summary>
        /// <returns>The string value.</returns>
        public string ToStringValue()
        {
            return this.strValue;
        }

        /// <summary>
        /// Gets an integer value.
        /// </summary>
        /// <returns>The integer value.</returns>
        public int ToInteger()
        {
            return this.intValue;
        }

        /// <summary>
        /// Gets a double value.
        /// </summary>
        /// <returns>the double value.</returns>
        public double ToDouble()
        {
            return this.doubleValue;
        }

        /// <summary>
        /// Gets a date time value.
        /// </summary>
        /// <returns>The date time value.</returns>
        public DateTime ToDateTime()
        {
            // Converts the stored offset to the local time zone, so the original offset is lost
            // here. ToDateTimeOffset keeps it.
            return this.dateValue.LocalDateTime;
        }

        internal DateTimeOffset ToDateTimeOffset()
        {
            return this.dateValue;
        }

        /// <summary>
        /// Gets an array of the values.
        /// </summary>
        /// <returns>the array of the values.</returns>
        public XmpValue[] ToArray()
        {
            // Returns the stored array itself, so element changes made by the caller show up in
            // this value.
            return this.arrayValue;
        }

        /// <summary>
        /// Gets a raw xml data.
        /// </summary>
        /// <returns>the xml node with the raw data.</returns>
        public XmlNode ToRaw()
        {
            return this.rawValue;
        }

        /// <summary>
        /// Gets a structure of fields.
        /// </summary>
        /// <returns>the structure of fields.</returns>
        public XmpField[] ToStructure()
        {
            return this.fieldsValue;
        }

        /// <summary>
        /// Gets a structured field.
        /// </summary>
        /// <returns>The structured field.</returns>
        public XmpField ToField()
        {
            return this.fieldValue;
        }

        /// <summary>
        /// Gets a named value.
        /// </summary>
        /// <returns>The named value.</returns>
        public KeyValuePair<string, XmpValue> ToNamedValue()
        {
            return this.namedValue;
        }

        /// <summary>
        /// Gets an single named value from array of named values.
        /// </summary>
        /// <returns>The named value.</returns>
        public KeyValuePair<string, XmpValue>[] ToNamedValues()
        {
            // Returns null when this value holds no named values. Otherwise the copy follows the
            // dictionary's enumeration order.
            if (this.namedValues == null)
            {
                return null;
            }

            int i = 0;
            KeyValuePair<string, XmpValue>[] result = new KeyValuePair<string, XmpValue>[this.namedValues.Count];
            foreach (var item in this.namedValues)
            {
                result[i++] = item;
            }

            return result;
        }

        /// <summary>
        /// Gets a dictionary of the named values.
        /// </summary>
        /// <returns>the dictionary of the named values.</returns>
        public Dictionary<string, XmpValue> ToDictionary()
        {
            // Returns the stored dictionary itself, not a copy.
            return this.namedValues;
        }

        #region Protected/Private fields.
        private string strValue;
        private int intValue;
        private double doubleValue;
        private DateTimeOffset dateValue;
        private XmpField fieldValue;
        private KeyValuePair<string, XmpValue> namedValue;
        private XmpField[] fieldsValue;
        private XmpValue[] arrayValue;
        private Dictionary<string, XmpValue> namedValues;
        private XmlNode rawValue;
        private bool hasInt;
        private bool hasDouble;
        private bool hasDate;
        private bool hasNamedValue;

        /// <summary>
        /// Parsing uses the original text, while the stored text may have had characters 128-255
        /// replaced. When replacement is requested, s must not be null.
        /// </summary>
        internal XmpValue(string s, bool replaceHighASCIICharacters)
        {
            this.strValue = replaceHighASCIICharacters ? ReplaceASCIICharacters(s) : s;
            InitValue(s);
        }

        internal XmpValue(XmlNode node)
        {
            this.rawValue = node;
        }

        internal XmpValue(XmpField field)
        {
            this.fieldValue = field;
        }

        internal XmpValue(XmpField[] fields)
        {
            this.fieldsValue = fields;
        }

        internal XmpValue(KeyValuePair<string, XmpValue> pair)
        {
            this.namedValue = pair;
            this.hasNamedValue = true;
        }

        internal XmpValue(KeyValuePair<string, XmpValue>[] pairs)
        {
            InitArray(pairs);
        }

        /// <summary>
        /// Checks run in order and the first match wins. int[] and string[] come before object[]
        /// and the general Array case. A null value or any other type throws ArgumentException.
        /// </summary>
        internal XmpValue(object value)
        {
            if (value is string)
            {
                // Unlike the (string, bool) constructor, text arriving here is always
                // character-replaced and never parsed, so it is only a string.
                this.strValue = ReplaceASCIICharacters(value as string);
                return;
            }

            if (value is int)
            {
                this.intValue = (int) value;
                this.hasInt = true;
                return;
            }

            if (value is double)
            {
                this.doubleValue = (double) value;
                this.hasDouble = true;
                return;
            }

            if (value is DateTime)
            {
                this.dateValue = (DateTime) value;
                this.hasDate = true;
                return;
            }

            if (value is DateTimeOffset)
            {
                this.dateValue = (DateTimeOffset) value;
                this.hasDate = true;
                return;
            }

            if (value is XmpField)
            {
                this.fieldValue = (XmpField) value;
                return;
            }

            if (value is XmpField[])
            {
                this.fieldsValue = (XmpField[]) value;
                return;
            }

            if (value is KeyValuePair<string, XmpValue>)
            {
                this.namedValue = (KeyValuePair<string, XmpValue>) value;
                this.hasNamedValue = true;
                return;
            }

            if (value is KeyValuePair<string, XmpValue>[])
            {
                InitArray((KeyValuePair<string, XmpValue>[]) value);
                return;
            }

            if (value is int[])
            {
                InitArray<int>(value as int[]);
                return;
            }

            if (value is string[])
            {
                InitArray<string>(value as string[]);
                return;
            }

            if (value is object[])
            {
                InitArray<object>(value as object[]);
                return;
            }

            // Catches arrays of other element types, such as double[] or DateTime[]. Each element
            // goes through this constructor, so an unsupported element throws.
            if (value is Array)
            {
                Array source = value as Array;
                this.arrayValue = new XmpValue[source.Length];
                for (int i = 0; i < source.Length; i++)
                {
                    this.arrayValue[i] = new XmpValue(source.GetValue(i));
                }

                return;
            }

            throw new ArgumentException("Unsupported value type");
        }

        static XmpValue()
        {
            // Code page 1252, used by Utf8ToAnsi, is not available on .NET without this provider,
            // and Encoding.GetEncoding(1252) would throw. The static constructor runs before any
            // instance is built.
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
        }

        private void InitValue(string s)
        {
            // Integers parse with the current culture, doubles with the invariant culture. A
            // failed TryParse writes 0 but leaves the flag false.
            if (int.TryParse(s, out this.intValue))
            {
                this.hasInt = true;
            }

            // NumberStyles.Any also accepts thousands separators and parentheses. "1,000" becomes
            // the double 1000 but not an integer, and "(5)" becomes -5.
            if (double.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out this.doubleValue))
            {
                this.hasDouble = true;
            }

            DateTimeOffset value;
            if (DateTimeOffset.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out value))
            {
                if (s != value.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fffK"))
                {
                    this.dateValue = value;
                    this.hasDate = true;
                }
            }
        }

        /// <summary>
        /// s must not be null, since ToCharArray would throw. The output has exactly one char for
        /// each input char.
        /// </summary>
        private static string ReplaceASCIICharacters(string s)
        {
            StringBuilder sb;
            
            char[] src = s.ToCharArray();
            StringBuilder dst = new StringBuilder(src.Length);
            sb = dst;

            foreach (char c in src)
            {
                // Characters below 127 and above 255 pass through. Utf8ToAnsi returns 127
                // unchanged, so only 128-255 change. Each of these is taken as a byte and decoded
                // through code page 1252.
                if (c < 127 || c > 255)
                {
                    sb.Append(c);
                }
                else
                {
                    sb.Append(Utf8ToAnsi((byte) c));
                }
            }

            return sb.ToString();
        }

        static char Utf8ToAnsi(byte b)
        {
            // b is already a byte, so the mask leaves 0-255 unchanged.
            int ch = b & 0xff;
            // exclude control symbols
            if (ch < 0x80)
            {
                return (char) b;
            }
            else
            {
                // These five byte values become a space instead of being looked up in code page
                // 1252.
                switch (ch)
                {
                    // still the same control symbols
                    case 0x81:
                    case 0x8D:
                    case 0x8F:
                    case 0x90:
                    case 0x9D:
                        return ' ';
                    default:
                        // Decodes the single byte to one char, fetching the encoding on every
                        // call.
                        return Encoding.GetEncoding(1252).GetString(new byte[] { b}, 0, 1)[0];
                }
            }
        }

        private void InitArray(System.KeyValuePair<string, XmpValue>[] array)
        {
            // Duplicate keys do not throw. A later pair overwrites an earlier one, so ("a", 1),
            // ("a", 2) keeps a:2. A null key throws ArgumentNullException from the dictionary.
            this.namedValues = new Dictionary<string, XmpValue>();
            foreach (System.KeyValuePair<string, XmpValue> pair in array)
            {
                this.namedValues[pair.Key] = pair.Value;
            }
        }

        private void InitArray<T>(T[] array)
        {
            this.arrayValue = new XmpValue[array.Length];
            for (int i = 0; i < array.Length; i++)
            {
                // The cast sends every element through the object constructor. Strings are
                // character-replaced and not parsed, and a null or unsupported element throws
                // ArgumentException.
                this.arrayValue[i] = new XmpValue((object) array[i]);
            }
        }

        internal string ToDisplayString()
        {
            // Integer is checked before double because text such as "42" sets both flags.
            if (IsInteger)
            {
                return this.intValue.ToString();
            }
            else if (IsDouble)
            {
                // A double parsed from text is shown as that text, so "1.50" stays "1.50" rather
                // than "1.5".
                if (String.IsNullOrEmpty(this.strValue))
                {
                    return this.doubleValue.ToString(CultureInfo.InvariantCulture);
                }

                return this.strValue;
            }
            else if (IsDateTime)
            {
                // Unlike ToString, dates here use the current culture's default format.
                return this.dateValue.ToString();
            }
            else if (IsStructure)
            {
                return this.ToStructure().ToString();
            }
            else if (IsNamedValue)
            {
                return ToString(ToNamedValue());
            }
            else if (IsNamedValues)
            {
                return ToString(ToNamedValues());
            }
            else if (IsArray)
            {
                return ToString(ToArray());
            }
            else if (IsString)
            {
                return this.strValue;
            }
            else
            {
                // Raw XML and single-field values land here and show the type name.
                return base.ToString();
            }
        }

        private string ToString(XmpValue[] array)
        {
            string result = "[";
            for (int i = 0; i < array.Length; i++)
            {
                if (i > 0)
                {
                    result += ", ";
                }

                // Nested values also use ToDisplayString, so an array of arrays renders as "[[1,
                // 2], [3]]".
                result += array[i].ToDisplayString();
            }

            result += "]";
            return result;
        }

        private string ToString(System.KeyValuePair<string, XmpValue>[] array)
        {
            string result = "[";
            for (int i = 0; i < array.Length; i++)
            {
                if (i > 0)
                {
                    result += ", ";
                }

                result += ToString(array[i]);
            }

            result += "]";
            return result;
        }

        private string ToString(System.KeyValuePair<string, XmpValue> pair)
        {
            // A pair whose Value is null throws NullReferenceException here.
            return pair.Key + ":" + pair.Value.ToDisplayString();
        }
        #endregion

        #region Overrides Object
        /// <summary>
        /// Gets a string representation of the value.
        /// </summary>
        /// <returns>the string representation of the value.</returns>
        public override string ToString()
        {
            if (IsInteger)
            {
                return this.intValue.ToString();
            }
            else if (IsDouble)
            {
                if (String.IsNullOrEmpty(this.strValue))
                {
                    return this.doubleValue.ToString(CultureInfo.InvariantCulture);
                }

                return this.strValue;
            }
            else if (IsDateTime)
            {
                // Round-trip pattern with milliseconds, where K writes the offset, such as
                // "+02:00".
                return this.dateValue.ToString(@"yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fffK");
            }
            else if (IsStructure)
            {
                return this.ToStructure().ToString();
            }
            else if (IsNamedValue)
            {
                // Only the value is rendered, and the key is dropped.
                return this.ToNamedValue().Value.ToString();
            }
            else if (IsNamedValues)
            {
                // Only the first entry in enumeration order is rendered, and none gives an empty
                // string.
                if (this.ToNamedValues().Length > 0)
                {
                    return this.ToNamedValues()[0].Value.ToString();
                }

                return String.Empty;
            }
            else if (IsArray)
            {
                XmpValue[] array = this.ToArray();
                if (array.Length > 0)
                {
                    // Elements are joined with ", " and no brackets, so values 1, 2, 3 render as
                    // "1, 2, 3".
                    StringBuilder sb = new StringBuilder(array[0].ToString());
                    for (int i = 1; i < array.Length; i++)
                    {
                        sb.Append(", ");
                        sb.Append(array[i].ToString());
                    }

                    return sb.ToString();
                }

                return String.Empty;
            }
            else if (IsString)
            {
                return this.strValue;
            }
            else
            {
                return base.ToString();
            }
        }

        /// <summary>
        /// Gets a string representation of the value using the specified format-control object.
        /// </summary>
        /// <param name="formatProvider">An IFormatProvider interface implementation that supplies format information about this instance.</param>
        /// <returns>The string representation of the value of this instance as specified by provider.</returns>
        public string ToString(IFormatProvider formatProvider)
        {
            // Branch order matches ToString(). Arrays and named values render only their first
            // element, and a double always goes through the provider instead of its original text.
            if (IsInteger)
            {
                return Convert.ToString(this.intValue, formatProvider);
            }
            else if (IsDouble)
            {
                return Convert.ToString(this.doubleValue, formatProvider);
            }
            else if (IsDateTime)
            {
                // The cast binds Convert.ToString(object, IFormatProvider), which formats the
                // offset value through IFormattable with the provider.
                return Convert.ToString((object) this.dateValue, formatProvider);
            }
            else if (IsStructure)
            {
                return this.ToStructure().ToString();
            }
            else if (IsNamedValue)
            {
                return this.ToNamedValue().Value.ToString(formatProvider);
            }
            else if (IsNamedValues)
            {
                KeyValuePair<string, XmpValue>[] values = this.ToNamedValues();
                return values.Length > 0 ? values[0].Value.ToString(formatProvider) : String.Empty;
            }
            else if (IsArray)
            {
                XmpValue[] array = this.ToArray();
                return array.Length > 0 ? array[0].ToString(formatProvider) : String.Empty;
            }
            else if (IsString)
            {
                return Convert.ToString(this.strValue, formatProvider);
            }
            else
            {
                return base.ToString();
            }
        }
        #endregion

        #region Implicit and explicit conversions.
        /// <summary>
        /// Gets an instance of the XmpValue containing a string value.
        /// </summary>
        /// <param name="value">The string value.</param>
        public static implicit operator XmpValue(string value)
        {
            return new XmpValue(value);
        }

        /// <summary>
        /// Gets an instance of the XmpValue containing an integer value.
        /// </summary>
        /// <param name="value">The integer value.</param>
        public static implicit operator XmpValue(int value)
        {
            return new XmpValue(value);
        }

        /// <summary>
        /// Gets an instance of the XmpValue containing a double value.
        /// </summary>
        /// <param name="value">The double value.</param>
        public static implicit operator XmpValue(double value)
        {
            return new XmpValue(value);
        }

        /// <summary>
        /// Gets an instance of the XmpValue containing a date time value.
        /// </summary>
        /// <param name="value">The date time value.</param>
        public static implicit operator XmpValue(DateTime value)
        {
            return new XmpValue(value);
        }

        /// <summary>
        /// Gets an instance of the XmpValue containing an array value.
        /// </summary>
        /// <param name="value">Array of the values.</param>
        public static implicit operator XmpValue(object[] value)
        {
            // Each element is converted through the object constructor, so an element of
            // unsupported type throws ArgumentException.
            return new XmpValue((object) value);
        }

        /// <summary>
        /// Gets an array.
        /// </summary>
        /// <param name="value">The array.</param>
        public static explicit operator XmpValue[] (XmpValue value)
        {
            return value == null ? (XmpValue[])null : value.ToArray();
        }

        /// <summary>
        /// Gets an array.
        /// </summary>
        /// <param name="value">The array.</param>
        public static explicit operator object[] (XmpValue value)
        {
            // Relies on array covariance. The returned object[] is the stored XmpValue[], so
            // storing a non-XmpValue into it throws ArrayTypeMismatchException.
            return value == null ? (object[])null : value.ToArray();
        }

        /// <summary>
        /// Gets a string.
        /// </summary>
        /// <param name="value">The string.</param>
        public static explicit operator string (XmpValue value)
        {
            return value == null ? null : value.ToStringValue();
        }

        /// <summary>
        /// Gets a named value.
        /// </summary>
        /// <param name="value">The named value.</param>
        public static explicit operator KeyValuePair<string, XmpValue> (XmpValue value)
        {
            // KeyValuePair is a struct and cannot be null, so null input throws instead of
            // returning null as the other conversions do. A value that holds no named value yields
            // a pair with a null key and a null value.
            if (value == null)
                throw new ArgumentException("Empty value");

            return value.ToNamedValue();
        }

        /// <summary>
        /// Gets a named value.
        /// </summary>
        /// <param name="value">The named value.</param>
        public static explicit operator KeyValuePair<string, XmpValue>[] (XmpValue value)
        {
            return value == null ? (KeyValuePair<string, XmpValue>[])null : value.ToNamedValues();
        }

        #endregion
    }
}
