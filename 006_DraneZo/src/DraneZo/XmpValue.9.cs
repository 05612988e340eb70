using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;

namespace DraneZo
{
    /// <summary>
    /// Defines a value of XMP metadata.
    /// </summary>
    public class XmpValue
    {        
        #region Variables
        private string _stringValue;
        private int _integerValue;
        private double _doubleValue;
        private DateTimeOffset _dateTimeValue;
        private XmpField _field;
        private KeyValuePair<string, XmpValue> _namedValue;
        private XmpField[] _structure;
        private XmpValue[] _array;
        private System.Collections.Generic.Dictionary<string, XmpValue> _namedValues;
        private XmlNode _raw;

        /// <summary>
        /// Value-type payloads need explicit flags because their defaults (0, a default date, an
        /// empty pair) cannot mark absence. Reference-type payloads are tested for null instead.
        /// </summary>
        private bool _isInteger = false;
        private bool _isDouble = false;
        private bool _isDateTime = false;
        private bool _isNamedValue = false;
        #endregion

        static XmpValue()
        {
            // Registers the code-page provider once per process. Without it, .NET does not offer
            // Windows-1252, and the GetEncoding call in GetLatin1Char throws.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }
        
        #region Constructors

        internal XmpValue(string val, bool deleteLatin1)
        {
            _stringValue = deleteLatin1 ? DeleteLatin1(val) : val;
            
            // Parses the unstripped input. The flags are not exclusive: "42" sets IsString,
            // IsInteger and IsDouble together. Every formatter checks integer before double before
            // string, so "42" prints as its number.
            setTypedValues(val);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XmpValue"/> class for an integer.
        /// </summary>
        public XmpValue(int value)
        {
            _integerValue = value;
            _isInteger = true;
        }

        
        /// <summary>
        /// Initializes a new instance of the <see cref="XmpValue"/> class for a double.
        /// </summary>
        public XmpValue(double value)
        {
            _doubleValue = value;
            _isDouble = true;
        }

        internal XmpValue(XmlNode val)
        {
            _raw = val;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XmpValue"/> class for a DateTime value.
        /// </summary>
        public XmpValue(DateTime value)
        {
            _dateTimeValue = value;
            _isDateTime = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XmpValue"/> class for an array.
        /// </summary>
        public XmpValue(XmpValue[] array)
        {
            _array = array;
        }      

        internal XmpValue(XmpField val)
        {
            _field = val;
        }

        internal XmpValue(XmpField[] val)
        {
            _structure = val;
        }

        internal XmpValue(KeyValuePair<string, XmpValue> val)
        {
            _namedValue = val;
            _isNamedValue = true;
        }

        internal XmpValue(KeyValuePair<string, XmpValue>[] val)
        {
            setNamedValues(val);
        }

        internal XmpValue(object val)
        {
            if (val is string)
            {
                // Unlike the internal (string, bool) constructor, no typed parsing happens here. A
                // string that arrives this way, including through the implicit string conversion,
                // is only ever IsString.
                _stringValue = DeleteLatin1(val as string);
            }
            else if (val is int)
            {
                _integerValue = (int)val;
                _isInteger = true;
            }
            else if (val is double)
            {
                _doubleValue = (double)val;
                _isDouble = true;
            }
            else if (val is DateTime)
            {
                _dateTimeValue = (DateTime)val;
                _isDateTime = true;
            }
            else if (val is DateTimeOffset)
            {
                _dateTimeValue = (DateTimeOffset)val;
                _isDateTime = true;
            }
            else if (val is XmpField)
            {
                _field = (XmpField)val;
            }
            else if (val is XmpField[])
            {
                _structure = (XmpField[])val;
            }
            else if (val is KeyValuePair<string, XmpValue>)
            {
                _namedValue = (KeyValuePair<string, XmpValue>)val;
                _isNamedValue = true;
            }
            else if (val is KeyValuePair<string, XmpValue>[])
            {
                setNamedValues((KeyValuePair<string, XmpValue>[])val);
            }
            else if (val is int[])
            {
                setArray(val as int[]);
            }
            else if (val is string[])
            {
                setArray(val as string[]);
            }
            else if (val is object[])
            {
                // A string[] would also match this test through array covariance; both branches
                // build the same elements.
                setArray(val as object[]);
            }
            else if (val is Array)
            {
                // Catches arrays of other value types, such as double[] or DateTime[], which are
                // not object[]. Each element is boxed by GetValue and converted recursively, so a
                // nested array becomes a nested array value.
                Array arr = val as Array;

                _array = new XmpValue[arr.Length];

                for (int i = 0; i < arr.Length; i++)
                {
                    _array[i] = new XmpValue(arr.GetValue(i));
                }
            }
            else
            {
                // Null also lands here, since no type test matches it. So a null value, or a null
                // element inside an array, throws ArgumentException.
                throw new ArgumentException("Value cannot be converted to XMPValue, insert XMPValue manually.");
            }
        }

        private void setTypedValues(string s)
        {
            int v;

            if (int.TryParse(s, out v))
            {
                _integerValue = v;
                _isInteger = true;
            }

            double d;
            if (double.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out d))
            {
                _doubleValue = d;
                _isDouble = true;
            }

            DateTimeOffset dt;
            if (DateTimeOffset.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
            {
                // A string that already equals the round-trip ("O") text of its parsed date is
                // left without the date flag. Any other parseable date text sets it.
                if (s != dt.ToString("O"))
                {
                    _dateTimeValue = dt;
                    _isDateTime = true;
                }
            }
        }

        /// <summary>
        /// Copied from <see cref="https://stackoverflow.com/questions/18089234/how-do-you-correctly-strip-iso-8859-1-control-characters-from-net-string-w-regex"/>
        /// </summary>        
        private static string DeleteLatin1(string str)
        {
            // Output length always equals input length. Characters U+007F to U+00FF are remapped
            // through Windows-1252, and all others are copied as they are.
            var chars = str.ToCharArray();
            var newString = new StringBuilder(chars.Length);

            foreach (var c in chars)
            {
                // If the character is not latin1 - just append it
                if (c < 0x7f || c > 0xff)
                {
                    newString.Append(c);
                }
                else
                {
                    // if the character is latin1, then pass it as byte
                    // to determine if this byte is in Unicode control chars range (0x7f .. 0x9f) and get a proper symbol
                    // see https://en.wikipedia.org/wiki/Latin-1_Supplement_(Unicode_block) for more info
                    newString.Append(GetLatin1Char((byte)c));
                }
            }

            return newString.ToString();
        }

        private static char GetLatin1Char(byte b)
        {
            int num = b & 0xFF;

            // From DeleteLatin1 only 0x7F reaches this branch, and it is returned unchanged.
            if (num < 0x80)
                return (char)b;

            // These five bytes have no character in Windows-1252, so they become a space. Every
            // other byte from 0x80 up is decoded as Windows-1252: 0x80 becomes U+20AC, while 0xA0
            // to 0xFF decode to the same code point and come back unchanged.
            if (num == 0x81 || num == 0x8D || num == 0x8F || num == 0x90 || num == 0x9D)
                return ' ';

            // Except those chars replaced with ' ', all other chars of Latin1 page
            // in range 0x80..0xFF (except 0xA0) are also 2-byte sequences in UTF8
            return Encoding.GetEncoding("Windows-1252").GetString(new byte[] { b }, 0, 1)[0];
        }

        private void setNamedValues(KeyValuePair<string, XmpValue>[] val)
        {
            _namedValues = new Dictionary<string, XmpValue>();

            foreach (var kvp in val)
            {
                // The indexer makes a duplicate key keep its last value instead of throwing. A
                // null key still throws from Dictionary.
                _namedValues[kvp.Key] = kvp.Value;
            }
        }

        private void setArray<T>(T[] val)
        {
            _array = new XmpValue[val.Length];

            for (int i = 0; i < val.Length; i++)
            {                
                // Each element goes through the object constructor, so strings are stripped but
                // not parsed, and a null element throws.
                _array[i] = new XmpValue((object)val[i]);
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets a value indicating whether the current instance is a string.
        /// </summary>
        public bool IsString => this._stringValue != null;

        /// <summary>
        /// Gets a value indicating whether the current instance is an integer.
        /// </summary>
        public bool IsInteger => this._isInteger;

        /// <summary>
        /// Gets a value indicating whether the current instance is a double.
        /// </summary>
        public bool IsDouble => this._isDouble;

        /// <summary>
        /// Gets a value indicating whether the current instance is a date and time value.
        /// </summary>
        public bool IsDateTime => this._isDateTime;

        /// <summary>
        /// Gets a value indicating whether the current instance is a field.
        /// </summary>
        public bool IsField => this._field != null;
        
        /// <summary>
        /// Gets a value indicating whether the current instance is a named value.
        /// </summary>
        public bool IsNamedValue => this._isNamedValue;

        /// <summary>
        /// Gets a value indicating whether the current instance is a raw value.
        /// </summary>
        public bool IsRaw => this._raw != null;

        /// <summary>
        /// Gets a value indicating whether the current instance is a list of named values.
        /// </summary>
        public bool IsNamedValues => this._namedValues != null;

        /// <summary>
        /// Gets a value indicating whether the current instance is a structure.
        /// </summary>
        public bool IsStructure => this._structure != null;

        /// <summary>
        /// Gets a value indicating whether the current instance is an array.
        /// </summary>
        public bool IsArray => this._array != null;
        #endregion

        #region Methods

        /// <summary>
        /// Converts the current instance to a string.
        /// </summary>
        public string ToStringValue()
        {
            return _stringValue;
        }

        /// <summary>
        /// Converts the current instance to integer.
        /// </summary>
        public int ToInteger()
        {
            return _integerValue;
        }

        /// <summary>
        /// Converts the current instance to double.
        /// </summary>
        public double ToDouble()
        {
            return _doubleValue;
        }

        /// <summary>
        /// Converts the current instance to DateTime.
        /// </summary>
        public DateTime ToDateTime()
        {
            // Converts to the machine's local time zone and drops the offset; ToDateTimeOffset
            // keeps it.
            return _dateTimeValue.LocalDateTime;
        }
      
        internal DateTimeOffset ToDateTimeOffset()
        {
            return _dateTimeValue;
        }

        /// <summary>
        /// Converts the current instance to an array.
        /// </summary>
        public XmpValue[] ToArray()
        {
            return _array;
        }

        /// <summary>
        /// Converts the current instance to a raw.
        /// </summary>
        public XmlNode ToRaw()
        {
            return _raw;
        }

        /// <summary>
        /// Converts the current instance to a structure.
        /// </summary>
        public XmpField[] ToStructure()
        {
            return _structure;
        }

        /// <summary>
        /// Converts the current instance to a field.
        /// </summary>
        public XmpField ToField()
        {
            return _field;
        }

        /// <summary>
        /// Converts the current instance to a named value.
        /// </summary>
        public KeyValuePair<string, XmpValue> ToNamedValue()
        {
            return _namedValue;
        }

        /// <summary>
        /// Converts the current instance to a list of named values.
        /// </summary>
        public KeyValuePair<string, XmpValue>[] ToNamedValues()
        {
            if (_namedValues == null)
            {
                return null;
            }

            int i = 0;
            // Builds a new array on every call, in the dictionary's enumeration order. Changing
            // the array does not affect this value.
            KeyValuePair<string, XmpValue>[] ret = new KeyValuePair<string, XmpValue>[_namedValues.Count];

            foreach (var kvp in _namedValues)
            {
                ret[i++] = kvp;
            }

            return ret;
        }

        /// <summary>
        /// Converts the current instance to a dictionary.
        /// </summary>
        public Dictionary<string, XmpValue> ToDictionary()
        {
            // Returns the stored dictionary itself, so edits to it change this value.
            return _namedValues;
        }

        internal string ToFlatString()
        {
            // Check order decides the output when several flags are set; a numeric string prints
            // as its parsed number rather than its text.
            if(IsInteger)
            {
                return _integerValue.ToString();
            }
            else if(IsDouble)
            {
                return _doubleValue.ToString();
            }                
            else if(IsDateTime)
            {
                return _dateTimeValue.ToString();
            }                
            else if(IsStructure)
            {
                return this.ToStructure().ToString();
            }                
            else if (IsNamedValue)
            {
                return getFieldStringValue(this.ToNamedValue());
            }                  
            else if (IsNamedValues)
            {
                // Bracketed form with keys: entries a→1 and b→"x" give "[a: 1, b: x]".
                return getFieldStringValue(this.ToNamedValues());
            }
            else if(IsArray)
            {                
                return getFieldStringValue(this.ToArray());
            }                  
            else if (IsString)
            {
                return _stringValue;
            }
            else
            {
                // Raw and field values end up here and yield only the type name.
                return base.ToString();
            }
        }

        /// <summary>
        /// Creates string representation of the current instance.
        /// </summary>        
        public override string ToString()
        {
            if (IsInteger)
            {
                return _integerValue.ToString();
            }
            else if (IsDouble)
            {
                return _doubleValue.ToString(CultureInfo.InvariantCulture);
            }
            else if (IsDateTime)
            {
                // Dates use the XMP/PDF-A formatter here, whereas ToFlatString uses the default
                // DateTimeOffset text.
                return FloatingPointUtils.ToXmpPdfAFormat(_dateTimeValue);
            }
            else if (IsStructure)
            {
                return this.ToStructure().ToString();
            }
            else if (IsNamedValue)
            {
                return this.ToNamedValue().Value.ToString();
            }
            else if (IsNamedValues)
            {
                // Only the first entry's value is rendered; keys are dropped, and an empty set
                // gives an empty string.
                if (ToNamedValues().Length > 0)
                {
                    return ToNamedValues()[0].Value.ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
            else if (IsArray)
            {
                XmpValue[] values = ToArray();

                if (values.Length > 0)
                {
                    // Joined with ", " and no brackets, so 1, 2, 3 gives "1, 2, 3". Each element
                    // uses its own ToString, so nested arrays flatten into the same list.
                    StringBuilder sb = new StringBuilder(values[0].ToString());

                    for (int i = 1; i < values.Length; i++)
                    {
                        sb.Append(", ");
                        sb.Append(values[i].ToString());
                    }

                    return sb.ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
            else if (IsString)
            {
                return _stringValue;
            }
            else
            {
                return base.ToString();
            }
        }

        private string getFieldStringValue(XmpValue[] array)
        {
            string ret = "[";

            for (int i = 0; i < array.Length; i++)
            {
                if (i > 0)
                {
                    ret += ", ";
                }

                // Recurses through ToFlatString, so nested arrays keep their brackets: [[1, 2],
                // 3].
                ret += array[i].ToFlatString();
            }

            ret += "]";

            return ret;
        }

        private string getFieldStringValue(KeyValuePair<string, XmpValue>[] array)
        {
            string ret = "[";

            for (int i = 0; i < array.Length; i++)
            {
                if (i > 0)
                {
                    ret += ", ";
                }

                ret += getFieldStringValue(array[i]);
            }

            ret += "]";

            return ret;
        }

        private string getFieldStringValue(KeyValuePair<string, XmpValue> val)
        {
            return val.Key + ": " + val.Value.ToFlatString();
        }

        /// <summary>
        /// Returns string representation of the current instance.
        /// </summary>        
        public string ToString(IFormatProvider formatProvider)
        {
            if (IsInteger)
            {
                return Convert.ToString(_integerValue, formatProvider);
            }
            else if (IsDouble)
            {
                return Convert.ToString(_doubleValue, formatProvider);
            }
            else if (IsDateTime)
            {
                return Convert.ToString(_dateTimeValue, formatProvider);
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
                KeyValuePair<string, XmpValue>[] namedValues = this.ToNamedValues();
                return namedValues.Length > 0 ? namedValues[0].Value.ToString(formatProvider) : string.Empty;
            }
            else if (IsArray)
            {
                XmpValue[] values = this.ToArray();
                // Only the first element is formatted here, unlike ToString(), which joins them
                // all.
                return values.Length > 0 ? values[0].ToString(formatProvider) : string.Empty;
            }
            else if (IsString)
            {
                return Convert.ToString(_stringValue, formatProvider);
            }
            else
            {
                return base.ToString();
            }
        }
        #endregion

        #region XMPValue Conversion

        /// <summary>
        /// Implicitly casts a string to an instance of XmpValue.
        /// </summary>
        public static implicit operator XmpValue(string value) => new XmpValue(value);

        /// <summary>
        /// Implicitly casts an integer to an instance of XmpValue.
        /// </summary>
        public static implicit operator XmpValue(int value) => new XmpValue(value);

        /// <summary>
        /// Implicitly casts a double to an instance of XmpValue.
        /// </summary>
        public static implicit operator XmpValue(double value) => new XmpValue(value);

        /// <summary>
        /// Implicitly casts a DateTime to an instance of XmpValue.
        /// </summary>
        public static implicit operator XmpValue(DateTime value) => new XmpValue(value);

        /// <summary>
        /// Implicitly casts an array of objects to an instance of XmpValue.
        /// </summary>
        public static implicit operator XmpValue(object[] value) => new XmpValue((object)value);

        /// <summary>
        /// Explicitly casts an instance of XmpValue to an array of XmpValue.
        /// </summary>
        public static explicit operator XmpValue[] (XmpValue value) => value?.ToArray();

        /// <summary>
        /// Explicitly casts an instance of XmpValue to an array of objects.
        /// </summary>
        public static explicit operator object[] (XmpValue value)
        {
            if (value == null)
            {
                return null;
            }

            // XmpValue[] converts to object[] by array covariance, so the result is the stored
            // array itself. Storing a non-XmpValue into it throws ArrayTypeMismatchException.
            object[] valueArray = value.ToArray();
            return valueArray;
        }

        /// <summary>
        /// Explicitly casts an instance of XmpValue to a string.
        /// </summary>
        public static explicit operator string(XmpValue value) => value?.ToStringValue();

        /// <summary>
        /// Explicitly casts an instance of XmpValue to a key-value pair.
        /// </summary>
        public static explicit operator KeyValuePair<string, XmpValue>(XmpValue value)
        {
            if (value == null)
            {
                // Null throws rather than giving a default pair. A non-null value that holds no
                // named value returns the default pair, with null key and value.
                throw new ArgumentException();
            }

            return value.ToNamedValue();
        }

        /// <summary>
        /// Explicitly casts an instance of XmpValue to an array of key-value pairs.
        /// </summary>
        public static explicit operator KeyValuePair<string, XmpValue>[] (XmpValue value)
        {
            // Null both for a null input and for a value that holds no named values.
            return value?.ToNamedValues();
        }
        #endregion
    }
}
