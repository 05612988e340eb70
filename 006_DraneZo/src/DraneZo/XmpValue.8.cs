using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace DraneZo
{
    /// <summary>
    /// XmpValue represents a XMP property value. It's a variant of several types.
    /// </summary>
    public class XmpValue
    {

        /// <summary>
        /// Registers the code-page encodings once, before any instance exists. On .NET Core,
        /// Encoding.GetEncoding("windows-1252") in ConvertUtf8ToWin1252 throws unless this provider
        /// is registered.
        /// </summary>
        static XmpValue()
        {
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
        }

        string value;
        int valueInteger;
        double valueDouble;
        System.DateTimeOffset valueDateTimeOffset;
        XmpField valueField;
        KeyValuePair<string, XmpValue> valueNamedValue; //qualifier
        XmpField[] valueStructure;
        XmpValue[] valueArray;
        Dictionary<string, XmpValue> dictionary;
        System.Xml.XmlNode valueNode;

        /// <summary>
        /// These flags say which value-type fields hold real data, because 0, 0.0 and the default
        /// offset cannot signal absence. Parsed text can set several flags at once. For example,
        /// "42" reads as string, integer and double.
        /// </summary>
        bool available_valueInteger;
        bool available_valueDouble;
        bool available_valueDateTimeOffset;
        bool available_valueNamedValue;

        internal XmpValue(string value, bool unescape)
        {
            // Only the stored text is unescaped. AddAdditionalParsings reads the raw input, so
            // both views come from the same characters only when no char falls in 127–255.
            this.value = (unescape) ? UnescapeLatin1(value) : value;
            this.AddAdditionalParsings(value);
        }

        public XmpValue(int value)
        {
            valueInteger = value;
            available_valueInteger = true;
        }

        public XmpValue(double value)
        {
            valueDouble = value;
            available_valueDouble = true;
        }

        internal XmpValue(System.Xml.XmlNode value)
        {
            valueNode = value;
        }

        public XmpValue(System.DateTime value)
        {
            // The DateTime converts implicitly to DateTimeOffset by its Kind. Utc gets a zero
            // offset; Local and Unspecified get the local offset. ToDateTime returns
            // LocalDateTime, so a Utc value comes back shifted to local time.
            valueDateTimeOffset = value;
            available_valueDateTimeOffset = true;
        }

        public XmpValue(XmpValue[] array)
        {
            valueArray = array;
        }

        internal XmpValue(XmpField value)
        {
            valueField = value;
        }

        internal XmpValue(XmpField[] value)
        {
            valueStructure = value;
        }

        internal XmpValue(KeyValuePair<string, XmpValue> value)
        { //qualifier
            valueNamedValue = value;
            available_valueNamedValue = true;
        }

        /// <summary>
        /// A repeated key overwrites the earlier entry instead of throwing. A null key still throws
        /// from Dictionary.
        /// </summary>
        internal XmpValue(KeyValuePair<string, XmpValue>[] value)
        { //qualifier
            this.dictionary = new Dictionary<string, XmpValue>();
            foreach(KeyValuePair<string, XmpValue> item in value)
                this.dictionary[item.Key] = item.Value;
        }

        /// <summary>
        /// Text passed here is only unescaped and never parsed, so IsInteger, IsDouble and
        /// IsDateTime stay false. Null and any type not listed below, XmpValue included, throw
        /// ArgumentException.
        /// </summary>
        internal XmpValue(object value)
        {
            if (value is string)
                this.value = UnescapeLatin1(value as string);
            else if (value is int)
            {
                valueInteger = (int)value;
                available_valueInteger = true;
            }
            else if (value is double)
            {
                valueDouble = (double)value;
                available_valueDouble = true;
            }
            else if (value is System.DateTime)
            {
                valueDateTimeOffset = (System.DateTime)value;
                available_valueDateTimeOffset = true;
            }
            else if (value is System.DateTimeOffset)
            {
                valueDateTimeOffset = (System.DateTimeOffset)value;
                available_valueDateTimeOffset = true;
            }
            else if (value is XmpField)
            {
                valueField = (XmpField)value;
            }
            else if (value is XmpField[])
            {
                valueStructure = (XmpField[])value;
            }
            else if (value is KeyValuePair<string, XmpValue>)
            {
                valueNamedValue = (KeyValuePair<string, XmpValue>)value;
                available_valueNamedValue = true;
            }
            else if (value is KeyValuePair<string, XmpValue>[])
            {//qualifier
                this.dictionary = new Dictionary<string, XmpValue>();
                foreach (KeyValuePair<string, XmpValue> item in (KeyValuePair<string, XmpValue>[])value)
                    this.dictionary[item.Key] = item.Value;
            }
            else if (value is int[])
            {
                this.AddArrayValues<int>(value as int[]);
            }
            else if (value is string[])
            {
                this.AddArrayValues<string>(value as string[]);
            }
            else if (value is object[])
            {
                // Through covariance, string[] and other reference-type arrays also match here.
                // Each element re-enters this constructor, so a null or XmpValue element throws.
                this.AddArrayValues<object>(value as object[]);
            }
            else if (value is System.Array)
            {
                // This catches value-type arrays such as double[]. GetValue with one index throws
                // for a multi-dimensional array.
                System.Array arr = value as System.Array;
                this.valueArray = new XmpValue[arr.Length];
                for (int i = 0; i < arr.Length; i++)
                {
                    this.valueArray[i] = new XmpValue(arr.GetValue(i));
                }
            }
            else
                throw new System.ArgumentException("Invalid value");
        }

        void AddAdditionalParsings(string value)
        {
            // int.TryParse uses the current culture with integer style, but the double parse uses
            // the invariant culture with NumberStyles.Any. So "1,000" gives IsDouble with 1000 but
            // not IsInteger. A failed TryParse leaves 0 in its field.
            if (int.TryParse(value, out valueInteger))
                available_valueInteger = true;

            if (double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out valueDouble))
                available_valueDouble = true;

            System.DateTimeOffset dt;
            // Text that formats back identically as a year-month-day date is not taken as a date.
            // A time or offset part lets it through.
            if (System.DateTimeOffset.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt) && value != dt.ToString("yyyy-MM-dd"))
            {
                valueDateTimeOffset = dt;
                available_valueDateTimeOffset = true;
            }
        }

        static string UnescapeLatin1(string value)
        {
            System.Text.StringBuilder inp2 = null;
            var chars = value.ToCharArray();
            var source = new System.Text.StringBuilder(chars.Length);
            inp2 = source;
            foreach(var ch in chars)
            {
                // Chars 127–255 are read as Windows-1252 bytes, so 0x80–0x9F, control codes in
                // Latin-1, become the printable characters of that code page. Chars above 255 pass
                // unchanged, so the byte cast never truncates.
                if (ch >= 127 && ch <= 255)
                {
                    inp2.Append(ConvertUtf8ToWin1252((byte)ch));
                }
                else
                {
                    inp2.Append(ch);
                }
            }
            return inp2.ToString();
        }

        static char ConvertUtf8ToWin1252(byte input)
        {
            int Input = input & 0xff;
            if (Input < 128)
            {
                return (char)input;
            }
            // These five bytes have no character in Windows-1252, so they become a space rather
            // than whatever the decoder would substitute.
            switch (Input)
            {
                case 0x81:
                case 0x8D:
                case 0x8F:
                case 0x90:
                case 0x9D:
                    return ' ';
            }
            return System.Text.Encoding.GetEncoding("windows-1252").GetString(new byte[] { input }, 0, 1)[0];
        }

        void AddArrayValues<T>(T[] value)
        {
            this.valueArray = new XmpValue[value.Length];
            for (int i = 0; i < value.Length; i++)
            {
                // T is unconstrained, so this call always binds to the object constructor. Int
                // elements become integer values; strings are unescaped but not parsed.
                this.valueArray[i] = new XmpValue(value[i]);
            }
        }

        /// <summary>
        /// Represents a string value.
        /// </summary>
        public bool IsString { get { return this.value != null; } }
        /// <summary>
        /// Represents an integer value.
        /// </summary>
        public bool IsInteger { get { return available_valueInteger; } }
        /// <summary>
        /// Represents an float value.
        /// </summary>
        public bool IsDouble { get { return available_valueDouble; } }
        /// <summary>
        /// Represents an date/time value.
        /// </summary>
        public bool IsDateTime { get { return available_valueDateTimeOffset; } }
        /// <summary>
        /// Represents a lang:test value.
        /// </summary>
        public bool IsField { get { return valueField != null; } }
        /// <summary>
        /// Represents a named value (qualifier).
        /// </summary>
        public bool IsNamedValue { get { return available_valueNamedValue; } } //qualifier
        /// <summary>
        /// Represents an XML value
        /// </summary>
        public bool IsRaw { get { return valueNode != null; } }
        /// <summary>
        /// Represents a qualified value.
        /// </summary>
        public bool IsNamedValues { get { return dictionary != null; } } //qualified value
        /// <summary>
        /// Represents a structure value.
        /// </summary>
        public bool IsStructure { get { return valueStructure != null; } }
        /// <summary>
        /// Represents an array value.
        /// </summary>
        public bool IsArray { get { return valueArray != null; } }

        /// <summary>
        /// Converts current value into a string.
        /// </summary>
        /// <returns>A string value.</returns>
        public string ToStringValue() { return this.value; }
        /// <summary>
        /// Converts current value into an integer.
        /// </summary>
        /// <returns>An int value.</returns>
        public int ToInteger() { return valueInteger; }
        /// <summary>
        /// Converts current value into a double.
        /// </summary>
        /// <returns>A double value.</returns>
        public double ToDouble() { return valueDouble; }
        /// <summary>
        /// Converts current value into a DateTime.
        /// </summary>
        /// <returns>The DateTime value.</returns>
        public System.DateTime ToDateTime() { return valueDateTimeOffset.LocalDateTime; }

        /// <summary>
        /// This keeps the original offset, which ToDateTime drops by converting to local time. With
        /// no date set, both return the default value.
        /// </summary>
        internal System.DateTimeOffset ToDateTimeOffset()
        {
            return valueDateTimeOffset;
        }
        /// <summary>
        /// Converts current value into an array.
        /// </summary>
        /// <returns>An array of values.</returns>
        public XmpValue[] ToArray() { return valueArray; }
        /// <summary>
        /// Gets current XML value.
        /// </summary>
        /// <returns>An XML value.</returns>
        public System.Xml.XmlNode ToRaw() { return valueNode; }
        /// <summary>
        /// Converts current value into an structure.
        /// </summary>
        /// <returns>An array of <see cref="XmpField"/>.</returns>
        public XmpField[] ToStructure() { return valueStructure; }
        /// <summary>
        /// Converts current value into an <see cref="XmpField"/>.
        /// </summary>
        /// <returns>An <see cref="XmpField"/> value.</returns>
        public XmpField ToField() { return valueField; }
        /// <summary>
        /// Converts current value into a KeyValuePair(named value).
        /// </summary>
        /// <returns>A KeyValuePair.</returns>
        public KeyValuePair<string, XmpValue> ToNamedValue() { return valueNamedValue; } //qualifier
        /// <summary>
        /// Converts current value into an array of KeyValuePairs (named values).
        /// </summary>
        /// <returns>An array of KeyValuePairs.</returns>
        public KeyValuePair<string, XmpValue>[] ToNamedValues()
        { //qualifier
            // A new array is built on every call, so edits to it do not reach the stored
            // dictionary.
            if (dictionary == null)
                return null;
            int i = 0;
            var arr = new KeyValuePair<string, XmpValue>[dictionary.Count];
            foreach (var item in dictionary)
                arr[i++] = item;
            return arr;
        }
        /// <summary>
        /// Converts current value into a <see cref="Dictionary"/> whith qualifiers.
        /// </summary>
        /// <returns>A <see cref="Dictionary"/> value.</returns>
        public Dictionary<string, XmpValue> ToDictionary() { return dictionary; }

        /// <summary>
        /// When several views apply, the order of these checks picks one. "007" from the string
        /// constructor is an integer, so it formats as "7". Numbers use the current culture, so 1.5
        /// may come out as "1,5" even though parsing was invariant. Arrays nest in brackets, e.g. 1
        /// and named value k=2 give "[1,k:2]".
        /// </summary>
        internal string FormatValue()
        {
            if (IsInteger)
                return valueInteger.ToString();
            if (IsDouble)
                return valueDouble.ToString();
            if (IsDateTime)
                return valueDateTimeOffset.ToString();
            if (IsStructure)
                return ToStructure().ToString();
            if (IsNamedValue)
                return ToEscapesString(ToNamedValue());
            if (IsNamedValues)
                return ToEscapesString(ToNamedValues());
            if (IsArray)
                return ToEscapesString(ToArray());
            if (IsString)
                return value;

            // Raw XML values and instances with nothing set reach this line and return the type
            // name.
            return base.ToString();
        }

        /// Returns the value as string. Values of arrays and lists are comma-delimited.
        public override string ToString()
        {
            if (IsInteger)
                return valueInteger.ToString();
            if (IsDouble)
                return valueDouble.ToString(CultureInfo.InvariantCulture);
            if (IsDateTime)
                return DoubleComparer.ToFormat(valueDateTimeOffset);
            if (IsStructure)
                return ToStructure().ToString();
            if (IsNamedValue)
                return ToNamedValue().Value.ToString();
            if (IsNamedValues)
                return (ToNamedValues().Length == 0) ? string.Empty : ToNamedValues()[0].Value.ToString();
            if (IsArray)
            {
                var array = ToArray();
                if (array.Length == 0)
                    return string.Empty;

                var builder = new System.Text.StringBuilder(array[0].ToString());
                for (int i = 1; i < array.Length; i++)
                {
                    builder.Append(",");
                    builder.Append(array[i].ToString());
                }
                return builder.ToString();
            }
            if (IsString)
                return value;

            return base.ToString();
        }

        string ToEscapesString(XmpValue[] arr)
        {
            string result = "[";
            for (int i = 0; i < arr.Length; i++)
            {
                if (i > 0)
                    result += ",";

                result += arr[i].FormatValue();
            }

            result += "]";
            return result;
        }

        string ToEscapesString(KeyValuePair<string, XmpValue>[] arr) //qualifier
        {
            string result = "[";
            for (int i = 0; i < arr.Length; i++) //qualifier
            {
                if (i > 0)
                    result += ",";

                result += ToEscapesString(arr[i]);
            }

            result += "]";
            return result;
        }

        string ToEscapesString(KeyValuePair<string, XmpValue> item) //qualifier
        {
            return item.Key + ":" + item.Value.FormatValue();
        }

        /// <summary>
        /// Converts current value into a string using <paramref name="formatProvider"/>.
        /// </summary>
        /// <param name="formatProvider">A format provider.</param>
        /// <returns>A string value.</returns>
        public string ToString(System.IFormatProvider formatProvider)
        {
            // Here an array yields only its first element, while ToString() joins them all. An
            // empty array or empty set gives an empty string.
            if (IsInteger)
                return System.Convert.ToString(valueInteger, formatProvider);
            if (IsDouble)
                return System.Convert.ToString(valueDouble, formatProvider);
            if (IsDateTime)
                return System.Convert.ToString(valueDateTimeOffset, formatProvider);
            if (IsStructure)
                return ToStructure().ToString();
            if (IsNamedValue)
                return ToNamedValue().Value.ToString(formatProvider);
            if (IsNamedValues)
                return (ToNamedValues().Length == 0) ? string.Empty : ToNamedValues()[0].Value.ToString(formatProvider);
            if (IsArray)
                return (ToArray().Length == 0) ? string.Empty : ToArray()[0].ToString(formatProvider);
            if (IsString)
                return System.Convert.ToString(value, formatProvider);

            return base.ToString();
        }

        /// <summary>
        /// Implicitly converts value of string type into <see cref="XmpValue"/>.
        /// </summary>
        /// <param name="value">A string value.</param>
        /// <returns>A converted <see cref="XmpValue"/> value.</returns>
        public static implicit operator XmpValue(string value)
        {
            // The two-argument string constructor is not used, so the text is never parsed as a
            // number or date.
            return new XmpValue(value);
        }

        /// <summary>
        /// Implicitly converts value of integer type into <see cref="XmpValue"/>.
        /// </summary>
        /// <param name="value">A integer value.</param>
        /// <returns>A converted <see cref="XmpValue"/> value.</returns>
        public static implicit operator XmpValue(int value)
        {
            return new XmpValue(value);
        }

        /// <summary>
        /// Implicitly converts value of float type into <see cref="XmpValue"/>.
        /// </summary>
        /// <param name="value">A float value.</param>
        /// <returns>A converted <see cref="XmpValue"/> value.</returns>
        public static implicit operator XmpValue(double value)
        {
            return new XmpValue(value);
        }

        /// <summary>
        /// Implicitly converts value of DateTime type into <see cref="XmpValue"/>.
        /// </summary>
        /// <param name="value">A DateTime value.</param>
        /// <returns>A converted <see cref="XmpValue"/> value.</returns>
        public static implicit operator XmpValue(System.DateTime value)
        {
            return new XmpValue(value);
        }

        public static implicit operator XmpValue(object[] value)
        {
            // This goes through the object constructor, so a null array throws ArgumentException.
            return new XmpValue(value);
        }

        /// <summary>
        /// Explicitly converts value of <see cref="XmpValue"/> type into an array of <see cref="XmpValue"/>.
        /// </summary>
        /// <param name="value">An <see cref="XmpValue"/> value.</param>
        /// <returns>A converted array value.</returns>
        public static explicit operator XmpValue[](XmpValue value)
        {
            return value == null ? null : value.ToArray();
        }

        /// <summary>
        /// Returns the XmpValue[] itself, typed as object[]. Null, or a value that is not an array,
        /// gives null.
        /// </summary>
        public static explicit operator object[](XmpValue value)
        {
            if (value == null)
                return null;
            var arr = value.ToArray();
            return arr;
        }

        /// <summary>
        /// Explicitly converts value of <see cref="XmpValue"/> type into a string.
        /// </summary>
        /// <param name="value">An <see cref="XmpValue"/> value.</param>
        /// <returns>A converted string value.</returns>
        public static explicit operator string(XmpValue value)
        {
            return value == null ? null : value.ToStringValue();
        }

        /// <summary>
        /// Explicitly converts value of <see cref="XmpValue"/> type into a KeyValuePair(named value).
        /// </summary>
        /// <param name="value">An <see cref="XmpValue"/> value.</param>
        /// <returns>A converted KeyValuePair.</returns>
        public static explicit operator KeyValuePair<string, XmpValue>(XmpValue value) //qualifier
        {
            // Null throws instead of yielding a default pair. A value that is not a named value
            // gives a pair with a null key and a null value.
            if (value == null)
                throw new System.ArgumentException("Invalid value");

            return value.ToNamedValue();
        }

        /// <summary>
        /// Explicitly converts value of <see cref="XmpValue"/> type into an array of KeyValuePairs (named values).
        /// </summary>
        /// <param name="value">An <see cref="XmpValue"/> value.</param>
        /// <returns>An array of converted KeyValuePairs.</returns>
        public static explicit operator KeyValuePair<string, XmpValue>[](XmpValue value) //qualifier
        {
            return value == null ? null : value.ToNamedValues();
        }
    }
}
