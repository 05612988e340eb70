using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace DraneZo
{
    /// <summary>
    /// Represents XMP value
    /// </summary>
    public class XmpValue
    {
        /// <summary>
        /// The flags below are not exclusive. A parsed string can set string, integer and double at
        /// once, so every reader tests them in a fixed order and the first match wins.
        /// </summary>
        private string m_stringValue;
        private int m_intValue;
        private double m_doubleValue;
        private DateTime m_dateValue;
        private XmpField m_simpleStructure;
        private KeyValuePair<string, XmpValue> m_namedValue;
        private XmpField[] m_structure;
        private XmpValue[] m_array;
        private Dictionary<string, XmpValue> m_namedValues;
        private System.Xml.XmlNode m_raw;
        private bool m_isInt;
        private bool m_isDouble;
        private bool m_isDate;
        private bool m_isNamedValue;

        /// <summary>
        /// Numbers and dates are parsed from the text as passed in, not from the converted text.
        /// The conversion touches only characters 128 to 255.
        /// </summary>
        internal XmpValue(string stringValue, bool unicode)
        {
            m_stringValue = unicode ? ConvertToUnicodeString(stringValue) : stringValue;

            parseString(stringValue);
        }

        /// <summary>
        /// Constructor for integer type
        /// </summary>
        /// <param name="value">integer value</param>
        public XmpValue(Int32 value)
        {
            m_intValue = value;
            m_isInt = true;
        }
        /// <summary>
        /// Constructor for double type
        /// </summary>
        /// <param name="value">double value</param>
        public XmpValue(double value)
        {
            m_doubleValue = value;
            m_isDouble = true;
        }
        internal XmpValue(XmlNode raw)
        {
            m_raw = raw;
        }
        /// <summary>
        /// Constructor for DateTime type
        /// </summary>
        /// <param name="value">DateTime value</param>
        public XmpValue(DateTime value)
        {
            m_dateValue = value;
            m_isDate = true;
        }
        /// <summary>
        /// Constructor for array type
        /// </summary>
        /// <param name="array">array of XmpValues</param>
        public XmpValue(XmpValue[] array)
        {
            m_array = array;
        }
        internal XmpValue(XmpField simpleStructure)
        {
            m_simpleStructure = simpleStructure;
        }
        internal XmpValue(XmpField[] value)
        {
            m_structure = value;
        }
        internal XmpValue(KeyValuePair<string, XmpValue> namedValue)
        {
            m_namedValue = namedValue;
            m_isNamedValue = true;
        }
        internal XmpValue(KeyValuePair<string, XmpValue>[] namedValues)
        {
            initNamedValues(namedValues);
        }
        internal XmpValue(object value)
        {
            // A null argument matches no branch and ends in the ArgumentException below. Unlike
            // the internal string constructor, text taken here is only converted, never parsed, so
            // IsInteger stays false even for "42".
            if (value is string)
				m_stringValue = ConvertToUnicodeString(value as string);
			else if (value is Int32)
            {
                m_intValue = (Int32)value;
                m_isInt = true;
            }
            else if (value is double)
            {
                m_doubleValue = (double)value;
                m_isDouble = true;
            }
            else if (value is DateTime)
            {
                m_dateValue = (DateTime)value;
                m_isDate = true;
            }
            else if (value is XmpField)
            {
                m_simpleStructure = (XmpField)value;
            }
            else if (value is XmpField[])
            {
                m_structure = (XmpField[])value;
            }
            else if (value is KeyValuePair<string, XmpValue>)
            {
                m_namedValue = (KeyValuePair<string, XmpValue>)value;
                m_isNamedValue = true;
            }
            else if (value is KeyValuePair<string, XmpValue>[])
            {
                initNamedValues((KeyValuePair<string, XmpValue>[])value);
            }
            else if (value is Int32[])
            {
                init_array<Int32>(value as Int32[]);
            }
            else if (value is string[])
            {
                init_array<string>(value as string[]);
            }
            else if (value is object[])
            {
                // Reached only after the typed arrays above. Through array covariance a string[]
                // would also pass this test.
                init_array<object>(value as object[]);
            }
            else if (value is Array)
            {
                // Catches arrays of other element types, such as double[]. Each element is boxed
                // and passed back through this constructor, so an element of an unsupported type
                // throws.
                Array array = (Array)value;
                m_array = new XmpValue[array.Length];
                for(int i = 0; i < array.Length; ++i)
                {
                    m_array[i] = new XmpValue(array.GetValue(i));
                }
            }
            else
            {
                // XmpValue itself is not an accepted type here, so an object[] holding XmpValue
                // elements throws too.
                throw new ArgumentException("Illegal type of object");
            }
        }
        /// <summary>
        /// Each parse is independent, so one text can count as several kinds. "42" gives IsInteger
        /// and IsDouble with 42 and 42.0, while "4.5" gives only IsDouble. A failed TryParse still
        /// overwrites its field with the type's default.
        /// </summary>
        private void parseString(string stringValue)
        {
            // int.TryParse uses the current culture and integer style. The double parse below uses
            // the invariant culture with NumberStyles.Any, so "1,000" is a double 1000 but not an
            // integer.
            if (int.TryParse(stringValue, out m_intValue))
                m_isInt = true;
            if (double.TryParse(stringValue, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out m_doubleValue))
                m_isDouble = true;
            if (DateTime.TryParse(stringValue, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out m_dateValue))
                m_isDate = true;
        }

		/// <summary>
		/// Each character from 128 to 255 is read as a code page 1251 byte and replaced by its
		/// Unicode character. Characters below 128 or above 255 are kept. A null argument throws on
		/// ToCharArray.
		/// </summary>
		private static string ConvertToUnicodeString(string value)
		{
			var chars = value.ToCharArray();
			StringBuilder stringBuilder = new StringBuilder();
			foreach (var ch in chars)
			{
				if (ch > 127 && ch <= 255)
				{
					// The range test above keeps Convert.ToByte from overflowing.
					stringBuilder.Append(GetUnicodeFromCp1251(Convert.ToByte(ch)));
				}
				else
				{
					stringBuilder.Append(ch);
				}
			}
			return stringBuilder.ToString();
		}

		private static char GetUnicodeFromCp1251(byte extendedAsciiByte)
		{
			// ConvertToUnicodeString passes only 128 to 255, so the branch below 128 is not
			// reached from it.
			int code = extendedAsciiByte & 0xFF;
			if (code < 128)
				return (char)extendedAsciiByte;

			switch (code)
			{
				// bytes that are undefined in code page 1251
				case 0x98:
					// A space keeps one output character for each input character.
					return ' ';
				default:
					// On .NET Framework the windows-1251 encoding is available without registering
					// an encoding provider. A new one-byte array is decoded per character.
					return Encoding.GetEncoding("windows-1251").GetString(new byte[] { extendedAsciiByte }, 0, 1)[0];
			}
		}

		/// <summary>
		/// Duplicate keys do not throw: the indexer keeps the last value given for a key. A null
		/// key throws ArgumentNullException, and a null array throws on enumeration.
		/// </summary>
		private void initNamedValues(KeyValuePair<string, XmpValue>[] namedValues)
        {
            m_namedValues = new Dictionary<string, XmpValue>();

            foreach(KeyValuePair<string, XmpValue> value in namedValues)
            {
                m_namedValues[value.Key] = value.Value;
            }
        }

        /// <summary>
        /// Each element goes through the object constructor, so a null element throws
        /// ArgumentException.
        /// </summary>
        private void init_array<T>(T[] values)
        {
            m_array = new XmpValue[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                m_array[i] = new XmpValue((object)values[i]);
            }
        }

        /// <summary>
        /// Returns whether XmpValue contains string value
        /// </summary>
        public bool IsString { get { return m_stringValue != null; } }
        /// <summary>
        /// Returns whether XmpValue contains integer value
        /// </summary>
        public bool IsInteger { get { return m_isInt; } }
        /// <summary>
        /// Returns whether XmpValue contains double value
        /// </summary>
        public bool IsDouble { get { return m_isDouble; } }
        /// <summary>
        /// Returns whether XmpValue contains DateTime value
        /// </summary>
        public bool IsDateTime { get { return m_isDate; } }

        /// <summary>
        /// Returns whether XmpValue contains XmpField
        /// </summary>
        public bool IsField { get { return m_simpleStructure != null; } }
        /// <summary>
        /// Returns whether XmpValue contains key-value pair
        /// </summary>
        public bool IsNamedValue { get { return m_isNamedValue; } }

        /// <summary>
        /// Returns whether XmpValue contains XML Node
        /// </summary>
        public bool IsRaw { get { return m_raw != null; } }

        /// <summary>
        /// Returns whether XmpValue contains array of key-value pairs
        /// </summary>
        public bool IsNamedValues { get { return m_namedValues != null; } }
        /// <summary>
        /// Returns whether XmpValue contains array of XmpFields
        /// </summary>
        public bool IsStructure { get { return m_structure != null; } }
        /// <summary>
        /// Returns whether XmpValue contains array of XmpValues
        /// </summary>
        public bool IsArray { get { return m_array != null; } }

        /// <summary>
        /// Converts value to string
        /// </summary>
        /// <returns>string value</returns>
        public string ToStringValue()
        {
            return m_stringValue;
        }

        /// <summary>
        /// Converts value to integer
        /// </summary>
        /// <returns>integer value</returns>
        public int ToInteger()
        {
            // The To... methods return the stored field without checking its flag. A value that is
            // not an integer returns 0 here, and the reference getters return null.
            return m_intValue;
        }
        /// <summary>
        /// Converts value to double
        /// </summary>
        /// <returns>double value</returns>
        public double ToDouble()
        {
            return m_doubleValue;
        }
        /// <summary>
        /// Converts value to DateTime
        /// </summary>
        /// <returns>DateTime value</returns>
        public DateTime ToDateTime()
        {
            return m_dateValue;
        }

        /// <summary>
        /// Converts value to array of XmpValues
        /// </summary>
        /// <returns>array of XmpValues</returns>
        public XmpValue[] ToArray()
        {
            return m_array;
        }

        /// <summary>
        /// Converts value to XML Node
        /// </summary>
        /// <returns>XML Node</returns>
        public XmlNode ToRaw()
        {
            return m_raw;
        }
        /// <summary>
        /// Converts value to array of XmpFields
        /// </summary>
        /// <returns>array of XmpFields</returns>
        public XmpField[] ToStructure()
        {
            return m_structure;
        }
        /// <summary>
        /// Converts value to XmpField
        /// </summary>
        /// <returns>XmpField</returns>
        public XmpField ToField()
        {
            return m_simpleStructure;
        }
        /// <summary>
        /// Converts value to key-value pair
        /// </summary>
        /// <returns>key-value pair</returns>
        public KeyValuePair<string, XmpValue> ToNamedValue()
        {
            return m_namedValue;
        }
        /// <summary>
        /// Converts value to array of key-value pairs
        /// </summary>
        /// <returns>array of key-value pairs</returns>
        public KeyValuePair<string, XmpValue>[] ToNamedValues()
        {
            // Builds a new array on each call, in the dictionary's enumeration order.
            if (m_namedValues == null)
                return null;

            int i = 0;
            KeyValuePair<string, XmpValue>[] values = new KeyValuePair<string, XmpValue>[m_namedValues.Count];
            foreach(KeyValuePair<string, XmpValue> value in m_namedValues)
            {
                values[i++] = value;
            }
            return values;
        }
        /// <summary>
        /// Converts value to Dictionary of key-value pairs
        /// </summary>
        /// <returns>Dictionary of key-value pairs</returns>
        public Dictionary<string, XmpValue> ToDictionary()
        {
            return m_namedValues;
        }

        /// <summary>
        /// Unlike ToString, this lists every element of arrays and named values. An array of 1 and
        /// 2 gives "{1, 2}", and named values give "{a:1, b:2}". Numbers and dates use the current
        /// culture.
        /// </summary>
        internal string GetPlainText()
        {
            if (IsString)
				return ToStringValue();
            else if (IsInteger)
                return ToInteger().ToString();
            else if (IsDouble)
                return ToDouble().ToString();
            else if (IsDateTime)
                return ToDateTime().ToString();
            else if (IsStructure)
                return ToStructure().ToString();
            else if (IsNamedValue)
                return to_string(ToNamedValue());
            else if (IsNamedValues)
                return to_string(ToNamedValues());
            else if (IsArray)
                return to_string(ToArray());

            // Reached for fields and raw XML nodes, which get no text form here; the result is the
            // type name.
            return base.ToString();
        }

        /// <summary>
        /// Converts value to string
        /// </summary>
        /// <returns>converted string value</returns>
        public override string ToString()
        {
            // Same test order as GetPlainText, but arrays and named values yield only their first
            // element, or an empty string when empty.
            if (IsString)
				return ToStringValue();
            else if (IsInteger)
                return ToInteger().ToString();
            else if (IsDouble)
                return ToDouble().ToString();
            else if (IsDateTime)
                return ToDateTime().ToString();
            else if (IsStructure)
                return ToStructure().ToString();
            else if (IsNamedValue)
                return ToNamedValue().Value.ToString();
            else if (IsNamedValues)
                return ToNamedValues().Length > 0 ? ToNamedValues()[0].Value.ToString() : string.Empty;
            else if (IsArray)
                return ToArray().Length > 0 ? ToArray()[0].ToString() : string.Empty;

            return base.ToString();
        }

        /// <summary>
        /// An empty array gives "{}"; a null element throws.
        /// </summary>
        private string to_string(XmpValue[] values)
        {
            string str = "{";

            for (int i = 0; i < values.Length; i++)
            {
                if (i > 0)
                    str += ", ";

                str += values[i].GetPlainText();
            }

            str += "}";
            return str;
        }
        private string to_string (KeyValuePair<string, XmpValue> [] values)
        {
            string str = "{";

            for (int i = 0; i < values.Length; i++)
            {
                if (i > 0)
                    str += ", ";

                str += to_string(values[i]);
            }

            str += "}";
            return str;
        }
        private string to_string(KeyValuePair<string, XmpValue> value)
        {
            // No space around the colon. A null Value throws.
            return (value.Key + ":" + value.Value.GetPlainText());
        }
        /// <summary>
        /// Converts value to string
        /// </summary>
        /// <param name="formatProvider">any format provider</param>
        /// <returns>converted string</returns>
        public string ToString(IFormatProvider formatProvider)
        {
            // The provider applies only to numbers, dates and the first elements of collections.
            // Structures and the fallback ignore it.
            if (IsString)
				return Convert.ToString(ToStringValue(), formatProvider);
            else if (IsInteger)
                return Convert.ToString(ToInteger(), formatProvider);
            else if (IsDouble)
                return Convert.ToString(ToDouble(), formatProvider);
            else if (IsDateTime)
                return Convert.ToString(ToDateTime(), formatProvider);
            else if (IsStructure)
                return ToStructure().ToString();
            else if (IsNamedValue)
                return ToNamedValue().Value.ToString(formatProvider);
            else if (IsNamedValues)
                return ToNamedValues().Length > 0 ? ToNamedValues()[0].Value.ToString(formatProvider) : string.Empty;
            else if (IsArray)
                return ToArray().Length > 0 ? ToArray()[0].ToString(formatProvider) : string.Empty;

            return base.ToString();
        }

        /// <summary>
        /// Implicit cast of string type
        /// </summary>
        /// <param name="value">value</param>
        public static implicit operator XmpValue(string value)
        {
            // Resolves to the object constructor. The text is converted but not parsed, and a null
            // string throws ArgumentException rather than giving null.
            return new XmpValue(value);
        }
        /// <summary>
        /// Implicit cast of integer type
        /// </summary>
        /// <param name="value">value</param>
        public static implicit operator XmpValue(int value)
        {
            return new XmpValue(value);
        }
        /// <summary>
        /// Implicit cast of double type
        /// </summary>
        /// <param name="value">value</param>
        public static implicit operator XmpValue(double value)
        {
            return new XmpValue(value);
        }
        /// <summary>
        /// Implicit cast of DateTime type
        /// </summary>
        /// <param name="value">value</param>
        public static implicit operator XmpValue(DateTime value)
        {
            return new XmpValue(value);
        }

        /// <summary>
        /// Implicit cast of array type
        /// </summary>
        /// <param name="value">array</param>
        public static implicit operator XmpValue(object[] value)
        {
            // Goes through the object constructor, which wraps each element in its own XmpValue.
            return new XmpValue((object)value);
        }

        /// <summary>
        /// Explicit cast to XmpValue array
        /// </summary>
        /// <param name="value">XmpValue</param>
        public static explicit operator XmpValue[](XmpValue value)
        {
            // Returns the stored array itself, so changes to it change this value.
            return value != null ? value.ToArray() : null;
        }
        /// <summary>
        /// Explicit cast to array
        /// </summary>
        /// <param name="value">XmpValue</param>
        public static explicit operator object[](XmpValue value)
        {
            if (value == null)
                return null;

            // Array covariance lets the XmpValue[] pass as object[]. Storing a non-XmpValue into
            // it throws ArrayTypeMismatchException.
            object[] array = value.ToArray();
            return array;
        }
        /// <summary>
        /// Explicit cast to string
        /// </summary>
        /// <param name="value">XmpValue</param>
        public static explicit operator string(XmpValue value)
        {
            // Returns null for numbers and dates not created from text; it does not format them.
            return value != null ? value.ToStringValue() : null;
        }
        /// <summary>
        /// Explicit cast to key-value pair
        /// </summary>
        /// <param name="value">XmpValue</param>
        public static explicit operator KeyValuePair<string, XmpValue>(XmpValue value)
        {
            // Unlike the other casts, null throws instead of giving null. A value that is not a
            // named value gives a pair with null key and value.
            if (value == null)
                throw new ArgumentException("Key-value pair object is expected");

            return value.ToNamedValue();
        }
        /// <summary>
        /// Explicit cast to array of key-value pair
        /// </summary>
        /// <param name="value">XmpValue</param>
        public static explicit operator KeyValuePair<string, XmpValue>[] (XmpValue value)
        {
            return value != null ? value.ToNamedValues() : null;
        }
    }
}
