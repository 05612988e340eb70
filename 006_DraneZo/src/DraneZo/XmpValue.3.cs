using System;

using System.Collections.Generic;

using System.Linq;

using System.Text;

using System.Xml;

using DraneZo.Facades;

using System.Globalization;



namespace DraneZo

{

    /// <summary>

    /// Represents value of XMP schema property.

    /// </summary>

    public class XmpValue

    {

        /// <summary>
        /// Each kind keeps its own field. A value can report several kinds at once, since a string
        /// parsed by the internal constructor may also set the integer, double and date flags.
        /// </summary>
        private string m_value;

        private int m_valueInt;

        private double m_valueDouble;

        private DateTimeOffset m_valueDate;

        private XmpField m_valueField;

        private KeyValuePair<string, XmpValue> m_valueNamed;

        private XmpField[] m_valueStructure;

        private XmpValue[] m_valueArray;

        private Dictionary<string, XmpValue> m_valueNamedValues;

        private XmlNode m_valueRaw;

        /// <summary>
        /// The numeric and date kinds need flags because 0 and a default DateTimeOffset are valid
        /// values. The reference kinds are tested by null instead.
        /// </summary>
        private bool m_isInteger;

        private bool m_isDouble;

        private bool m_isDateTime;

        private bool m_isNamedValue;



        /// <summary>
        /// Type detection runs on the undecoded input while the stored text is decoded, so the
        /// flags reflect the raw characters. With decoded set, value must not be null, because
        /// decoding reads its characters.
        /// </summary>
        internal XmpValue(string value, bool decoded)

        {

            m_value = decoded ? DecodeString(value) : value;



            InitTypes(value);

        }



        /// <summary>

        /// Creates XMP value of integer type.

        /// </summary>

        public XmpValue(int value)

        {

            m_valueInt = value;

            m_isInteger = true;

        }



        /// <summary>

        /// Creates XMP value of double (floating-point) type .

        /// </summary>

        public XmpValue(double value)

        {

            m_valueDouble = value;

            m_isDouble = true;

        }



        /// <summary>

        /// Creates XMP value with raw XML node.

        /// </summary>

        internal XmpValue(XmlNode value)

        {

            m_valueRaw = value;

        }



        /// <summary>

        /// Creates XMP value of date/time type.

        /// </summary>

        public XmpValue(DateTime value)

        {

            // The DateTime to DateTimeOffset conversion takes a zero offset for Utc kind and the
            // machine's local offset for Local or Unspecified kind.
            m_valueDate = value;

            m_isDateTime = true;

        }



        /// <summary>

        /// Creates array of XMP values.

        /// </summary>

        public XmpValue(XmpValue[] array)

        {

            m_valueArray = array;

        }



        internal XmpValue(XmpField value)

        {

            m_valueField = value;

        }



        internal XmpValue(XmpField[] value)

        {

            m_valueStructure = value;

        }



        internal XmpValue(KeyValuePair<string, XmpValue> value)

        {

            m_valueNamed = value;

            m_isNamedValue = true;

        }



        internal XmpValue(KeyValuePair<string, XmpValue>[] namedValues)

        {

            CreateNamedValues(namedValues);

        }



        /// <summary>
        /// Dispatches on the runtime type of a parsed value. A null argument matches no branch and
        /// throws ArgumentException. Unlike the string/bool constructor, strings here get no
        /// integer, double or date detection.
        /// </summary>
        internal XmpValue(object parsedValue)

        {

            if (parsedValue is string)

            {

                // String value should always be decoded

                m_value = DecodeString(parsedValue as string);

            }

            else if (parsedValue is int)

            {

                m_valueInt = (int)parsedValue;

                m_isInteger = true;

            }

            else if (parsedValue is double)

            {

                m_valueDouble = (double)parsedValue;

                m_isDouble = true;

            }

            else if (parsedValue is DateTime)

            {

                m_valueDate = (DateTime)parsedValue;

                m_isDateTime = true;

            }

            else if (parsedValue is DateTimeOffset)

            {

                m_valueDate = (DateTimeOffset)parsedValue;

                m_isDateTime = true;

            }

            else if (parsedValue is XmpField)

            {

                m_valueField = (XmpField)parsedValue;

            }

            else if (parsedValue is XmpField[])

            {

                m_valueStructure = (XmpField[])parsedValue;

            }

            else if (parsedValue is KeyValuePair<string, XmpValue>)

            {

                m_valueNamed = (KeyValuePair<string, XmpValue>)parsedValue;

                m_isNamedValue = true;

            }

            else if (parsedValue is KeyValuePair<string, XmpValue>[])

            {

                CreateNamedValues((KeyValuePair<string, XmpValue>[])parsedValue);

            }

            else if (parsedValue is int[])

            {

                CreateArray<int>(parsedValue as int[]);

            }

            else if (parsedValue is string[])

            {

                CreateArray<string>(parsedValue as string[]);

            }

            else if (parsedValue is object[])

            {

                CreateArray<object>(parsedValue as object[]);

            }

            else if (parsedValue is Array)

            {

                // Catches arrays of any other element type, such as double[], and sends each
                // element back through this constructor. An element of an unsupported type throws.
                Array arr = parsedValue as Array;

                m_valueArray = new XmpValue[arr.Length];



                for (int i = 0; i < arr.Length; i++)

                {

                    m_valueArray[i] = new XmpValue(arr.GetValue(i));

                }

            }

            else

            {

                throw new ArgumentException("Unexpected XMP value type");

            }

        }



        /// <summary>
        /// Flags are not exclusive. "42" sets both integer and double, while "1,000" is only a
        /// double, because the double parse allows thousands separators and the integer parse does
        /// not. The integer parse uses the current culture and the double parse the invariant
        /// culture.
        /// </summary>
        private void InitTypes(string value)

        {

            if (int.TryParse(value, out m_valueInt))

            {

                m_isInteger = true;

            }



            if (double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out m_valueDouble))

            {

                m_isDouble = true;

            }



            // We cannot rely (just) on DateTime.TryParse, because it parses even invalid strings by trimming excessive numbers

            // Within *fix-date01.pdf: "(D:2009-05-02202909-05-02T20:29Z)" string is not a DateTime

            var dateOffset = new DateTimeOffset();



            // With DateTimeStyles.None, a string without an offset is read in the local time zone.
            if (DateTimeOffset.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out dateOffset) && value != dateOffset.ToString("yyyy-M-dd HH:mm:ss zzz"))

            {

                m_valueDate = dateOffset;

                m_isDateTime = true;

            }

        }



        /// <summary>
        /// Value must not be null, since ToCharArray is called unconditionally.
        /// </summary>
        private static string DecodeString(string value)

        {

            StringBuilder sb = null;



            var chars = value.ToCharArray();



            StringBuilder outValue = new StringBuilder(chars.Length);



            sb = outValue;



            // Decode extended chars by Adobe extension to ASCII 



            foreach (var chr in chars)

            {

                // Characters 127 through 255 are treated as single windows-1252 bytes and replaced
                // by the character that byte stands for. Everything else, including anything above
                // 255, passes through.
                if (chr < 127 || chr > 255)

                {

                    sb.Append(chr);

                }

                else

                {

                    // The cast cannot lose bits because chr is between 127 and 255 here.
                    sb.Append(DecodeCharToAscii((byte)chr));

                }

            }



            return sb.ToString();

        }



        private static char DecodeCharToAscii(byte byteChar)

        {

            int intCharOriginal = byteChar & 0xFF;



            // From DecodeString only 127 reaches this branch, and it comes back unchanged.
            if (intCharOriginal < 128)

            {

                return (char)byteChar;

            }



            switch (intCharOriginal)

            {

                // These five bytes have no character in windows-1252, so they become a space.
                case 0x81:

                case 0x8D:

                case 0x8F:

                case 0x90:

                case 0x9D:

                    return ' ';

            }



            return System.Text.Encoding.GetEncoding("windows-1252").GetString(new byte[] { byteChar }, 0, 1)[0];

        }



        /// <summary>
        /// A later duplicate of a key overwrites the earlier one, and a null key throws from the
        /// dictionary.
        /// </summary>
        private void CreateNamedValues(KeyValuePair<string, XmpValue>[] namedValues)

        {

            m_valueNamedValues = new Dictionary<string, XmpValue>();



            foreach (var item in namedValues)

            {

                m_valueNamedValues[item.Key] = item.Value;

            }

        }



        /// <summary>
        /// T is unconstrained, so arr[i] binds to the object constructor. Every element goes
        /// through its type dispatch, and string elements are decoded there.
        /// </summary>
        private void CreateArray<T>(T[] arr)

        {

            m_valueArray = new XmpValue[arr.Length];



            for (int i = 0; i < arr.Length; i++)

            {

                m_valueArray[i] = new XmpValue(arr[i]);

            }

        }



        #region Properties



        /// <summary>

        /// Tests whether value is string.

        /// </summary>

        public bool IsString

        {

            // Also true for numeric or date strings parsed by the internal constructor, alongside
            // IsInteger, IsDouble or IsDateTime.
            get { return m_value != null; }

        }



        /// <summary>

        /// Tests whether value is input as integer.

        /// </summary>

        public bool IsInteger

        {

            get { return m_isInteger; }

        }



        /// <summary>

        /// Tests whether value is input as double (floating-point) value.

        /// </summary>

        public bool IsDouble

        {

            get { return m_isDouble; }

        }



        /// <summary>

        /// Tests whether value is date/time.

        /// </summary>

        public bool IsDateTime

        {

            get { return m_isDateTime; }

        }



        /// <summary>

        /// Tests whether value is complex field.

        /// </summary>

        public bool IsField

        {

            get { return m_valueField != null; }

        }



        /// <summary>

        /// Tests whether value is key/value pair.

        /// </summary>

        public bool IsNamedValue

        {

            get { return m_isNamedValue; }

        }



        /// <summary>

        /// Tests whether value is RAW unparsed XML node (likely an empty/whitespace node).

        /// </summary>

        public bool IsRaw

        {

            get { return m_valueRaw != null; }

        }



        /// <summary>

        /// Tests whether value is an array of key/value pairs.

        /// </summary>

        public bool IsNamedValues

        {

            get { return m_valueNamedValues != null; }

        }



        /// <summary>

        /// Tests whether value is a structure.

        /// </summary>

        public bool IsStructure

        {

            get { return m_valueStructure != null; }

        }



        /// <summary>

        /// Tests whether value is an array.

        /// </summary>

        public bool IsArray

        {

            get { return m_valueArray != null; }

        }



        #endregion



        /// <summary>

        /// Returns value as string (borderline convert).

        /// </summary>

        public string ToStringValue()

        {

            // Null for values built from int, double, DateTime or arrays. Only string input fills
            // this field.
            return m_value;

        }



        /// <summary>

        /// Returns value as integer (borderline convert).

        /// </summary>

        public int ToInteger()

        {

            // No conversion happens and the field is read as is, so new XmpValue(3.7).ToInteger()
            // returns 0, as does a value built only from a string.
            return m_valueInt;

        }



        /// <summary>

        /// Returns value as double (floating-point) value (borderline convert).

        /// </summary>

        public double ToDouble()

        {

            return m_valueDouble;

        }



        /// <summary>

        /// Returns value as date/time (borderline convert).

        /// </summary>

        public DateTime ToDateTime()

        {

            // Converts to the machine's local time zone, so the original offset is lost.
            // ToDateTimeOffset keeps it.
            return m_valueDate.LocalDateTime;

        }



        /// <summary>

        /// Returns value as date/time (borderline convert).

        /// </summary>

        internal DateTimeOffset ToDateTimeOffset()

        {

            return m_valueDate;

        }



        /// <summary>

        /// Returns value as array of XMP values.

        /// </summary>

        public XmpValue[] ToArray()

        {

            // Returns the stored array itself, so replacing its elements changes this value.
            return m_valueArray;

        }



        /// <summary>

        /// Returns RAW XML node if value was not parsed due to invalid schema.

        /// </summary>

        public XmlNode ToRaw()

        {

            return m_valueRaw;

        }



        /// <summary>

        /// Returns value as a structure.

        /// </summary>

        public XmpField[] ToStructure()

        {

            return m_valueStructure;

        }



        /// <summary>

        /// Returns value as a structure (borderline convert).

        /// </summary>

        public XmpField ToField()

        {

            return m_valueField;

        }



        /// <summary>

        /// Returns value as key/value pair (borderline convert).

        /// </summary>

        public KeyValuePair<string, XmpValue> ToNamedValue()

        {

            return m_valueNamed;

        }



        /// <summary>

        /// Returns values as array of key/value pairs.

        /// </summary>

        public KeyValuePair<string, XmpValue>[] ToNamedValues()

        {

            // Builds a new array on each call, in the dictionary's enumeration order, with
            // duplicate keys already collapsed.
            if (m_valueNamedValues == null)

            {

                return null;

            }



            int i = 0;

            var result = new KeyValuePair<string, XmpValue>[m_valueNamedValues.Count];



            foreach (var item in m_valueNamedValues)

            {

                result[i++] = item;

            }



            return result;

        }



        /// <summary>

        /// Returns dictionary of values indexed by their names.

        /// </summary>

        public Dictionary<string, XmpValue> ToDictionary()

        {

            // Returns the stored dictionary, not a copy, so edits made through it change this
            // value.
            return m_valueNamedValues;

        }



        /// <summary>
        /// Nested form for display: arrays as "{1; 2}", named values as "{x = 1; y = 2}". Integer
        /// is checked before double because a parsed numeric string sets both flags.
        /// </summary>
        internal string ToDisplayString()

        {

            if (IsInteger)

            {

                return m_valueInt.ToString();

            }



            if (IsDouble)

            {

                // A double parsed from text keeps its original spelling, so "1.50" displays as
                // "1.50", not "1.5".
                return string.IsNullOrEmpty(m_value) ? m_valueDouble.ToString(CultureInfo.InvariantCulture) : m_value;

            }



            if (IsDateTime)

            {

                return m_valueDate.ToString();

            }



            if (IsStructure)

            {

                return this.ToStructure().ToString();

            }



            if (IsNamedValue)

            {

                return PrintValue(this.ToNamedValue());

            }



            if (IsNamedValues)

            {

                return PrintValue(this.ToNamedValues());

            }



            if (IsArray)

            {

                return PrintValue(this.ToArray());

            }

            return IsString ? m_value : base.ToString();

        }



        /// <summary>

        /// String representation of value (borderline convert).

        /// </summary>

        public override string ToString()

        {

            // Flat form: a named value shows only its value, a set of named values only its first
            // value, and an array joins its elements with ", ", for example "1, 2".
            if (IsInteger)

            {

                return m_valueInt.ToString();

            }



            if (IsDouble)

            {

                return string.IsNullOrEmpty(m_value) ? m_valueDouble.ToString(CultureInfo.InvariantCulture) : m_value;

            }



            if (IsDateTime)

            {

                return DictionaryHelper.DateTimeXmp(m_valueDate);

            }



            if (IsStructure)

            {

                return this.ToStructure().ToString();

            }



            if (IsNamedValue)

            {

                return ToNamedValue().Value.ToString();

            }



            if (IsNamedValues)

            {

                // An empty set gives an empty string.
                return ToNamedValues().Length > 0 ? ToNamedValues()[0].Value.ToString() : string.Empty;

            }



            if (IsArray)

            {

                var arr = ToArray();



                if (arr.Length > 0)

                {

                    var result = new StringBuilder(arr[0].ToString());



                    for (int i = 1; i < arr.Length; i++)

                    {

                        result.Append(", ");

                        result.Append(arr[i].ToString());

                    }



                    return result.ToString();

                }



                return string.Empty;

            }



            // Kinds with no branch here, such as raw nodes or single fields, get object's default
            // text, the type name.
            return IsString ? m_value : base.ToString();

        }



        private string PrintValue(XmpValue[] values)

        {

            string result = "{";



            for (int i = 0; i < values.Length; i++)

            {

                if (i > 0)

                {

                    result += "; ";

                }



                result += values[i].ToDisplayString();

            }



            result += "}";



            return result;

        }



        private string PrintValue(KeyValuePair<string, XmpValue>[] values)

        {

            string result = "{";



            for (int i = 0; i < values.Length; i++)

            {

                if (i > 0)

                {

                    result += "; ";

                }



                result += PrintValue(values[i]);

            }



            result += "}";



            return result;

        }



        private string PrintValue(KeyValuePair<string, XmpValue> pair)

        {

            return pair.Key + " = " + pair.Value.ToDisplayString();

        }



        /// <summary>

        /// String representation of value based on specified format provider (String.Format alike).

        /// </summary>

        public string ToString(IFormatProvider formatProvider)

        {

            // Unlike ToString(), a double parsed from text is reformatted with the provider
            // instead of keeping its original spelling. An empty array or named set gives an
            // empty string.
            if (IsInteger)

            {

                return Convert.ToString(this.m_valueInt, formatProvider);

            }



            if (IsDouble)

            {

                return Convert.ToString(this.m_valueDouble, formatProvider);

            }



            if (IsDateTime)

            {

                return Convert.ToString(this.m_valueDate, formatProvider);

            }



            if (IsStructure)

            {

                return this.ToStructure().ToString();

            }



            if (IsNamedValue)

            {

                return ToNamedValue().Value.ToString(formatProvider);

            }



            if (IsNamedValues)

            {

                return ToNamedValues().Length > 0 ? ToNamedValues()[0].Value.ToString(formatProvider) : string.Empty;

            }



            if (IsArray)

            {

                return ToArray().Length > 0 ? ToArray()[0].ToString(formatProvider) : string.Empty;

            }



            return IsString ? Convert.ToString(this.m_value, formatProvider) : base.ToString();

        }



        #region Operators



        /// <summary>

        /// Converts from String into XMP value.

        /// </summary>

        public static implicit operator XmpValue(string value)

        {

            // Binds to the object constructor, so the text is decoded but not tested for integer,
            // double or date. A null string throws ArgumentException.
            return new XmpValue(value);

        }



        /// <summary>

        /// Converts from Int32 into XMP value.

        /// </summary>

        public static implicit operator XmpValue(int value)

        {

            return new XmpValue(value);

        }



        /// <summary>

        /// Converts from Double (floating-point) into XMP value.

        /// </summary>

        public static implicit operator XmpValue(double value)

        {

            return new XmpValue(value);

        }



        /// <summary>

        /// Converts from DateTime into XMP value.

        /// </summary>

        public static implicit operator XmpValue(DateTime value)

        {

            return new XmpValue(value);

        }



        /// <summary>

        /// Converts from array of objects into XMP value.

        /// </summary>

        public static implicit operator XmpValue(object[] value)

        {

            // Each element becomes its own XmpValue. A null array throws ArgumentException from
            // the object constructor.
            return new XmpValue(value);

        }



        /// <summary>

        /// Converts from XMP value into array of XMP values.

        /// </summary>

        public static explicit operator XmpValue[](XmpValue value)

        {

            return value == null ? null : value.ToArray();

        }



        /// <summary>

        /// Converts from XMP value into array of objects.

        /// </summary>

        public static explicit operator object[](XmpValue value)

        {

            // Yields the XmpValue elements, not the original objects: (object[])(XmpValue)new
            // object[] { 1, "a" } holds two XmpValue items.
            return value == null ? null : value.ToArray();

        }



        /// <summary>

        /// Converts from XMP value into String.

        /// </summary>

        public static explicit operator string(XmpValue value)

        {

            // Gives null for values not built from a string, for example (string)(XmpValue)5.
            return value == null ? null : value.ToStringValue();

        }



        /// <summary>

        /// Converts from XMP value into key/value pair.

        /// </summary>

        public static explicit operator KeyValuePair<string, XmpValue>(XmpValue value)

        {

            // A KeyValuePair cannot be null, so a null input throws instead of returning null as
            // the other conversions do. A value that is not a named value yields a pair with a
            // null key and value.
            if (value == null)

            {

                throw new ArgumentException("value");

            }



            return value.ToNamedValue();

        }



        /// <summary>

        /// Converts from XMP value into array of key/value pairs.

        /// </summary>

        public static explicit operator KeyValuePair<string, XmpValue>[](XmpValue value)

        {

            return value == null ? null : value.ToNamedValues();

        }



        #endregion

    }

}
