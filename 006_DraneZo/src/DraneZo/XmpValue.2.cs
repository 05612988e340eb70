/*
 * Wraps one XMP value of one of several kinds: text, integer, double, date with offset, field,
 * structure of fields, array, single named pair, dictionary of named pairs, or raw XML node. Each
 * constructor fills one payload. Value-type payloads also set a flag, while reference payloads
 * show they are present by being non-null, and the Is properties read those markers. The text
 * constructor can set several flags at once by parsing the text, and the object constructor picks
 * a kind from the runtime type, recursing for arrays. The To methods return the stored payload
 * unconverted, and the three string renderings test the kinds in the same fixed order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;

namespace DraneZo {
    public class XmpValue {
        /// <summary>
        /// Reference payloads: a non-null field marks that kind as present, so each constructor
        /// leaves the others null.
        /// </summary>
        private string stringValue;
        private int integerValue;
        private double doubleValue;
        private DateTimeOffset dateTimeValue;
        private XmpField fieldValue;
        private KeyValuePair<string, XmpValue> namedValue;
        private XmpField[] structureValue;
        private XmpValue[] arrayValue;
        private Dictionary<string, XmpValue> namedValues;
        private XmlNode rawValue;
        /// <summary>
        /// The value-type payloads default to zero values that cannot show absence, so these flags
        /// record which of them were actually set.
        /// </summary>
        private bool isInteger;
        private bool isDouble;
        private bool isDateTime;
        private bool isNamedValue;

        /// <summary>
        /// The text is kept, optionally decoded, while the undecoded text is parsed, so one value
        /// can be several kinds at once; "42" gives IsString, IsInteger with 42 and IsDouble with
        /// 42.0.
        /// </summary>
        internal XmpValue(string text, bool decode) {
            this.stringValue = decode ? DecodeExtendedChars(text) : text;
            this.ParseTypes(text);
        }

        public XmpValue(int value) {
            this.integerValue = value;
            this.isInteger = true;
        }

        public XmpValue(double value) {
            this.doubleValue = value;
            this.isDouble = true;
        }

        internal XmpValue(XmlNode node) {
            this.rawValue = node;
        }

        /// <summary>
        /// The DateTime converts implicitly to DateTimeOffset, taking the local offset unless its
        /// Kind is Utc.
        /// </summary>
        public XmpValue(DateTime value) {
            this.dateTimeValue = value;
            this.isDateTime = true;
        }

        public XmpValue(XmpValue[] array) {
            this.arrayValue = array;
        }

        internal XmpValue(XmpField field) {
            this.fieldValue = field;
        }

        internal XmpValue(XmpField[] fields) {
            this.structureValue = fields;
        }

        internal XmpValue(KeyValuePair<string, XmpValue> pair) {
            this.namedValue = pair;
            this.isNamedValue = true;
        }

        internal XmpValue(KeyValuePair<string, XmpValue>[] pairs) {
            this.SetNamedValues(pairs);
        }

        /// <summary>
        /// A string is decoded but not parsed here, so unlike the text constructor it sets no
        /// integer, double or date flag. A null value matches no test and reaches the
        /// ArgumentException at the end, as does any unsupported type.
        /// </summary>
        internal XmpValue(object value) {
            if (value is string) {
                this.stringValue = DecodeExtendedChars(value as string);
                return;
            }
            if (value is int) {
                this.integerValue = (int)value;
                this.isInteger = true;
                return;
            }
            if (value is double) {
                this.doubleValue = (double)value;
                this.isDouble = true;
                return;
            }
            if (value is DateTime) {
                this.dateTimeValue = (DateTime)value;
                this.isDateTime = true;
                return;
            }
            if (value is DateTimeOffset) {
                this.dateTimeValue = (DateTimeOffset)value;
                this.isDateTime = true;
                return;
            }
            if (value is XmpField) {
                this.fieldValue = (XmpField)value;
                return;
            }
            if (value is XmpField[]) {
                this.structureValue = (XmpField[])value;
                return;
            }
            if (value is KeyValuePair<string, XmpValue>) {
                this.namedValue = (KeyValuePair<string, XmpValue>)value;
                this.isNamedValue = true;
                return;
            }
            if (value is KeyValuePair<string, XmpValue>[]) {
                this.SetNamedValues((KeyValuePair<string, XmpValue>[])value);
                return;
            }
            // Array covariance does not cover value types, so int[] is not an object[] and would
            // otherwise fall to the general Array branch.
            if (value is int[]) {
                this.SetArray<int>(value as int[]);
                return;
            }
            if (value is string[]) {
                this.SetArray<string>(value as string[]);
                return;
            }
            if (value is object[]) {
                this.SetArray<object>(value as object[]);
                return;
            }
            // Any other array, such as double[], is walked with GetValue, which boxes each element
            // before it re-enters this constructor.
            if (value is Array) {
                Array array = value as Array;
                this.arrayValue = new XmpValue[array.Length];
                for (int i = 0; i < array.Length; i++) {
                    this.arrayValue[i] = new XmpValue(array.GetValue(i));
                }
                return;
            }
            throw new ArgumentException(StringTable5.Lookup(-844223407));
        }

        /// <summary>
        /// Each parse runs independently: "42" sets integer and double, "1.5" only double. The
        /// integer parse uses the current culture, the double parse the invariant culture with
        /// NumberStyles.Any, which also accepts thousands separators and currency symbols. A failed
        /// TryParse writes 0 into its field.
        /// </summary>
        private void ParseTypes(string text) {
            if (int.TryParse(text, out this.integerValue)) {
                this.isInteger = true;
            }
            if (double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out this.doubleValue)) {
                this.isDouble = true;
            }
            DateTimeOffset parsed;
            // The date flag is set only when the text parses and differs from the parsed value
            // rendered with the looked-up format string, so text already in exactly that form is
            // not flagged as a date.
            if (DateTimeOffset.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out parsed) && text != parsed.ToString(StringTable5.Lookup(-844420172))) {
                this.dateTimeValue = parsed;
                this.isDateTime = true;
            }
        }

        /// <summary>
        /// Characters below 127 or above 255 pass through unchanged; those from 127 to 255 are
        /// treated as single bytes and mapped by DecodeByte.
        /// </summary>
        private static string DecodeExtendedChars(string text) {
            char[] chars = text.ToCharArray();
            StringBuilder builder = new StringBuilder(chars.Length);
            foreach (char c in chars) {
                if (c < 127 || c > 255) {
                    builder.Append(c);
                } else {
                    builder.Append(DecodeByte((byte)c));
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// The mask leaves a byte unchanged, so of the codes this receives only 127 takes the first
        /// return, as itself. Codes 129, 141, 143, 144 and 157 become a space, and every other code
        /// is decoded as one byte in the encoding named by the string table.
        /// </summary>
        private static char DecodeByte(byte value) {
            int code = value & 255;
            if (code < 128) {
                return (char)value;
            }
            switch (code) {
                case 129:
                case 141:
                case 143:
                case 144:
                case 157:
                    return ' ';
            }
            return Encoding.GetEncoding(StringTable5.Lookup(-845092755)).GetString(new byte[] { value }, 0, 1)[0];
        }

        /// <summary>
        /// A fresh dictionary is built; with duplicate keys the later pair overwrites the earlier
        /// one, and a null key makes the Dictionary indexer throw.
        /// </summary>
        private void SetNamedValues(KeyValuePair<string, XmpValue>[] pairs) {
            this.namedValues = new Dictionary<string, XmpValue>();
            foreach (KeyValuePair<string, XmpValue> pair in pairs) {
                this.namedValues[pair.Key] = pair.Value;
            }
        }

        /// <summary>
        /// Each element is boxed and passed to the object constructor, so nested arrays recurse and
        /// a null element throws ArgumentException there.
        /// </summary>
        private void SetArray<T>(T[] items) {
            this.arrayValue = new XmpValue[items.Length];
            for (int i = 0; i < items.Length; i++) {
                this.arrayValue[i] = new XmpValue((object)items[i]);
            }
        }

        /// <summary>
        /// Only stored text counts; values built from an int or double have no text even though
        /// they render as strings.
        /// </summary>
        public bool IsString {
            get {
                return this.stringValue != null;
            }
        }

        public bool IsInteger {
            get {
                return this.isInteger;
            }
        }

        public bool IsDouble {
            get {
                return this.isDouble;
            }
        }

        public bool IsDateTime {
            get {
                return this.isDateTime;
            }
        }

        /// <summary>
        /// ReferenceEquals bypasses any equality operator XmpField may define and tests the
        /// reference alone.
        /// </summary>
        public bool IsField {
            get {
                return !ReferenceEquals(this.fieldValue, null);
            }
        }

        public bool IsNamedValue {
            get {
                return this.isNamedValue;
            }
        }

        public bool IsRaw {
            get {
                return this.rawValue != null;
            }
        }

        public bool IsNamedValues {
            get {
                return this.namedValues != null;
            }
        }

        public bool IsStructure {
            get {
                return this.structureValue != null;
            }
        }

        public bool IsArray {
            get {
                return this.arrayValue != null;
            }
        }

        public string ToStringValue() {
            return this.stringValue;
        }

        /// <summary>
        /// Returns 0 when IsInteger is false, since an unused field or a failed parse leaves 0
        /// here.
        /// </summary>
        public int ToInteger() {
            return this.integerValue;
        }

        public double ToDouble() {
            return this.doubleValue;
        }

        /// <summary>
        /// Converts to the local time zone, dropping the stored offset; GetDateTimeOffset returns
        /// it intact.
        /// </summary>
        public DateTime ToDateTime() {
            return this.dateTimeValue.LocalDateTime;
        }

        internal DateTimeOffset GetDateTimeOffset() {
            return this.dateTimeValue;
        }

        public XmpValue[] ToArray() {
            return this.arrayValue;
        }

        public XmlNode ToRaw() {
            return this.rawValue;
        }

        public XmpField[] ToStructure() {
            return this.structureValue;
        }

        public XmpField ToField() {
            return this.fieldValue;
        }

        public KeyValuePair<string, XmpValue> ToNamedValue() {
            return this.namedValue;
        }

        /// <summary>
        /// Copies the entries into a new array on every call, in the dictionary's enumeration
        /// order; returns null, not an empty array, when no dictionary was set.
        /// </summary>
        public KeyValuePair<string, XmpValue>[] ToNamedValues() {
            if (this.namedValues == null) {
                return null;
            }
            int index = 0;
            KeyValuePair<string, XmpValue>[] result = new KeyValuePair<string, XmpValue>[this.namedValues.Count];
            foreach (KeyValuePair<string, XmpValue> pair in this.namedValues) {
                result[index++] = pair;
            }
            return result;
        }

        /// <summary>
        /// Returns the live dictionary, so changes made through it show up in later calls to
        /// ToNamedValues.
        /// </summary>
        public Dictionary<string, XmpValue> ToDictionary() {
            return this.namedValues;
        }

        /// <summary>
        /// Tests kinds in the same order as ToString, but renders containers in full: arrays and
        /// dictionaries as lists wrapped in looked-up opening and closing strings, named pairs as
        /// key, separator and value. Field and raw values are not tested, so they reach
        /// base.ToString like an empty value.
        /// </summary>
        internal string ToDisplayString() {
            // Integer is tested before text, so "007" from the text constructor displays as "7".
            if (this.IsInteger) {
                return this.integerValue.ToString();
            }
            if (this.IsDouble) {
                // A double keeps its original text when there is one, so "1.50" stays "1.50"
                // instead of becoming "1.5".
                if (string.IsNullOrEmpty(this.stringValue)) {
                    return this.doubleValue.ToString(CultureInfo.InvariantCulture);
                }
                return this.stringValue;
            }
            if (this.IsDateTime) {
                // Uses DateTimeOffset's default formatting under the current culture, unlike
                // ToString, which goes through PdfUtilities.
                return this.dateTimeValue.ToString();
            }
            if (this.IsStructure) {
                return this.ToStructure().ToString();
            }
            if (this.IsNamedValue) {
                return this.FormatNamedValue(this.ToNamedValue());
            }
            if (this.IsNamedValues) {
                return this.FormatNamedValues(this.ToNamedValues());
            }
            if (this.IsArray) {
                return this.FormatArray(this.ToArray());
            }
            if (!this.IsString) {
                return base.ToString();
            }
            return this.stringValue;
        }

        /// <summary>
        /// Same kind order as ToDisplayString, but containers collapse: a named pair or dictionary
        /// shows only its first value, an array joins each item's ToString with a looked-up
        /// separator, and empty containers give an empty string.
        /// </summary>
        public override string ToString() {
            if (this.IsInteger) {
                return this.integerValue.ToString();
            }
            if (this.IsDouble) {
                if (string.IsNullOrEmpty(this.stringValue)) {
                    return this.doubleValue.ToString(CultureInfo.InvariantCulture);
                }
                return this.stringValue;
            }
            if (this.IsDateTime) {
                return PdfUtilities.FormatDateTimeOffset(this.dateTimeValue);
            }
            if (this.IsStructure) {
                return this.ToStructure().ToString();
            }
            if (this.IsNamedValue) {
                return this.ToNamedValue().Value.ToString();
            }
            if (this.IsNamedValues) {
                if (this.ToNamedValues().Length != 0) {
                    return this.ToNamedValues()[0].Value.ToString();
                }
                return string.Empty;
            }
            if (this.IsArray) {
                XmpValue[] items = this.ToArray();
                if (items.Length != 0) {
                    // Seeds the builder with the first item and adds the separator before each
                    // later one; items 1, 2, 3 give "1", separator, "2", separator, "3".
                    StringBuilder builder = new StringBuilder(items[0].ToString());
                    for (int i = 1; i < items.Length; i++) {
                        builder.Append(StringTable5.Lookup(-844420168));
                        builder.Append(items[i].ToString());
                    }
                    return builder.ToString();
                }
                return string.Empty;
            }
            if (!this.IsString) {
                return base.ToString();
            }
            return this.stringValue;
        }

        /// <summary>
        /// Adds the separator only before items after the first, so an empty array yields just the
        /// opening and closing strings; items render recursively through ToDisplayString.
        /// </summary>
        private string FormatArray(XmpValue[] items) {
            string result = StringTable5.Lookup(-844752421);
            for (int i = 0; i < items.Length; i++) {
                if (i > 0) {
                    result += StringTable5.Lookup(-844758424);
                }
                result += items[i].ToDisplayString();
            }
            result += StringTable5.Lookup(-844753667);
            return result;
        }

        private string FormatNamedValues(KeyValuePair<string, XmpValue>[] pairs) {
            string result = StringTable5.Lookup(-844752421);
            for (int i = 0; i < pairs.Length; i++) {
                if (i > 0) {
                    result += StringTable5.Lookup(-844758424);
                }
                result += this.FormatNamedValue(pairs[i]);
            }
            result += StringTable5.Lookup(-844753667);
            return result;
        }

        /// <summary>
        /// Key, looked-up separator, then the value's display string; the pair's Value must be
        /// non-null.
        /// </summary>
        private string FormatNamedValue(KeyValuePair<string, XmpValue> pair) {
            return pair.Key + StringTable5.Lookup(-844223372) + pair.Value.ToDisplayString();
        }

        /// <summary>
        /// Same kind order, but numbers and dates go through Convert with the provider, a double
        /// ignores its original text, and an array or dictionary renders only its first element.
        /// </summary>
        public string ToString(IFormatProvider formatProvider) {
            if (this.IsInteger) {
                return Convert.ToString(this.integerValue, formatProvider);
            }
            if (this.IsDouble) {
                return Convert.ToString(this.doubleValue, formatProvider);
            }
            if (this.IsDateTime) {
                // The boxed DateTimeOffset is IFormattable, so Convert.ToString applies the
                // provider.
                return Convert.ToString((object)this.dateTimeValue, formatProvider);
            }
            if (this.IsStructure) {
                return this.ToStructure().ToString();
            }
            if (this.IsNamedValue) {
                return this.ToNamedValue().Value.ToString(formatProvider);
            }
            if (this.IsNamedValues) {
                if (this.ToNamedValues().Length == 0) {
                    return string.Empty;
                }
                return this.ToNamedValues()[0].Value.ToString(formatProvider);
            }
            if (this.IsArray) {
                if (this.ToArray().Length == 0) {
                    return string.Empty;
                }
                return this.ToArray()[0].ToString(formatProvider);
            }
            if (!this.IsString) {
                return base.ToString();
            }
            return Convert.ToString(this.stringValue, formatProvider);
        }

        public static implicit operator XmpValue(string value) {
            return new XmpValue(value);
        }

        public static implicit operator XmpValue(int value) {
            return new XmpValue(value);
        }

        public static implicit operator XmpValue(double value) {
            return new XmpValue(value);
        }

        public static implicit operator XmpValue(DateTime value) {
            return new XmpValue(value);
        }

        /// <summary>
        /// The array goes through the object constructor, which turns each element into its own
        /// XmpValue.
        /// </summary>
        public static implicit operator XmpValue(object[] value) {
            return new XmpValue((object)value);
        }

        public static explicit operator XmpValue[](XmpValue value) {
            if (value == null) {
                return null;
            }
            return value.ToArray();
        }

        /// <summary>
        /// Array covariance returns the same XmpValue[] instance typed as object[], not a copy;
        /// storing a non-XmpValue element in it throws ArrayTypeMismatchException.
        /// </summary>
        public static explicit operator object[](XmpValue value) {
            if (value == null) {
                return null;
            }
            object[] items = value.ToArray();
            return items;
        }

        public static explicit operator string(XmpValue value) {
            if (value == null) {
                return null;
            }
            return value.ToStringValue();
        }

        /// <summary>
        /// KeyValuePair is a struct and cannot be null, so a null source throws; a value with no
        /// pair yields the default pair with a null key.
        /// </summary>
        public static explicit operator KeyValuePair<string, XmpValue>(XmpValue value) {
            if (value == null) {
                throw new ArgumentException(StringTable5.Lookup(-844755475));
            }
            return value.ToNamedValue();
        }

        /// <summary>
        /// Returns a fresh copy from ToNamedValues, or null for a null source or a value without a
        /// dictionary.
        /// </summary>
        public static explicit operator KeyValuePair<string, XmpValue>[](XmpValue value) {
            if (value == null) {
                return null;
            }
            return value.ToNamedValues();
        }
    }
}
