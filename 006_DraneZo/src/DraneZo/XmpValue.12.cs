using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace DraneZo
{
    /// <summary>
    /// The class provides basic operations for the XMP property value. The property value can be a single value (integer, double, datetime, string, raw xml), 
    /// or multi-value: unordered array of values, ordered array of values, alternate array of values, structure, dictionary.
    /// </summary>
    public class XmpValue
    {
        /// <summary>
        /// A parsed string can also set the integer, double and date flags, so the Is* properties
        /// are not mutually exclusive. ToString and FormatValue test them in a fixed order, with
        /// string first.
        /// </summary>
        private string _stringValue = null;
        private int _intValue;
        private double _doubleValue;
        private DateTime _dateTimeValue;
        private XmpField _fieldValue = null;
        private KeyValuePair<string, XmpValue> _namedValue;
        private XmpField[] _fieldArray = null;
        private XmpValue[] _array = null;
        private Dictionary<string, XmpValue> _namedValues = null;
        private XmlNode _raw = null;
        private bool _isInt = false;
        private bool _isDouble = false;
        private bool _isDate = false;
        private bool _isNamed = false;

        /// <summary>
        /// Registers the code-page encodings before any instance is built, so Encoding.GetEncoding
        /// by name can resolve code pages that .NET Core does not ship by default.
        /// </summary>
        static XmpValue()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        /// <summary>
        /// When convert is true, characters 127..255 are remapped through ConvertByte2Char, but
        /// parsing always uses the unconverted text. For example, "42" sets IsInteger and IsDouble
        /// as well as IsString.
        /// </summary>
        internal XmpValue(string value, bool convert)
        {
            _stringValue = convert ? ConvertByteArray2String(value) : value;
            InternalInitFields(value);
        }

        /// <summary>
        /// Create an integer value.
        /// </summary>
        /// <param name="value">Integer value.</param>
        public XmpValue(int value)
        {
            _intValue = value;
            _isInt = true;
        }

        /// <summary>
        /// Create a double value.
        /// </summary>
        /// <param name="value">Double value.</param>
        public XmpValue(double value)
        {
            _doubleValue = value;
            _isDouble = true;
        }

        internal XmpValue(XmlNode raw)
        {
            // No flag is set here, so ToString and FormatValue fall back to the type name.
            _raw = raw;
        }

        /// <summary>
        /// Create a datetime value.
        /// </summary>
        /// <param name="value">DateTime value.</param>
        public XmpValue(DateTime value)
        {
            _dateTimeValue = value;
            _isDate = true;
        }

        /// <summary>
        /// Create an ordered, unordered, alternate array.
        /// </summary>
        /// <param name="array">An array of XMP values.</param>
        public XmpValue(XmpValue[] array)
        {
            // Stores the caller's array itself, not a copy, so later changes to it show through
            // ToArray.
            _array = array;
        }

        internal XmpValue(XmpField field)
        {
            _fieldValue = field;
        }

        internal XmpValue(XmpField[] fieldArray)
        {
            _fieldArray = fieldArray;
        }

        internal XmpValue(KeyValuePair<string, XmpValue> namedValue)
        {
            _namedValue = namedValue;
            _isNamed = true;
        }

        internal XmpValue(KeyValuePair<string, XmpValue>[] namedValues)
        {
            InternalInitNamedValues(namedValues);
        }

        /// <summary>
        /// The order of the tests matters. A string[] is also an object[] by array covariance, so
        /// it is tested first. An int[] is not an object[] and would otherwise reach the general
        /// Array branch. A null argument matches no test and ends in the ArgumentException.
        /// </summary>
        internal XmpValue(object obj)
        {
            if (obj is string)
            {
                // Strings taken on this path always get the byte-range conversion and are never
                // parsed into number or date flags.
                _stringValue = ConvertByteArray2String(obj as string);
                return;
            }

            if (obj is int)
            {
                _intValue = (int)obj;
                _isInt = true;
                return;
            }

            if (obj is double)
            {
                _doubleValue = (double)obj;
                _isDouble = true;
                return;
            }

            if (obj is DateTime)
            {
                _dateTimeValue = (DateTime)obj;
                _isDate = true;
                return;
            }

            if (obj is XmpField)
            {
                _fieldValue = (XmpField)obj;
                return;
            }

            if (obj is XmpField[])
            {
                _fieldArray = (XmpField[])obj;
                return;
            }

            if (obj is KeyValuePair<string, XmpValue>)
            {
                _namedValue = (KeyValuePair<string, XmpValue>)obj;
                _isNamed = true;
                return;
            }

            if (obj is KeyValuePair<string, XmpValue>[])
            {
                InternalInitNamedValues((KeyValuePair<string, XmpValue>[])obj);
                return;
            }

            if (obj is int[])
            {
                InternalInitArray(obj as int[]);
                return;
            }

            if (obj is string[])
            {
                InternalInitArray(obj as string[]);
                return;
            }

            if (obj is object[])
            {
                InternalInitArray(obj as object[]);
                return;
            }

            // Any other one-dimensional array, such as double[], is boxed element by element via
            // GetValue and wrapped recursively. An unsupported element type throws from the nested
            // call.
            if (obj is Array)
            {
                Array array = obj as Array;
                _array = new XmpValue[array.Length];
                for (int i = 0; i < array.Length; i++)
                {
                    _array[i] = new XmpValue(array.GetValue(i));
                }
                return;
            }

            throw new ArgumentException("obj");
        }

        /// <summary>
        /// The three parses are independent, so several flags may end up true. A failing TryParse
        /// still writes the default (0, 0.0, DateTime.MinValue) into its field. For example, "3.5"
        /// sets only IsDouble, while "7" sets IsInteger and IsDouble.
        /// </summary>
        private void InternalInitFields(string value)
        {
            if (int.TryParse(value, out _intValue))
            {
                _isInt = true;
            }
            if (double.TryParse(value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _doubleValue))
            {
                _isDouble = true;
            }
            if (DateTime.TryParse(value, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out _dateTimeValue))
            {
                _isDate = true;
            }
        }

        /// <summary>
        /// Characters 127..255 are treated as single bytes and remapped. Everything else, including
        /// 0..126 and anything above 255, is copied unchanged. For example, U+00E9 stays U+00E9 and
        /// U+0081 becomes a space.
        /// </summary>
        private static string ConvertByteArray2String(string source)
        {
            StringBuilder sb;
            char[] data = source.ToCharArray();
            StringBuilder sbAll = new StringBuilder();
            sb = sbAll;

            foreach (char ch in data)
            {
                if (ch < 127 || ch > 255)
                    sb.Append(ch);
                else
                    sb.Append(ConvertByte2Char((byte)ch));
            }
            return sb.ToString();
        }

        /// <summary>
        /// ISO-8859-1 maps each byte to the code point of the same number, so apart from the five
        /// listed codes the result equals the input.
        /// </summary>
        private static char ConvertByte2Char(byte ch)
        {
            int code = ch & 0xFF;
            if (code < 0x80)
                return (char)ch;
            switch (code)
            {
                // These five byte values become a space (0x20) rather than the matching control
                // character.
                case 0x81:
                case 0x8D:
                case 0x8f:
                case 0x90:
                case 0x9d:
                    return (char)0x20;
                default:
                    return Encoding.GetEncoding("ISO-8859-1").GetString(new byte[] { ch }, 0, 1)[0];
            }
        }

        /// <summary>
        /// A later duplicate key overwrites an earlier one, and a null key throws from the
        /// dictionary. The order of the input pairs is not guaranteed to survive.
        /// </summary>
        private void InternalInitNamedValues(KeyValuePair<string, XmpValue>[] namedValues)
        {
            _namedValues = new Dictionary<string, XmpValue>();
            foreach (var namedValue in namedValues)
            {
                _namedValues[namedValue.Key] = namedValue.Value;
            }
        }

        private void InternalInitArray<T>(T[] array)
        {
            _array = new XmpValue[array.Length];
            for (int i = 0; i < array.Length; i++)
            {
                _array[i] = new XmpValue(array[i]);
            }
        }

        /// <summary>
        /// Is internal value a string?
        /// </summary>
        public bool IsString
        {
            get
            {
                return _stringValue != null;
            }
        }

        /// <summary>
        /// Is internal value an integer?
        /// </summary>
        public bool IsInteger
        {
            get
            {
                return _isInt;
            }
        }

        /// <summary>
        /// Is internal value a double?
        /// </summary>
        public bool IsDouble
        {
            get
            {
                return _isDouble;
            }
        }
        
        /// <summary>
        /// Is internal value a date time?
        /// </summary>
        public bool IsDateTime
        {
            get
            {
                return _isDate;
            }
        }

        /// <summary>
        /// Is internal value a field (structure)?
        /// </summary>
        public bool IsField
        {
            get
            {
                return _fieldValue != null;
            }
        }

        /// <summary>
        /// Is internal value a named value (KeyValuePair{string, XmpValue})?
        /// </summary>
        public bool IsNamedValue
        {
            get
            {
                return _isNamed;
            }
        }

        /// <summary>
        /// Is internal value a raw (not parsed) XML node?
        /// </summary>
        public bool IsRaw
        {
            get
            {
                return _raw != null;
            }
        }

        /// <summary>
        /// Is internal value an array of named values (Dictionary{string, XmpValue})?
        /// </summary>
        public bool IsNamedValues
        {
            get
            {
                return _namedValues != null;
            }
        }

        /// <summary>
        /// Is internal value an array structure (XmpField[])?
        /// </summary>
        public bool IsStructure
        {
            get
            {
                return _fieldArray != null;
            }
        }

        /// <summary>
        /// Is internal value an array (XmpValue[])?
        /// </summary>
        public bool IsArray
        {
            get
            {
                return _array != null;
            }
        }

        /// <summary>
        /// Convert to string value. Can return null if the internal value isn't a string.
        /// </summary>
        /// <returns>String value.</returns>
        public string ToStringValue()
        {
            return _stringValue;
        }

        /// <summary>
        /// Convert to integer value. Can return incorrect value if the internal value isn't an integer.
        /// </summary>
        /// <returns>Integer value.</returns>
        public int ToInteger()
        {
            return _intValue;
        }

        /// <summary>
        /// Convert to double value. Can return incorrect value if the internal value isn't a double.
        /// </summary>
        /// <returns>Double value.</returns>
        public double ToDouble()
        {
            return _doubleValue;
        }

        /// <summary>
        /// Convert to datetime value. Can return incorrect value if the internal value isn't a datetime.
        /// </summary>
        /// <returns>DateTime value.</returns>
        public DateTime ToDateTime()
        {
            return _dateTimeValue;
        }

        /// <summary>
        /// Convert to array of XMP values. Can return null if the internal value isn't an array.
        /// </summary>
        /// <returns>Array.</returns>
        public XmpValue[] ToArray()
        {
            return _array;
        }

        /// <summary>
        /// Convert to a raw XML node. Can return null if the internal value isn't a raw XML.
        /// </summary>
        /// <returns>Raw XML node.</returns>
        public XmlNode ToRaw()
        {
            return _raw;
        }

        /// <summary>
        /// Convert to a structure representation. Can return null if the internal values isn't a structure.
        /// </summary>
        /// <returns>Structure.</returns>
        public XmpField[] ToStructure()
        {
            return _fieldArray;
        }

        /// <summary>
        /// Convert to a field. Can return null if the internal values isn't a field (structure).
        /// </summary>
        /// <returns>Field.</returns>
        public XmpField ToField()
        {
            return _fieldValue;
        }

        /// <summary>
        /// Convert to a named value pair. Can return null if the internal value isn't a named value (KeyValuePair{string, XmpValue}).
        /// </summary>
        /// <returns>Named value.</returns>
        public KeyValuePair<string, XmpValue> ToNamedValue()
        {
            return _namedValue;
        }

        /// <summary>
        /// Convert to an array of named value pairs. Can return null if the internal value isn't an array of named values (and Dictionary{string, XmpValue}).
        /// </summary>
        /// <returns>Dictionary of name-value pairs.</returns>
        public KeyValuePair<string, XmpValue>[] ToNamedValues()
        {
            // Builds a new array on each call, so callers can change it without touching the
            // stored dictionary. The XmpValue instances inside are shared, not copied.
            if (_namedValues == null)
                return null;

            int i = 0;
            KeyValuePair<string, XmpValue>[] result = new KeyValuePair<string, XmpValue>[_namedValues.Count];
            foreach (var namedValue in _namedValues)
            {
                result[i++] = namedValue;
            }
            return result;
        }

        /// <summary>
        /// Convert to a dictionary. Can return null if the internal value isn't a dictionary (Dictionary{string, XmpValue}).
        /// </summary>
        /// <returns>Dictionary.</returns>
        public Dictionary<string, XmpValue> ToDictionary()
        {
            return _namedValues;
        }

        /// <summary>
        /// Renders the whole value recursively. For example, an array of 1 and 2 gives "[1, 2]" and
        /// a pair ("a", 1) gives "a=1". ToString shows only the first element instead.
        /// </summary>
        internal string FormatValue()
        {
            if (IsString) return _stringValue;
            else if (IsInteger) return _intValue.ToString();
            else if (IsDouble) return _doubleValue.ToString();
            else if (IsDateTime) return _dateTimeValue.ToString();
            else if (IsStructure) return ToStructure().ToString();
            else if (IsNamedValue) return InternalNamedValueToCompletelyString(ToNamedValue());
            else if (IsNamedValues) return InternalNamedValueToCompletelyString(ToNamedValues());
            else if (IsArray) return InternalNamedValueToCompletelyString(ToArray());
            // Reached by raw values, field values and a value with no payload, and returns the
            // type name.
            return base.ToString();
        }

        /// <summary>
        /// Return a string representation.
        /// </summary>
        /// <returns>String value.</returns>
        public override string ToString()
        {
            // For collections only the first element is shown, and an empty collection gives an
            // empty string. The number and date branches use the current culture.
            if (IsString) return _stringValue;
            else if (IsInteger) return _intValue.ToString();
            else if (IsDouble) return _doubleValue.ToString();
            else if (IsDateTime) return _dateTimeValue.ToString();
            else if (IsStructure) return ToStructure().ToString();
            else if (IsNamedValue) return ToNamedValue().Value.ToString();
            else if (IsNamedValues) return ToNamedValues().Length > 0 ? ToNamedValues()[0].Value.ToString() : string.Empty;
            else if (IsArray) return ToArray().Length > 0 ? ToArray()[0].ToString() : string.Empty;
            return base.ToString();
        }

        private string InternalNamedValueToCompletelyString(XmpValue[] array)
        {
            string result = "[";
            for (int i = 0; i < array.Length; i++)
            {
                if (i > 0) result += ", ";
                result += array[i].FormatValue();
            }
            result += "]";
            return result;
        }

        private string InternalNamedValueToCompletelyString(KeyValuePair<string, XmpValue>[] array)
        {
            string result = "[";
            for (int i = 0; i < array.Length; i++)
            {
                if (i > 0) result += ", ";
                result += InternalNamedValueToCompletelyString(array[i]);
            }
            result += "]";
            return result;
        }

        private string InternalNamedValueToCompletelyString(KeyValuePair<string, XmpValue> pair)
        {
            return pair.Key + "=" + pair.Value.FormatValue();
        }

        /// <summary>
        /// Return a string representation using a specified format provider.
        /// </summary>
        /// <param name="formatProvider"></param>
        /// <returns>String value.</returns>
        public string ToString(System.IFormatProvider formatProvider)
        {
            // Structures and values with no payload ignore formatProvider.
            if (IsString) return Convert.ToString(_stringValue, formatProvider);
            else if (IsInteger) return Convert.ToString(_intValue, formatProvider);
            else if (IsDouble) return Convert.ToString(_doubleValue, formatProvider);
            else if (IsDateTime) return Convert.ToString(_dateTimeValue, formatProvider);
            else if (IsStructure) return ToStructure().ToString();
            else if (IsNamedValue) return ToNamedValue().Value.ToString(formatProvider);
            else if (IsNamedValues) return ToNamedValues().Length > 0 ? ToNamedValues()[0].Value.ToString(formatProvider) : string.Empty;
            else if (IsArray) return ToArray().Length > 0 ? ToArray()[0].ToString(formatProvider) : string.Empty;
            return base.ToString();
        }

        /// <summary>
        /// Create XmpValue from a string.
        /// </summary>
        /// <param name="value">String.</param>
        /// <returns>XmpValue.</returns>
        public static implicit operator XmpValue(string value)
        {
            return new XmpValue(value);
        }

        /// <summary>
        /// Create XmpValue from an integer.
        /// </summary>
        /// <param name="value">Integer.</param>
        /// <returns>XmpValue.</returns>
        public static implicit operator XmpValue(int value)
        {
            return new XmpValue(value);
        }

        /// <summary>
        /// Create XmpValue from a double.
        /// </summary>
        /// <param name="value">Double.</param>
        /// <returns>XmpValue.</returns>
        public static implicit operator XmpValue(double value)
        {
            return new XmpValue(value);
        }

        /// <summary>
        /// Create XmpValue from a datetime.
        /// </summary>
        /// <param name="value">DateTime.</param>
        /// <returns>XmpValue.</returns>
        public static implicit operator XmpValue(DateTime value)
        {
            return new XmpValue(value);
        }

        /// <summary>
        /// Create XmpValue from an array.
        /// </summary>
        /// <param name="value">Array.</param>
        /// <returns>XmpValue.</returns>
        public static implicit operator XmpValue(object[] value)
        {
            // Each element is wrapped by its runtime type, and an unsupported element throws
            // ArgumentException.
            return new XmpValue((object)value);
        }

        /// <summary>
        /// Convert to an array of XMP values.
        /// </summary>
        /// <param name="value">An instance of XmpValue.</param>
        /// <returns>An array of XmpValue.</returns>
        public static explicit operator XmpValue[] (XmpValue value)
        {
            if (value == null) return null;
            else return value.ToArray();
        }

        /// <summary>
        /// Convert to an array of generic objects.
        /// </summary>
        /// <param name="value">An instance of XmpValue.</param>
        /// <returns>An array of objects.</returns>
        public static explicit operator object[] (XmpValue value)
        {
            // The cast is an array reference conversion, so the stored array itself is returned,
            // not a copy.
            if (value == null) return null;
            else return ((object[])value.ToArray());
        }

        /// <summary>
        /// Convert to a string.
        /// </summary>
        /// <param name="value">An instance of XmpValue.</param>
        /// <returns>A string.</returns>
        public static explicit operator string (XmpValue value)
        {
            if (value == null) return null;
            else return value.ToStringValue();
        }

        /// <summary>
        /// Convert to a key-value pair.
        /// </summary>
        /// <param name="value">An instance of XmpValue.</param>
        /// <returns>A key-value pair of string and XmpValue.</returns>
        public static explicit operator KeyValuePair<string, XmpValue>(XmpValue value)
        {
            // KeyValuePair is a struct and cannot be null, so a null input throws here instead of
            // returning null like the other conversions.
            if (value == null) throw new ArgumentException("XmpValue is null.");
            else return value.ToNamedValue();
        }

        /// <summary>
        /// Convert to an array of key-value pairs.
        /// </summary>
        /// <param name="value">An instance of XmpValue.</param>
        /// <returns>An array of key-value pairs of string and XmpValue.</returns>
        public static explicit operator KeyValuePair<string, XmpValue>[] (XmpValue value)
        {
            if (value == null) return null;
            else return value.ToNamedValues();
        }
    }
}
