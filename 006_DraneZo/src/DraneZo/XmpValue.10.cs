using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
namespace DraneZo
{

    /// <summary>
    /// Wrapper around the data values supported in XMP.  
    /// </summary>
    public class XmpValue
    {

        /// <summary>
        /// Internal value of the XMP value in PDF document.  
        /// </summary>
        private string _stringValue;

        /// <summary>
        /// Internal value of the XMP value in PDF document.  
        /// </summary>
        private int _intValue;

        /// <summary>
        /// Internal value of the XMP value in PDF document.  
        /// </summary>
        private double _doubleValue;

        /// <summary>
        /// Internal value of the XMP value in PDF document.  
        /// </summary>
        private DateTimeOffset _dateTimeOffsetValue;

        /// <summary>
        /// Internal value of the XMP value in PDF document.  
        /// </summary>
        private XmpField _fieldValue;

        /// <summary>
        /// Internal value of the XMP value in PDF document.  
        /// </summary>
        private KeyValuePair<string, XmpValue> _namedValue;

        /// <summary>
        /// Internal value of the XMP value in PDF document.  
        /// </summary>
        private XmpField[] _fieldValues;

        /// <summary>
        /// Internal value of the XMP value in PDF document.  
        /// </summary>
        private XmpValue[] _arrayValue;

        /// <summary>
        /// Internal value of the XMP value in PDF document.  
        /// </summary>
        private Dictionary<string, XmpValue> _namedValues;

        /// <summary>
        /// Internal value of the XMP value in PDF document.  
        /// </summary>
        private XmlNode _rawValue;

        /// <summary>
        /// Internal value of the XMP value in PDF document.  
        /// </summary>
        private bool _isInteger;

        /// <summary>
        /// Internal value of the XMP value in PDF document.  
        /// </summary>
        private bool _isDouble;

        /// <summary>
        /// Internal value of the XMP value in PDF document.  
        /// </summary>
        private bool _isDateTimeOffset;

        /// <summary>
        /// Internal value of the XMP value in PDF document.  
        /// </summary>
        private bool _isNamedValue;

        /// <summary>
        /// Initializes a new instance of the XMPValue class that contains the specified string value. This constructor is for internal use.  
        /// </summary>
        /// <param name="value">The string value to store in the XMPValue. If the string is convertible to an integer, double, or DateTime value, those values are also stored.</param>
        /// <param name="convertToUtf8">If set to true, the string value is encoded to UTF-8.</param>
        internal XmpValue(string value, bool convertToUtf8)
        {
            // Parsing below always uses the unconverted input, so the integer, double and date
            // flags do not depend on convertToUtf8.
            if(convertToUtf8)
                this._stringValue = this.ConvertToUtf8(value);
            else
                this._stringValue = value;
            // One string can set several flags at once; "42" is at the same time a string, an
            // integer and a double.
            this.ParseStringValue(value);

        }

        /// <summary>
        /// Initializes a new instance of the XMPValue class that contains the specified integer value.  
        /// </summary>
        public XmpValue(int value)
        {
            this._intValue = value;
            this._isInteger = true;
        }

        /// <summary>
        /// Initializes a new instance of the XMPValue class that contains the specified double value.  
        /// </summary>
        public XmpValue(double value)
        {
            this._doubleValue = value;
            this._isDouble = true;
        }


        /// <summary>
        /// Initializes a new instance of the XMPValue class that contains the specified raw value. This constructor is for internal use.  
        /// </summary>
        internal XmpValue(XmlNode node)
        {
            this._rawValue = node;
        }

        /// <summary>
        /// Initializes a new instance of the XMPValue class that contains the specified DateTime value.  
        /// </summary>
        public XmpValue(DateTime value)
        {
            // DateTime converts implicitly to DateTimeOffset, taking its offset from Kind: zero
            // for Utc, the local offset for Local or Unspecified.
            this._dateTimeOffsetValue = value;
            this._isDateTimeOffset = true;
        }

        /// <summary>
        /// Initializes a new instance of the XMPValue class that contains the specified array value.  
        /// </summary>
        public XmpValue(XmpValue[] array)
        {
            // The array is stored by reference, so later changes the caller makes to it show
            // through this value.
            this._arrayValue = array;
        }

        /// <summary>
        /// Initializes a new instance of the XMPValue class that contains the specified structure value. It is used internally.  
        /// </summary>
        internal XmpValue(XmpField structure)
        {
            this._fieldValue = structure;
        }

        /// <summary>
        /// Initializes a new instance of the XMPValue class that contains the specified field value. It is used internally.  
        /// </summary>
        internal XmpValue(XmpField[] fields)
        {
            this._fieldValues = fields;
        }

        /// <summary>
        /// Initializes a new instance of the XMPValue class that contains the specified named value. It is used internally.  
        /// </summary>
        internal XmpValue(KeyValuePair<string, XmpValue> namedValue)
        {
            this._namedValue = namedValue;
            this._isNamedValue = true;
        }

        /// <summary>
        /// Initializes a new instance of the XMPValue class that contains the specified named values. This constructor is for internal use.  
        /// </summary>
        internal XmpValue(KeyValuePair<string, XmpValue>[] namedValues)
        {
            // If keys repeat, the last pair wins.
            this.ParseNamedValues(namedValues);
        }




        /// <summary>
        /// Creates a new instance of the XMPValue class. This is an internal method used to parse and store values in the XMP metadata.  
        /// </summary>
        internal XmpValue(object value)
        {
            // Strings are only re-encoded here, never parsed, so IsInteger, IsDouble and
            // IsDateTime stay false. A null value or an XmpValue matches no branch and throws
            // ArgumentException. A string[] would also match object[] through array covariance,
            // and both branches give the same result.
            if (value is string)
                this._stringValue = this.ConvertToUtf8(value as string);
            else if (value is int)
            {

                this._intValue = (int)value;
                this._isInteger = true;
            }
            else if (value is double)
            {
                this._doubleValue = (double)value;
                this._isDouble = true;
            }
            else if (value is DateTime)
            {
                this._dateTimeOffsetValue = (DateTime)value;
                this._isDateTimeOffset = true;
            }
            else if (value is DateTimeOffset)
            {
                this._dateTimeOffsetValue = (DateTimeOffset)value;
                this._isDateTimeOffset = true;
            }
            else if (value is XmpField)
                this._fieldValue = (XmpField)value;
            else if (value is XmpField[])
                this._fieldValues = (XmpField[])value;
            else if (value is KeyValuePair<string, XmpValue>)
            {
                this._namedValue = (KeyValuePair<string, XmpValue>)value;
                this._isNamedValue = true;
            }                
            else if (value is KeyValuePair<string, XmpValue>[])
                this.ParseNamedValues((KeyValuePair<string, XmpValue>[])value);

            else if (value is int[])
                this.ParseArray<int>(value as int[]);
            else if (value is string[])
                this.ParseArray<string>(value as string[]);
            else if (value is object[])
                this.ParseArray<object>(value as object[]);
            else if (value is Array)
            {
                // Other arrays, such as double[], convert element by element. An element of an
                // unlisted type, including an XmpValue, throws from the recursive call.
                var array = value as Array;
                this._arrayValue = new XmpValue[array.Length];
                for (int i = 0; i < array.Length; i++)
                {
                    this._arrayValue[i] = new XmpValue(array.GetValue(i));
                }
            }
            else
                throw new ArgumentException("Incorrect type of raw value passed");
        }


        /// <summary>
        /// Parses the value as the other types  
        /// </summary>
        private void ParseStringValue(string value)
        {
            // try as int  
            if (int.TryParse(value, out this._intValue))
                this._isInteger = true;

            // try as double  
            if (double.TryParse(value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out this._doubleValue))
                this._isDouble = true;

            // try as datetime  
            DateTimeOffset offsetValue;
            // Integers parse with the current culture, doubles with the invariant culture allowing
            // any number style. So "1,000" fails as an integer but becomes the double 1000. A
            // failed TryParse still writes 0 to its field. Text that is exactly the round-trip "O"
            // form of its own parse result does not get the date flag.
            if (DateTimeOffset.TryParse(value, CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out offsetValue))
                if (value != offsetValue.ToString("O"))
                {
                    this._dateTimeOffsetValue = offsetValue;
                    this._isDateTimeOffset = true;
                }
        }


        /// <summary>
        /// Converts the specified string value to UTF-8 encoding.  
        /// </summary>
        private string ConvertToUtf8(string value)
        {
            System.Text.StringBuilder sb;
            // A null string throws here.
            var chars = value.ToCharArray();

            sb = new System.Text.StringBuilder(chars.Length);
            foreach (var c in chars)
            {
                // Only characters 127 to 255 are re-mapped. 127 comes back unchanged from
                // ToUtf8Character, so in effect only 128 to 255 change.
                if ((c >= 127) && (c <= 255))
                    sb.Append(ToUtf8Character((byte)c));
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }


        /// <summary>
        /// Converts the specified byte to a UTF-8 character.  
        /// </summary>
        private static char ToUtf8Character(byte b)
        {
            int c = b & 0xFF;

            if (c < 0x80)
                return (char)b;
            // These five byte values become a space. Every other byte from 0x80 up is decoded
            // alone through the code page, and only the first decoded character is kept.
            switch (c)
            {
                case 0x81:
                case 0x8D:
                case 0x8F:
                case 0x90:
                case 0x9D:
                 return ' ';
                default:
                    return System.Text.Encoding.GetEncoding(StringTable.bbaj(1814633492)).GetString(new byte[] { b }, 0, 1)[0];
            }
        }


        /// <summary>
        /// Parses an array of key-value pairs and stores them in a dictionary, where the key is a string and the value is an object of type XMPValue.  
        /// </summary>
        private void ParseNamedValues(KeyValuePair<string, XmpValue>[] namedValues)
        {
            // Replaces any earlier dictionary. A duplicate key keeps the last value, and a null
            // key throws ArgumentNullException.
            this._namedValues = new Dictionary<string, XmpValue>();
            foreach (var value in namedValues)
                this._namedValues[value.Key] = value.Value;            
        }


        /// <summary>
        /// Parses an array of values and creates a new array of type XMPValue, where each element is created from the corresponding element of the input array.  
        /// </summary>
        private void ParseArray<T>(T[] array)
        {
            this._arrayValue = new XmpValue[array.Length];
            for (int i = 0; i < array.Length; i++)
            {
                this._arrayValue[i] = new XmpValue(array[i]);
            }
        }


        /// <summary>
        /// Gets a value indicating whether this XMPValue object is a string.  
        /// </summary>
        public bool IsString => this._stringValue != null;


        /// <summary>
        /// Gets a value indicating whether the XMPValue object is an integer value.  
        /// </summary>
        public bool IsInteger => this._isInteger;


        /// <summary>
        /// Gets a value indicating whether this object is a double value.  
        /// </summary>
        public bool IsDouble => this._isDouble;


        /// <summary>
        /// Gets a value indicating whether the XmpValue object is of type DateTime.  
        /// </summary>
        public bool IsDateTime => this._isDateTimeOffset;


        /// <summary>
        /// Gets a value indicating whether this object is a field. If the object is a field, this property returns true; otherwise, it returns false.  
        /// </summary>
        public bool IsField => this._fieldValue != null;


        /// <summary>
        /// Gets a value indicating whether this is a named value, that is, a value with a name.  
        /// </summary>
        public bool IsNamedValue => this._isNamedValue;


        /// <summary>
        /// Gets a value indicating whether the value is raw your value from object with XmpNode object.  
        /// </summary>
        public bool IsRaw => this._rawValue != null;

        /// <summary>
        /// Gets a Boolean value indicating whether the XmpValue object has named values.  
        /// </summary>
        public bool IsNamedValues => this._namedValues != null;


        /// <summary>
        /// Gets a value indicating whether the XmpValue object is a structure.  
        /// </summary>
        public bool IsStructure => this._fieldValues != null;


        /// <summary>
        /// Gets a value indicating whether the object is an array. If the object is an array, this property will return true; otherwise, it will return false.  
        /// </summary>
        public bool IsArray => this._arrayValue != null;





        /// <summary>
        /// Gets string with value, stored in this XmpValue instance (only if XmpValue instance IsString)  
        /// </summary>
        public string ToStringValue()
        {
            // Null unless this value was built from a string.
            return this._stringValue;
        }


        /// <summary>
        /// Converts the value of this instance to an integer. Use the IsInteger property to determine whether this instance can be successfully converted to an integer.  
        /// </summary>
        public int ToInteger()
        {
            // Returns 0 when IsInteger is false.
            return this._intValue;
        }


        /// <summary>
        /// Converts the string representation of a number to its double-precision floating-point equivalent. Use the IsDouble property to determine whether this instance can be successfully converted to a double.  
        /// </summary>
        public double ToDouble()
        {
            // Returns 0 when IsDouble is false.
            return this._doubleValue;
        }

        /// <summary>
        /// Converts the value of this instance to a DateTime object. Use the IsDateTime property to determine whether this instance can be successfully converted to a DateTime.  
        /// </summary>
        public DateTime ToDateTime()
        {
            // The stored offset is dropped. The instant is shifted to the machine's local time
            // zone and the result has Kind Local.
            return this._dateTimeOffsetValue.LocalDateTime;
        }


        /// <summary>
        /// Converts the value of this instance to a DateTimeOffset object.  
        /// </summary>
        internal DateTimeOffset ToDateTimeOffset()
        {
            return this._dateTimeOffsetValue;
        }


        /// <summary>
        /// Convert array in column   
        /// </summary>
        public XmpValue[] ToArray()
        {
            // Returns the internal array itself, so writing into it changes this value.
            return this._arrayValue;
        }


        /// <summary>
        /// Returns the raw XML node of the XMP value.  
        /// </summary>
        public XmlNode ToRaw()
        {
            return this._rawValue;
        }


        /// <summary>
        /// Converts the XMP value to a structure of XMP fields.  
        /// </summary>
        public XmpField[] ToStructure()
        {
            return this._fieldValues;
        }


        /// <summary>
        /// Convert to XmpField  
        /// </summary>
        public XmpField ToField()
        {
            return this._fieldValue;
        }


        /// <summary>
        /// Converts the value of this instance to a KeyValuePair<string, XmpValue> object.  
        /// </summary>
        public KeyValuePair<string, XmpValue> ToNamedValue()
        {
            return this._namedValue;
        }


        /// <summary>
        /// Converts the internal dictionary of named values to an array of KeyValuePair objects.  
        /// </summary>
        public KeyValuePair<string, XmpValue>[] ToNamedValues()
        {
            // Builds a new array on each call, in the dictionary's enumeration order.
            if (this._namedValues == null)
                return null;
            else
            {
                int i = 0;
                var arr = new KeyValuePair<string, XmpValue>[this._namedValues.Count];
                foreach (var pair in this._namedValues)
                    arr[i++] = pair;
                return arr;
            }
        }


        /// <summary>
        /// Converts the value of this instance to a Dictionary<string, XmpValue> object.  
        /// </summary>
        public Dictionary<string, XmpValue> ToDictionary()
        {
            // Returns the live dictionary, not a copy.
            return this._namedValues;
        }


        /// <summary>
        /// Attempts to convert the value of the current instance to its equivalent string representation.  
        /// </summary>
        internal string ToFormattedText()
        {
            // The check order decides which view wins for a multi-flag string, so "42" formats as
            // an integer. Doubles format with the current culture, so "3.5" can come back as "3,5"
            // under a comma-decimal culture.
            if (this.IsInteger)
                return this._intValue.ToString();
            else if (this.IsDouble)
                return this._doubleValue.ToString();
            else if (this.IsDateTime)
                return this._dateTimeOffsetValue.ToString();
            else if (this.IsStructure)
                return this.ToStructure().ToString();
            else if (this.IsNamedValue)
                return FormatText(this.ToNamedValue());
            else if (this.IsNamedValues)
                return FormatText(this.ToNamedValues());
            else if (this.IsArray)
                return FormatText(this.ToArray());
            else if (this.IsString)
                return this._stringValue;
            else
                return base.ToString();
        }


        /// <summary>
        /// Converts the value of this instance to its equivalent string representation.  
        /// </summary>
        public override string ToString()
        {
            // Uses the same precedence as ToFormattedText. Named values show only the value of the
            // first entry in enumeration order.
            if (this.IsInteger)
                return this._intValue.ToString();
            else if (this.IsDouble)
                return this._doubleValue.ToString(CultureInfo.InvariantCulture);
            else if (this.IsDateTime)
                return AnnotationFactory.gvab(this._dateTimeOffsetValue);
            else if (this.IsStructure)
                return this.ToStructure().ToString();
            else if (this.IsNamedValue)
                return this.ToNamedValue().Value.ToString();
            else if (this.IsNamedValues)
                return this.ToNamedValues().Length > 0 ? this.ToNamedValues()[0].Value.ToString() : String.Empty;
            else if (this.IsArray)
            {
                XmpValue[] arr = this.ToArray();
                // An empty array gives an empty string.
                if (arr.Length != 0)
                {
                    var sb = new System.Text.StringBuilder(arr[0].ToString());
                    for (int i = 1; i < arr.Length; i++)
                    {
                        // The separator goes only between items, so a single item gets none.
                        sb.Append(StringTable.bbaj(1814225913));
                        sb.Append(arr[i].ToString());
                    }
                    return sb.ToString();
                }
                return string.Empty;
            }
            else if (this.IsString)
                return this._stringValue;
            else
                return base.ToString();
        }


        /// <summary>
        /// Formats an array of values as a list of their string representations.  
        /// </summary>
        private string FormatText(XmpValue[] array)
        {
            // Markers wrap the list, and the separator goes only between items. An empty array
            // yields just the two markers. Nested values recurse through ToFormattedText.
            string result = StringTable.bbaj(1815077405);
            for (int i = 0; i < array.Length; i++)
            {
                if (i > 0)
                    result += StringTable.bbaj(1815083368);
                result += array[i].ToFormattedText();
            }
            result += StringTable.bbaj(1815080959);
            return result;
        }


        /// <summary>
        /// Formats an array of named values as a list of their string representations.  
        /// </summary>
        private string FormatText(KeyValuePair<string, XmpValue>[] namedValues)
        {
            string result = StringTable.bbaj(1815077405);
            for (int i = 0; i < namedValues.Length; i++)
            {
                if (i > 0)
                    result += StringTable.bbaj(1815083368);
                result += FormatText(namedValues[i]);
            }
            result += StringTable.bbaj(1815080959);
            return result;
        }


        /// <summary>
        /// Formats a named value as its name followed by its string representation.  
        /// </summary>
        private string FormatText(KeyValuePair<string, XmpValue> namedValue)
        {
            // A null Value throws NullReferenceException.
            return namedValue.Key + StringTable.bbaj(1814554396) + namedValue.Value.ToFormattedText();
        }


        /// <summary>
        /// Formats the current XMPValue object as a string, using the specified format provider.  
        /// </summary>
        public string ToString(IFormatProvider formatProvider)
        {
            // Unlike ToString(), arrays show only their first element here. Strings come back
            // unchanged whatever the provider.
            if (this.IsInteger)
                return Convert.ToString(this._intValue, formatProvider);
            else if (this.IsDouble)
                return Convert.ToString(this._doubleValue, formatProvider);
            else if (this.IsDateTime)
                return Convert.ToString(this._dateTimeOffsetValue, formatProvider);
            else if (this.IsStructure)
                return this.ToStructure().ToString();
            else if (this.IsNamedValue) 
                return this.ToNamedValue().Value.ToString(formatProvider);
            else if (this.IsNamedValues)
                return this.ToNamedValues().Length > 0 ? this.ToNamedValues()[0].Value.ToString(formatProvider) : String.Empty;
            else if (this.IsArray)
                return this.ToArray().Length > 0 ? this.ToArray()[0].ToString(formatProvider) : String.Empty;
            else if (this.IsString)            
                return Convert.ToString(this._stringValue, formatProvider);            
            else
                return base.ToString();
        }


        /// <summary>
        /// Conversion to XMPValue  
        /// </summary>
        public static implicit operator XmpValue(string value) { return new XmpValue(value); }


        /// <summary>
        /// Conversion to XMPValue  
        /// </summary>
        public static implicit operator XmpValue(int value) { return new XmpValue(value); }


        /// <summary>
        /// Conversion to XMPValue  
        /// </summary>
        public static implicit operator XmpValue(double value) { return new XmpValue(value); }


        /// <summary>
        /// Conversion to XMPValue  
        /// </summary>
        public static implicit operator XmpValue(DateTime value) { return new XmpValue(value); }


        /// <summary>
        /// Conversion to array of XMPValues  
        /// </summary>
        public static implicit operator XmpValue(object[] value) { return new XmpValue((object)value); }


        /// <summary>
        /// Conversion from XmpValue to array  
        /// </summary>
        public static explicit operator XmpValue[] (XmpValue value)
        {
            // A null XmpValue gives null rather than throwing.
            if (value == null)
                return null;
            return value.ToArray();
        }


        /// <summary>
        /// Conversion from XmpValue to array  
        /// </summary>
        public static explicit operator object[] (XmpValue value)
        {
            if (value == null)
                return null;
            // Array covariance makes this the same XmpValue[] instance. Storing a non-XmpValue
            // into it throws ArrayTypeMismatchException.
            object[] convertedValue = value.ToArray();
            return convertedValue;
        }


        /// <summary>
        /// Conversion from XmpValue to string  
        /// </summary>
        public static explicit operator string(XmpValue value)
        {
            if (value == null)
                return null;
            return value.ToStringValue();
        }


        /// <summary>
        /// Conversion from XmpValue to KeyValuePair<string, XmpValue>  
        /// </summary>
        public static explicit operator KeyValuePair<string, XmpValue>(XmpValue value)
        {
            // KeyValuePair is a struct and cannot be null, so null input throws here instead of
            // returning null.
            if (value == null)
                throw new ArgumentException("XmpValue with value of null passed");
            return value.ToNamedValue();
        }


        /// <summary>
        /// Conversion from XmpValue to KeyValuePair<string, XmpValue>  
        /// </summary>
        public static explicit operator KeyValuePair<string, XmpValue>[] (XmpValue value)
        {
            if (value == null)
                return null;
            return value.ToNamedValues();
        }
    }
}
