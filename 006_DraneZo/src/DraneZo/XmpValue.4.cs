namespace DraneZo
{
    public class XmpValue
    {
        private string myData;
        private int myIntegerData;
        private double myDoubleData;
        private System.DateTimeOffset myDateTimeData;
        private XmpField myFieldData;
        private System.Collections.Generic.KeyValuePair<string, XmpValue> myNamedValue;
        private XmpField[] myStructure;
        private XmpValue[] myArray;
        private System.Collections.Generic.Dictionary<string, XmpValue> myNamedValues;
        private System.Xml.XmlNode myRaw;
        private bool myIsNumber;
        private bool IsDoubleValueSetByUser;
        private bool myIsDateTime;
        private bool myIsNamedValue;
        /// <summary>
        /// Builds a value from text. When isUnicode is set, only the stored text is remapped; the
        /// integer, double and date tests below still see the original argument.
        /// </summary>
        internal XmpValue(string value, bool isUnicode) 
        { 
            this.myData = isUnicode ? InternalEncodeLegacyBytesToUnicodeChars(value) : value; 
            // Flags are not exclusive. "5" sets the string, integer and double flags at once, so
            // ToString reports it through the integer branch.
            ParseForExtendedTypes(value); 
        }

        public XmpValue(int value) { this.myIntegerData = value; this.myIsNumber = true; }

        public XmpValue(double value) { this.myDoubleData = value; this.IsDoubleValueSetByUser = true; }

        internal XmpValue(System.Xml.XmlNode value) { this.myRaw = value; }

        public XmpValue(System.DateTime value) { this.myDateTimeData = value; this.myIsDateTime = true; }

        public XmpValue(XmpValue[] array) { this.myArray = array; }

        internal XmpValue(XmpField value) { this.myFieldData = value; }

        internal XmpValue(XmpField[] value) { this.myStructure = value; }

        internal XmpValue(System.Collections.Generic.KeyValuePair<string, XmpValue> value) { this.myNamedValue = value; this.myIsNamedValue = true; }

        internal XmpValue(System.Collections.Generic.KeyValuePair<string, XmpValue>[] value) { this.InternalSetNamedValues(value); }

        /// <summary>
        /// Strings taken here are remapped but not tested as numbers or dates, unlike the (string,
        /// bool) constructor. A null value matches no test and throws ArgumentException.
        /// </summary>
        internal XmpValue(object value)
        {
            if (value is string) { myData = InternalEncodeLegacyBytesToUnicodeChars(value as string); return; }
            if (value is int) { myIntegerData = (int)value; myIsNumber = true; return; }
            if (value is double) { myDoubleData = (double)value; IsDoubleValueSetByUser = true; return; }
            // The DateTime converts to DateTimeOffset by its Kind; Unspecified is treated as local
            // time.
            if (value is System.DateTime) { myDateTimeData = (System.DateTime)value; myIsDateTime = true; return; }
            if (value is System.DateTimeOffset) { myDateTimeData = (System.DateTimeOffset)value; myIsDateTime = true; return; }
            if (value is XmpField) { myFieldData = (XmpField)value; return; }
            if (value is XmpField[]) { myStructure = (XmpField[])value; return; }
            if (value is System.Collections.Generic.KeyValuePair<string, XmpValue>) { myNamedValue = (System.Collections.Generic.KeyValuePair<string, XmpValue>)value; myIsNamedValue = true; return; }
            if (value is System.Collections.Generic.KeyValuePair<string, XmpValue>[]) { InternalSetNamedValues((System.Collections.Generic.KeyValuePair<string, XmpValue>[])value); return; }
            if (value is int[]) { InternalSetArrayValue(value as int[]); return; }
            if (value is string[]) { InternalSetArrayValue(value as string[]); return; }
            if (value is object[]) { InternalSetArrayValue(value as object[]); return; }
            // Other element types, such as double[] or DateTime[], are boxed one by one and come
            // back through this constructor, so nested arrays nest. GetValue(int) works only on
            // one-dimensional arrays and throws for higher ranks.
            if (value is System.Array)
            {
                System.Array array = value as System.Array;
                myArray = new XmpValue[array.Length];
                for (int i = 0; i < array.Length; i++) { myArray[i] = new XmpValue(array.GetValue(i)); }

                return;
            }
            throw new System.ArgumentException("Unsupported type");
        }

        private void ParseForExtendedTypes(string value)
        {
            int intValue;
            // Integer
            if (int.TryParse(value, out intValue)) { this.myIntegerData = intValue; this.myIsNumber = true; }
            // Double
            double doubleValue;
            // NumberStyles.Any accepts thousands separators, exponents and currency symbols. So
            // "1,000" or "1e3" becomes a double while the integer parse above rejects it, and
            // ToString then returns the original text.
            if (double.TryParse(value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out doubleValue))
            {
                this.myDoubleData = doubleValue;
                this.IsDoubleValueSetByUser = true;
            }

            System.DateTimeOffset dateTimeValue;
            // A text that already equals the parsed value's round-trip ("o") form is not flagged
            // as a date. Any other text that DateTimeOffset accepts under the invariant culture is
            // flagged, and text with no offset is read as local time.
            if (System.DateTimeOffset.TryParse(value, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dateTimeValue) && value != dateTimeValue.ToString("o"))
            {
                this.myDateTimeData = dateTimeValue;
                this.myIsDateTime = true;
            }
        }

        private static string InternalEncodeLegacyBytesToUnicodeChars(string sourceString)
        {
            System.Text.StringBuilder result = null;
            char[] sourceChars = sourceString.ToCharArray();
            System.Text.StringBuilder potentialResult = new System.Text.StringBuilder(sourceChars.Length);
            result = potentialResult;
            foreach (char chr in sourceChars)
            {
                // Only chars 127 to 255 are remapped; all others, including chars above 255, are
                // copied as they are. A null source throws at ToCharArray, and an empty one
                // returns an empty string.
                if (chr >= 127 && chr <= 255)
                    result.Append(InternalConvertLegacyByte((byte)chr));
                else
                    result.Append(chr);
            }
            return result.ToString();
        }

        private static char InternalConvertLegacyByte(byte legacyByte)
        {
            int legacyInt = legacyByte & 0xFF;
            // Values below 128 pass through unchanged; 127 is the only such value the caller
            // sends.
            if (legacyInt < 128)
                return (char)legacyByte;
            else if (legacyInt == 129 || legacyInt == 141 || legacyInt == 143 || legacyInt == 144 || legacyInt == 157)
                return ' ';
            else
                return System.Text.Encoding.GetEncoding(1252).GetString(System.BitConverter.GetBytes(legacyByte), 0, 1)[0];
        }

        /// <summary>
        /// A later pair with the same key replaces an earlier one. A null key throws
        /// ArgumentNullException, and an empty array gives an empty dictionary.
        /// </summary>
        private void InternalSetNamedValues(System.Collections.Generic.KeyValuePair<string, XmpValue>[] value)
        {
            this.myNamedValues = new System.Collections.Generic.Dictionary<string, XmpValue>();
            foreach (System.Collections.Generic.KeyValuePair<string, XmpValue> pair in value) { this.myNamedValues[pair.Key] = pair.Value; }
        }

        /// <summary>
        /// T is unconstrained, so each element binds to the object constructor; a null element
        /// therefore throws ArgumentException.
        /// </summary>
        private void InternalSetArrayValue<T>(T[] array)
        {
            this.myArray = new XmpValue[array.Length];
            for (int i = 0; i < array.Length; i++) { this.myArray[i] = new XmpValue(array[i]); }
        }
        /// <summary>
        /// Gets a value indicating whether this instance is string.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is string; otherwise, <c>false</c>.
        /// </value>
        public bool IsString { get { return this.myData != null; } }

        /// <summary>
        /// Gets a value indicating whether this instance is integer.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is integer; otherwise, <c>false</c>.
        /// </value>
        public bool IsInteger { get { return myIsNumber; } }

        /// <summary>
        /// Gets a value indicating whether this instance is double.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is double; otherwise, <c>false</c>.
        /// </value>
        public bool IsDouble { get { return this.IsDoubleValueSetByUser; } }

        /// <summary>
        /// Gets a value indicating whether this instance is date time.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is date time; otherwise, <c>false</c>.
        /// </value>
        public bool IsDateTime { get { return this.myIsDateTime; } }

        /// <summary>
        /// Gets a value indicating whether this instance is field.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is field; otherwise, <c>false</c>.
        /// </value>
        public bool IsField { get { return this.myFieldData != null; } }

        /// <summary>
        /// Gets a value indicating whether this instance is named value.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is named value; otherwise, <c>false</c>.
        /// </value>
        public bool IsNamedValue { get { return myIsNamedValue; } }

        /// <summary>
        /// Set only by the XmlNode constructor; ToString and ToFlatString never test it.
        /// </summary>
        public bool IsRaw { get { return this.myRaw != null; } }

        /// <summary>
        /// Gets a value indicating whether this instance is named values.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is named values; otherwise, <c>false</c>.
        /// </value>
        public bool IsNamedValues { get { return this.myNamedValues != null; } }

        /// <summary>
        /// Gets a value indicating whether this instance is structure.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is structure; otherwise, <c>false</c>.
        /// </value>
        public bool IsStructure { get { return this.myStructure != null; } }

        /// <summary>
        /// Gets a value indicating whether this instance is array.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is array; otherwise, <c>false</c>.
        /// </value>
        public bool IsArray { get { return this.myArray != null; } }

        /// <summary>
        /// Gets value of current instance which is string in case currenct instance is a string type.
        /// </summary>
        /// <returns></returns>
        public string ToStringValue() { return this.myData; }

        /// <summary>
        /// Gets value of current instance which is int in case currenct instance is an int type.
        /// </summary>
        /// <returns></returns>
        public int ToInteger() { return this.myIntegerData; }

        /// <summary>
        /// Gets value of current instance which is double in case currenct instance is a double type.
        /// </summary>
        /// <returns></returns>
        public double ToDouble() { return this.myDoubleData; }

        /// <summary>
        /// Gets value of current instance which is DateTime in case currenct instance is a DateTime type.
        /// </summary>
        /// <returns></returns>
        public System.DateTime ToDateTime() { return this.myDateTimeData.LocalDateTime; }

        /// <summary>
        /// Unlike ToDateTime, which converts to local time and drops the offset, this returns the
        /// stored offset as it is.
        /// </summary>
        internal System.DateTimeOffset GetDateTimeOffset() { return this.myDateTimeData; }
        /// <summary>
        /// Gets value of current instance which is XmpValue[] in case currenct instance is an XmpValue[] type.
        /// </summary>
        /// <returns></returns>
        public XmpValue[] ToArray() { return this.myArray; }

        /// <summary>
        /// Gets value of current instance which is XmlNode in case currenct instance is a raw type.
        /// </summary>
        /// <returns></returns>
        public System.Xml.XmlNode ToRaw() { return this.myRaw; }

        /// <summary>
        /// Gets value of current instance which is XmpField[] in case currenct instance is an XmpField[] type.
        /// </summary>
        /// <returns></returns>
        public XmpField[] ToStructure() { return this.myStructure; }

        /// <summary>
        /// Gets value of current instance which is XmpField in case currenct instance is an XmpField type.
        /// </summary>
        /// <returns></returns>
        public XmpField ToField() { return this.myFieldData; }

        /// <summary>
        /// Gets value of current instance which is a named value in case currenct instance is a named value type.
        /// </summary>
        /// <returns></returns>
        public System.Collections.Generic.KeyValuePair<string, XmpValue> ToNamedValue() { return this.myNamedValue; }

        /// <summary>
        /// Builds a new array on every call, in the dictionary's enumeration order. The pairs share
        /// their XmpValue instances with the dictionary. Returns null when no named values are set
        /// and an empty array for an empty dictionary.
        /// </summary>
        public System.Collections.Generic.KeyValuePair<string, XmpValue>[] ToNamedValues()
        {
            if (myNamedValues == null)
                return null;
            int i = 0;
            System.Collections.Generic.KeyValuePair<string, XmpValue>[] result = new System.Collections.Generic.KeyValuePair<string, XmpValue>[myNamedValues.Count];
            foreach (System.Collections.Generic.KeyValuePair<string, XmpValue> value in myNamedValues)
                result[i++] = value;
            return result;
        }
        /// <summary>
        /// Gets value of current instance which is a dictionary of named values in case currenct instance is a named values type.
        /// </summary>
        /// <returns></returns>
        public System.Collections.Generic.Dictionary<string, XmpValue> ToDictionary() { return this.myNamedValues; }

        /// <summary>
        /// Unlike ToString, nested kinds are written in braces. An array of 1 and "x" gives "{ 1 ,
        /// x }", named values a=1 and b=2 give "{ a:1 , b:2 }", and dates use the current culture's
        /// format.
        /// </summary>
        internal string ToFlatString()
        {
            if (IsInteger)
                return ToInteger().ToString();
            if (IsDouble)
                return string.IsNullOrEmpty(myData) ? myDoubleData.ToString(System.Globalization.CultureInfo.InvariantCulture) : myData;
            if (IsDateTime)
                return myDateTimeData.ToString();
            if (IsStructure)
                return ToStructure().ToString();
            if (IsNamedValue)
                return InternalToStringValue(ToNamedValue());
            if (IsNamedValues)
                return InternalToStringValue(ToNamedValues());
            if (IsArray)
                return InternalToStringValue(ToArray());
            if (IsString)
                return myData;
            return base.ToString();
        }

        /// <summary>
        /// Test order decides the kind, since one value can carry several flags. Integer wins over
        /// double, and both win over the plain string.
        /// </summary>
        public override string ToString()
        {
            if (IsInteger)
                return myIntegerData.ToString();
            if (IsDouble)
                return string.IsNullOrEmpty(myData) ? myDoubleData.ToString(System.Globalization.CultureInfo.InvariantCulture) : myData;
            if (IsDateTime)
                return StreamUtil.ToPdfString(this.myDateTimeData);
            if (IsStructure)
                return ToStructure().ToString();
            if (IsNamedValue)
                return this.ToNamedValue().Value.ToString();
            if (IsNamedValues)
            {
                // Only the first entry's value, in enumeration order, is written; the rest are
                // left out.
                if (ToNamedValues().Length != 0)
                    return ToNamedValues()[0].Value.ToString();
                return string.Empty;
            }
            if (IsArray)
            {
                XmpValue[] array = this.ToArray();
                if (array.Length != 0)
                {
                    System.Text.StringBuilder result = new System.Text.StringBuilder(array[0].ToString());
                    // Elements are joined with ", ", so values 1, "a" and 2.5 give "1, a, 2.5".
                    for (int i = 1; i < array.Length; i++) { result.Append(", "); result.Append(array[i].ToString()); }

                    return result.ToString();
                }
                return string.Empty;
            }
            if (IsString)
                return myData;
            // Raw values and values with no kind set reach this line and give the type's full
            // name.
            return base.ToString();
        }

        /// <summary>
        /// An empty array gives "{  }", with two spaces between the braces.
        /// </summary>
        private string InternalToStringValue(XmpValue[] dictArray)
        {
            string result = "{ ";
            for (int i = 0; i < dictArray.Length; i++)
            {
                if (i > 0)
                    result += " , ";
                result += dictArray[i].ToFlatString();
            }
            result += " }";
            return result;
        }

        private string InternalToStringValue(System.Collections.Generic.KeyValuePair<string, XmpValue>[] dictArray)
        {
            string result = "{ ";
            for (int i = 0; i < dictArray.Length; i++)
            {
                if (i > 0)
                    result += " , ";
                result += InternalToStringValue(dictArray[i]);
            }
            result += " }";
            return result;
        }

        /// <summary>
        /// Written as key, colon and flat value with no spaces, e.g. "a:1".
        /// </summary>
        private string InternalToStringValue(System.Collections.Generic.KeyValuePair<string, XmpValue> dictValueObject) { return dictValueObject.Key + ":" + dictValueObject.Value.ToFlatString(); }

        /// <summary>
        /// Arrays and named values give only their first element here, unlike ToString(), which
        /// joins the whole array. Structures ignore the provider.
        /// </summary>
        public string ToString(System.IFormatProvider formatProvider)
        {
            if (IsInteger)
                return System.Convert.ToString(myIntegerData, formatProvider);
            if (IsDouble)
                return System.Convert.ToString(myDoubleData, formatProvider);
            if (IsDateTime)
                return System.Convert.ToString(myDateTimeData, formatProvider);
            if (IsStructure)
                return ToStructure().ToString();
            if (IsNamedValue)
                return ToNamedValue().Value.ToString(formatProvider);
            if (IsNamedValues)
                return ToNamedValues().Length != 0 ? ToNamedValues()[0].Value.ToString(formatProvider) : string.Empty;
            if (IsArray)
                return ToArray().Length != 0 ? ToArray()[0].ToString(formatProvider) : string.Empty;
            if (IsString)
                return System.Convert.ToString(myData, formatProvider);
            return base.ToString();
        }

        public static implicit operator XmpValue(string value) { var typedValue = value; return new XmpValue(typedValue); }

        public static implicit operator XmpValue(int value) { var typedValue = value; return new XmpValue(typedValue); }

        public static implicit operator XmpValue(double value) { var typedValue = value; return new XmpValue(typedValue); }

        public static implicit operator XmpValue(System.DateTime value) { var typedValue = value; return new XmpValue(typedValue); }

        /// <summary>
        /// Each element goes through the object constructor, so unsupported or null elements throw
        /// ArgumentException.
        /// </summary>
        public static implicit operator XmpValue(object[] value) { var typedValue = value; return new XmpValue(typedValue); }

        /// <summary>
        /// Returns the stored array itself, not a copy, so changes to it show in this value.
        /// </summary>
        public static explicit operator XmpValue[](XmpValue value)
        {
            if (value == null)
                return null;
            return value.ToArray();
        }

        /// <summary>
        /// The result is the stored XmpValue[] seen through array covariance. Storing anything
        /// other than an XmpValue in it throws ArrayTypeMismatchException.
        /// </summary>
        public static explicit operator object[](XmpValue value)
        {
            if (value == null)
                return null;
            object[] result = value.ToArray();
            return result;
        }

        /// <summary>
        /// Gives only the stored text; values built from numbers, dates or arrays return null.
        /// </summary>
        public static explicit operator string(XmpValue value)
        {
            if (value == null)
                return null;
            return value.ToStringValue();
        }

        /// <summary>
        /// KeyValuePair is a struct and cannot be null, so a null source throws instead of
        /// returning null as the other operators do.
        /// </summary>
        public static explicit operator System.Collections.Generic.KeyValuePair<string, XmpValue>(XmpValue value)
        {
            if (value == null)
                throw new System.ArgumentException("Value can't be null");
            return value.ToNamedValue();
        }

        public static explicit operator System.Collections.Generic.KeyValuePair<string, XmpValue>[](XmpValue value)
        {
            if (value == null)
                return null;
            return value.ToNamedValues();
        }
    }
}
