using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

using System.Xml;

namespace DraneZo
{
    /// <summary>
    /// Class for holding the value of a node in a XMP metadata tree. It's a container for all types of values
    /// which could be only leafs of the tree.
    /// </summary>
    public class XmpValue
    {
        /// <summary>
        /// Each kind of value has its own field, and several may be set at once. An Is* check
        /// decides which field a reader uses.
        /// </summary>
        private string svalue;
        private int ivalue;
        private double dvalue;
        private DateTimeOffset dtvalue;
        private XmpField fvalue;
        private KeyValuePair<string, XmpValue> nvalue;
        private XmpField[] svalues;
        private XmpValue[] avalues;
        private Dictionary<string, XmpValue> qvalues;

        private XmlNode rawvalue;

        /// <summary>
        /// Value-type fields cannot show absence by being null, so these flags record whether the
        /// int, double, date or pair field holds a real value.
        /// </summary>
        private bool hasInt = false;
        private bool hasDouble = false;
        private bool hasDateTime = false;
        private bool hasNamedValue = false;

        // Ensure legacy encoding providers (e.g. code page 1252) are available on .NET Core / .NET 5+
        static XmpValue()
        {
            // Code pages such as windows-1252 are not built into .NET Core. Without this
            // registration the GetEncoding call in UnmapUndefinedChar throws.
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
        }

        internal XmpValue(string value, bool privateImplType)
        {
            // Only the stored text is unmapped. Type detection below still runs on the caller's
            // original string.
            this.svalue = privateImplType ? UnmapUndefinedChars(value) : value;
            // A string may get several readings: "42" sets both the integer and the double flag,
            // while "12.5" sets only the double flag.
            ProcessString(value);
        }

        /// <summary>
        /// Create XmpValue instance with the integer value.
        /// </summary>
        /// <param name="value">The integer value.</param>
        public XmpValue(int value)
        {
            this.ivalue = value;
            this.hasInt = true;
        }

        /// <summary>
        /// Create XmpValue instance with the double value.
        /// </summary>
        /// <param name="value">The double value.</param>
        public XmpValue(double value)
        {
            dvalue = value;
            hasDouble = true;
        }

        internal XmpValue(XmlNode value)
        {
            rawvalue = value;
        }

        /// <summary>
        /// Create XmpValue instance with the datetime value.
        /// </summary>
        /// <param name="value">The datetime value.</param>
        public XmpValue(DateTime value)
        {
            // Converting a DateTime to DateTimeOffset uses its Kind, so an Unspecified value is
            // taken as local time.
            this.dtvalue = value;
            this.hasDateTime = true;
        }

        /// <summary>
        /// Create XmpValue instance with an array of XmpValue objects.
        /// </summary>
        /// <param name="array">The array of XmpValue objects.</param>
        public XmpValue(XmpValue[] array)
        {
            // The caller's array is kept by reference, so later changes to it show through this
            // value.
            this.avalues = array;
        }

        internal XmpValue(XmpField value)
        {
            this.fvalue = value;
        }

        internal XmpValue(XmpField[] value)
        {
            this.svalues = value;
        }

        internal XmpValue(KeyValuePair<string, XmpValue> value)
        {
            // The pair is a struct and cannot be tested for null, hence the flag.
            this.nvalue = value;
            this.hasNamedValue = true;
        }

        internal XmpValue(KeyValuePair<string, XmpValue>[] value)
        {
            ProcessQualifiers(value);
        }


        /// <summary>
        /// The implicit string and object[] conversions land here. Unlike the (string, bool)
        /// constructor, a string here is unmapped but never parsed, so it reports no number or
        /// date.
        /// </summary>
        internal XmpValue(object value)
        {
            if (value is string)
            {
                svalue = UnmapUndefinedChars(value as string);
                return;
            }
            if (value is int)
            {
                ivalue = (int)value;
                hasInt = true;
                return;
            }
            if (value is double)
            {
                dvalue = (double)value;
                hasDouble = true;
                return;
            }
            if (value is DateTime)
            {
                dtvalue = (DateTime)value;
                hasDateTime = true;
                return;
            }
            if (value is DateTimeOffset)
            {
                dtvalue = (DateTimeOffset)value;
                hasDateTime = true;
                return;
            }
            if (value is XmpField)
            {
                fvalue = (XmpField)value;
                return;
            }
            // XmpField[] and string[] are also object[] through array covariance, so they must be
            // tested before the object[] branch. Otherwise a field array would become a plain
            // array instead of a structure.
            if (value is XmpField[])
            {
                svalues = (XmpField[])value;
                return;
            }
            if (value is KeyValuePair<string, XmpValue>)
            {
                nvalue = (KeyValuePair<string, XmpValue>)value;
                hasNamedValue = true;
                return;
            }
            if (value is KeyValuePair<string, XmpValue>[])
            {
                ProcessQualifiers((KeyValuePair<string, XmpValue>[])value);
                return;
            }
            // int[] is not an object[], so it needs its own branch or the general Array one.
            if (value is int[])
            {
                ProcessArray<int>(value as int[]);
                return;
            }
            if (value is string[])
            {
                ProcessArray<string>(value as string[]);
                return;
            }
            if (value is object[])
            {
                ProcessArray<object>(value as object[]);
                return;
            }
            if (value is Array)
            {
                // Covers other element types such as double[]. GetValue(int) only works on
                // one-dimensional arrays.
                Array array =value as Array;
                avalues = new XmpValue[array.Length];

                for (int i = 0; i < array.Length; i++)
                {
                    avalues[i] = new XmpValue(array.GetValue(i));
                }
                return;
            }
            // Any other type ends here, including null, so casting a null string to XmpValue
            // throws this exception.
            throw new ArgumentException("Not acceptable value");
        }

        /// <summary>
        /// Process string value and try to determine its type if it is not a string.
        /// </summary>
        /// <param name="sv"></param>
        private void ProcessString(string sv)
        {
            // No culture is given, so integers parse with the current culture while doubles use
            // the invariant one. A failed TryParse leaves the field at zero with its flag false.
            if (int.TryParse(sv, out ivalue))
                hasInt = true;
            if (double.TryParse(sv, NumberStyles.Any, CultureInfo.InvariantCulture, out dvalue))
                hasDouble = true;
            DateTimeOffset parsed;
            // A bare year-month-day string that equals the yyyy-MM-dd form of its own parse result
            // stays a string only and is not flagged as a date. Strings with a time part or
            // another layout are flagged.
            if (DateTimeOffset.TryParse(sv, System.Globalization.CultureInfo.InvariantCulture, DateTimeStyles.None, out parsed) && !string.Equals(sv, parsed.ToString("yyyy-MM-dd")))
            {
                dtvalue = parsed;
                hasDateTime = true;
            }
        }

        /// <summary>
        /// Characters 127 to 255 are read as single windows-1252 bytes and replaced by the
        /// character that byte stands for. All others are copied unchanged. A null value throws at
        /// ToCharArray.
        /// </summary>
        private static string UnmapUndefinedChars(string value)
        {
            StringBuilder sb = null;
            char[] srcChars = value.ToCharArray();
            StringBuilder sb0 = new StringBuilder(srcChars.Length);
            sb = sb0;

            foreach (char ch in srcChars)
            {
                if (ch < 127 || ch > 255)
                    sb.Append(ch);
                else
                    sb.Append(UnmapUndefinedChar((byte)ch));
            }

            return sb.ToString();
        }

        private static char UnmapUndefinedChar(byte ch)
        {
            int chi = (int)ch & 0xFF;
            if (chi < 0x80)
                return (char)ch;
            switch (chi)
            {
                // These five bytes have no windows-1252 character, so they become a space.
                case 0x81:
                case 0x8D:
                case 0x8F:
                case 0x90:
                case 0x9D:
                    return (char)0x20;

            }

            // For example, byte 0x80 becomes U+20AC, the euro sign.
            return System.Text.Encoding.GetEncoding("windows-1252").GetString(new byte[] { ch }, 0, 1)[0];
        }

        private void ProcessQualifiers(KeyValuePair<string, XmpValue>[] qualifiers)
        {
            // A later duplicate key overwrites an earlier one, and a null key throws from the
            // dictionary indexer. ToNamedValues returns pairs in dictionary enumeration order.
            qvalues = new Dictionary<string, XmpValue>();
            foreach (KeyValuePair<string, XmpValue> qualifier in qualifiers)
            {
                qvalues[qualifier.Key] = qualifier.Value;
            }
        }

        private void ProcessArray<T>(T[] array)
        {
            avalues = new XmpValue[array.Length];
            for (int i = 0; i < array.Length; i++)
            {
                // T is unconstrained, so each element goes through the object constructor and its
                // type checks.
                avalues[i] = new XmpValue(array[i]);
            }
        }

        /// <summary>
        /// Gets value indicates whether the underlying instance holds a string value.
        /// </summary>
        public bool IsString => svalue != null;

        /// <summary>
        /// Gets value indicates whether the underlying instance holds an integer value.
        /// </summary>
        public bool IsInteger => hasInt;

        /// <summary>
        /// Gets value indicates whether the underlying instance holds a double value.
        /// </summary>
        public bool IsDouble => hasDouble;

        /// <summary>
        /// Gets value indicates whether the underlying instance holds a datetime value.
        /// </summary>
        public bool IsDateTime => hasDateTime;

        /// <summary>
        /// Gets value indicates whether the underlying instance holds a field value.
        /// </summary>
        public bool IsField => fvalue != null;

        /// <summary>
        /// Gets value indicates whether the underlying instance holds a named value.
        /// </summary>
        public bool IsNamedValue => hasNamedValue;

        public bool IsRaw => rawvalue != null;

        /// <summary>
        /// Gets value indicates whether the underlying instance holds an array of named values.
        /// </summary>
        public bool IsNamedValues => qvalues != null;

        /// <summary>
        /// Gets value indicates whether the underlying instance holds a structure of values.
        /// </summary>
        public bool IsStructure => svalues != null;

        /// <summary>
        /// Gets value indicates whether the underlying instance holds an array of values.
        /// </summary>
        public bool IsArray => avalues!= null;

        /// <summary>
        /// Converts value to string.
        /// </summary>
        /// <returns></returns>
        public string ToStringValue() => svalue;

        /// <summary>
        /// Converts value to int.
        /// </summary>
        /// <returns></returns>
        public int ToInteger() => ivalue;

        /// <summary>
        /// Converts value to double.
        /// </summary>
        /// <returns></returns>
        public double ToDouble() => dvalue;

        /// <summary>
        /// Converts value to DateTime.
        /// </summary>
        /// <returns></returns>
        public DateTime ToDateTime() => dtvalue.LocalDateTime;

        /// <summary>
        /// Keeps the original offset, whereas ToDateTime converts to local time.
        /// </summary>
        internal DateTimeOffset GetDateTimeOffset() => dtvalue;


        /// <summary>
        /// Converts value to array.
        /// </summary>
        /// <returns></returns>
        public XmpValue[] ToArray() => avalues;

        /// <summary>
        /// Converts value to raw XML node.
        /// </summary>
        /// <returns></returns>
        public XmlNode ToRaw() => rawvalue;

        /// <summary>
        /// Converts value to array of named fields.
        /// </summary>
        /// <returns></returns>
        public XmpField[] ToStructure() => svalues;

        /// <summary>
        /// Converts value to named field.
        /// </summary>
        /// <returns></returns>
        public XmpField ToField() => fvalue;

        /// <summary>
        /// Converts value to named value (qualifier, name) pair.
        /// </summary>
        /// <returns></returns>
        public KeyValuePair<string, XmpValue> ToNamedValue() => nvalue;

        /// <summary>
        /// Converts value to (qualifier, name) dictionary.
        /// </summary>
        /// <returns></returns>
        public KeyValuePair<string, XmpValue>[] ToNamedValues()
        {
            // Null means no qualifiers were given. An empty input array yields an empty result
            // instead.
            if (qvalues == null)
            { 
                return null;
            }

            int i = 0;
            KeyValuePair<string, XmpValue> [] res = new KeyValuePair<string, XmpValue>[qvalues.Count];
            foreach (KeyValuePair<string, XmpValue> pair in qvalues)
            {
                res[i++] = pair;
            }

            return res;
        }

        /// <summary>
        /// Converts value to (qualifier, name) dictionary.
        /// </summary>
        /// <returns></returns>
        public Dictionary<string,XmpValue> ToDictionary() => qvalues;

        /// <summary>
        /// Uses the same priority as ToString, but qualifiers and arrays render in braces with "; "
        /// separators and keys, e.g. "{a: 1; b: 2}". The integer check comes first, so a parsed
        /// "42" shows as 42.
        /// </summary>
        internal string ToDisplayString()
        {
            if (IsInteger)
                return ivalue.ToString();
            // When the value came from text, that text is returned as given, so "1.50" stays
            // "1.50" rather than becoming "1.5".
            if (IsDouble)
                return string.IsNullOrEmpty(svalue)? dvalue.ToString(CultureInfo.InvariantCulture): svalue;
            if (IsDateTime)
                return dtvalue.ToString();
            if (IsStructure)
                return ToStructure().ToString();

            if (IsNamedValue)
                return GetString(ToNamedValue());
            if (IsNamedValues)
                return GetString(ToNamedValues());

            if (IsArray)
                return GetString(ToArray());

            if (IsString)
                return svalue;

            // ? this can return just Object's type name
            return base.ToString();

        }
        /// <summary>
        /// Converter to a string. It makes its best effort to convert
        /// complex values to strings in a generic way.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            if (IsInteger)
                return ivalue.ToString();
            if (IsDouble)
                return string.IsNullOrEmpty(svalue) ? dvalue.ToString(CultureInfo.InvariantCulture) : svalue;
            if (IsDateTime)
                return DoubleComparer.ConvertToUtcDateTimeString(dtvalue);
            if (IsStructure)
                return ToStructure().ToString();

            if (IsNamedValue)
                return ToNamedValue().Value.ToString();
            // Only the first qualifier's value is used. An empty set yields an empty string.
            if (IsNamedValues)
            { 
                var qv = ToNamedValues();
                return qv.Length == 0 ? string.Empty : qv[0].Value.ToString();
            }

            // Elements are joined with ", ", so a nested array [1, [2, 3]] gives "1, 2, 3".
            if (IsArray)
            {
                XmpValue[] val = ToArray();
                if (val.Length == 0)
                    return string.Empty;
                StringBuilder sb = new StringBuilder(val[0].ToString());
                for (int i = 1; i < val.Length; i++)
                { 
                    sb.Append(", ");
                    sb.Append(val[i].ToString());
                }

                return sb.ToString();
            }

            if (IsString)
                return svalue;

            // ? this can return just Object's type name
            return base.ToString();
        }

        private string GetString(XmpValue[] values)
        {
            string res = "{";
            for (int i = 0; i < values.Length; i++)
            {
                if (i > 0)
                {
                    res += "; ";
                }

                res += values[i].ToDisplayString();
            }

            res += "}";
            return res;
        }
        private string GetString(KeyValuePair<string, XmpValue>[] values)
        {
            string res = "{";
            for (int i = 0; i < values.Length; i++)
            {
                if (i > 0)
                {
                    res += "; ";
                }

                res += GetString(values[i]);
            }

            res += "}";
            return res;
        }
        private string GetString(KeyValuePair<string, XmpValue> value)
        {
            return value.Key + ": " + value.Value.ToDisplayString();
        }

        /// <summary>
        /// Converter to a string with specific format provider. This converter
        /// ignores all castings to specific types and makes string conversions
        /// based on a string value or passes conversion to an underlying
        /// value implicitly.
        /// </summary>
        /// <param name="formatProvider">The converter format provider.</param>
        /// <returns></returns>
        public string ToString(IFormatProvider formatProvider)
        {
            // Checks run in the same order as ToString, but numbers and dates follow the given
            // provider and any original text is ignored.
            if (IsInteger)
                return Convert.ToString(ivalue, formatProvider);
            if (IsDouble)
                return Convert.ToString(dvalue, formatProvider);
            if (IsDateTime)
                return Convert.ToString(dtvalue, formatProvider);
            if (IsStructure)
                return ToStructure().ToString();
            if (IsNamedValue)
                return ToNamedValue().Value.ToString(formatProvider);
            if (IsNamedValues)
                return ToNamedValues().Length == 0 ? string.Empty : ToNamedValues()[0].Value.ToString(formatProvider);
            if (IsArray)
                return ToArray().Length == 0 ? string.Empty : ToArray()[0].ToString(formatProvider);
            if (IsString)
                return Convert.ToString(svalue, formatProvider);

            // ? this can return just Object's type name
            return base.ToString();
        }

        /// <summary>
        /// Gets the XmpValue object by casting from an instance of a string.
        /// </summary>
        /// <param name="value">The source string instance.</param>
        /// <returns></returns>
        public static implicit operator XmpValue(string value) => new XmpValue(value);

        /// <summary>
        /// Gets the XmpValue object by casting from an integer number.
        /// </summary>
        /// <param name="value">The source integer number.</param>
        /// <returns></returns>
        public static implicit operator XmpValue(int value) => new XmpValue(value);

        /// <summary>
        /// Gets the XmpValue object by casting from a double number.
        /// </summary>
        /// <param name="value">The source double number.</param>
        /// <returns></returns>
        public static implicit operator XmpValue(double value) => new XmpValue(value);

        /// <summary>
        /// Gets the XmpValue object by casting from a datetime instance.
        /// </summary>
        /// <param name="value">The source datetime instance.</param>
        /// <returns></returns>
        public static implicit operator XmpValue(DateTime value) => new XmpValue(value);

        /// <summary>
        /// Gets the XmpValue object by casting from an array of objects.
        /// </summary>
        /// <param name="value">The source array of objects.</param>
        /// <returns></returns>
        public static implicit operator XmpValue(object[] value) => new XmpValue(value);


        /// <summary>
        /// Gets the array of XmpValue objects by explicic casting from an XmpValue wrapper.
        /// </summary>
        /// <param name="value">The source XmpValue instance.</param>
        /// <returns></returns>
        public static explicit operator XmpValue[] (XmpValue value) => value?.ToArray();


        /// <summary>
        /// Gets the array of objects by explicic casting from an XmpValue wrapper.
        /// </summary>
        /// <param name="value">The source XmpValue instance.</param>
        /// <returns></returns>
        public static explicit operator object[] (XmpValue value)
        { 
            if (value == null)
                return null;
            // Returns the XmpValue[] itself through array covariance. Storing a non-XmpValue
            // element into the result throws ArrayTypeMismatchException.
            var array = value.ToArray();
            return array;
        }

        /// <summary>
        /// Gets the string instance by explicit casting from an XmpValue wrapper.
        /// </summary>
        /// <param name="value">The source XmpValue instance.</param>
        /// <returns></returns>
        public static explicit operator string (XmpValue value) => value?.ToStringValue();


        /// <summary>
        /// Gets the KeyValuePair instance by explicit casting from an XmpValue wrapper.
        /// </summary>
        /// <param name="value">The source XmpValue instance.</param>
        /// <returns></returns>
        public static explicit operator KeyValuePair<string, XmpValue>(XmpValue value)
        { 
            // A KeyValuePair is a struct with no null form, so null input throws here instead.
            if (value == null)
            {
                throw new ArgumentException("Null provided"); // for nullable pair
            }
            return value.ToNamedValue();
        }

        /// <summary>
        /// Gets Dictionary of string - XmpValue pairs by explicit casting from an XmpValue wrapper.
        /// </summary>
        /// <param name="value">The source XmpValue instance.</param>
        /// <returns></returns>
        public static explicit operator KeyValuePair<string, XmpValue>[](XmpValue value) => value?.ToNamedValues();

    }
}
