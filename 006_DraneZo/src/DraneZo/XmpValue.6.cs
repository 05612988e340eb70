/*
 * Wraps one metadata value that may be text, an integer, a double, a date, a field, a structure, a
 * raw XML node, one key/value pair, a keyed collection or an array of further values, and reports
 * which through Is* properties backed by null checks and flags. The constructor chosen decides the
 * kind: the text constructor can remap characters and also tries integer, double and date parsing,
 * so one instance can answer to several kinds, while the object constructor dispatches on runtime
 * type and recurses into arrays. FormatValue and the ToString overloads turn the value back into
 * text, each checking kinds in a fixed priority order. Three option classes for XPS loading, XPS
 * saving and XSL-FO loading hold plain settings with defaults and set an inherited format field in
 * their constructors.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
namespace DraneZo
{
    /// <summary>
    /// The To* accessors never check the matching Is* property, so asking for a kind that was not
    /// set returns that field's default, such as 0, null or an empty pair.
    /// </summary>
    public class XmpValue
    {
        /// <summary>
        /// Text set by the text constructors; for a value parsed as a double, ToString and
        /// FormatValue return this text instead of the number, so an input like "3.50" keeps its
        /// spelling.
        /// </summary>
        private string stringField;
        private int intField;
        private double doubleField;
        private DateTimeOffset dateTimeField;
        private XmpField fieldField;
        private KeyValuePair<string, XmpValue> namedValueField;
        private XmpField[] structureField;
        private XmpValue[] arrayField;
        private Dictionary<string, XmpValue> namedValuesField;
        private XmlNode rawValue;
        /// <summary>
        /// Flags are needed for the value-type kinds because their fields have no null state; after
        /// text parsing several can be true at once, for example "42" sets both isInteger and
        /// isDouble.
        /// </summary>
        private bool isInteger;
        private bool isDouble;
        private bool isNamedValue;
        private bool isDateTime;
        /// <summary>
        /// doEncoding only affects the stored text; parsing always runs on the unmodified input. A
        /// null input throws when doEncoding is true, because GetEncodedString reads its length,
        /// and otherwise yields a value that reports no kind.
        /// </summary>
        internal XmpValue(string value, bool doEncoding)
        {
            stringField = (doEncoding ? GetEncodedString(value) : value);
            ParseValue(value);
        }
        public XmpValue(int value)
        {
            intField = value;
            isInteger = true;
        }
        public XmpValue(double value)
        {
            doubleField = value;
            isDouble = true;
        }
        internal XmpValue(XmlNode value)
        {
            rawValue = value;
        }
        /// <summary>
        /// The DateTime converts implicitly to DateTimeOffset: Utc kind gets a zero offset, Local
        /// and Unspecified get the machine's local offset. ToDateTime later returns local clock
        /// time, so a UTC input comes back shifted to local time.
        /// </summary>
        public XmpValue(DateTime value)
        {
            dateTimeField = value;
            isDateTime = true;
        }
        /// <summary>
        /// Stores the caller's array reference as is, and ToArray hands back that same array.
        /// </summary>
        public XmpValue(XmpValue[] array)
        {
            arrayField = array;
        }
        internal XmpValue(XmpField value)
        {
            fieldField = value;
        }
        internal XmpValue(XmpField[] structure)
        {
            structureField = structure;
        }
        internal XmpValue(KeyValuePair<string, XmpValue> namedValue)
        {
            namedValueField = namedValue;
            isNamedValue = true;
        }
        internal XmpValue(KeyValuePair<string, XmpValue>[] namedValues)
        {
            InitNamedValues(namedValues);
        }
        /// <summary>
        /// Dispatches on the runtime type in a fixed order and the first match wins. Text is
        /// encoded here but never parsed, so a numeric string yields only IsString. A null value or
        /// any type not listed throws ArgumentException, and so does an array element of such a
        /// type, since elements come back through this constructor.
        /// </summary>
        internal XmpValue(object value)
        {
            if (value is string)
            {
                stringField = GetEncodedString(value as string);
                return;
            }
            if (value is int)
            {
                intField = (int)value;
                isInteger = true;
                return;
            }
            if (value is double)
            {
                doubleField = (double)value;
                isDouble = true;
                return;
            }
            if (value is DateTime)
            {
                dateTimeField = (DateTime)value;
                isDateTime = true;
                return;
            }
            // Keeps the given offset; unlike the DateTime branch, no offset is chosen here.
            if (value is DateTimeOffset)
            {
                dateTimeField = (DateTimeOffset)value;
                isDateTime = true;
                return;
            }
            if (value is XmpField)
            {
                fieldField = (XmpField)value;
                return;
            }
            if (value is XmpField[])
            {
                structureField = (XmpField[])value;
                return;
            }
            if (value is KeyValuePair<string, XmpValue>)
            {
                namedValueField = (KeyValuePair<string, XmpValue>)value;
                isNamedValue = true;
                return;
            }
            if (value is KeyValuePair<string, XmpValue>[])
            {
                InitNamedValues((KeyValuePair<string, XmpValue>[])value);
                return;
            }
            // int[] needs its own test because an int array is not an object[]; string[] would
            // also match the object[] test through array covariance, and either way each element
            // is wrapped by this constructor.
            if (value is int[])
            {
                InitArray(value as int[]);
                return;
            }
            if (value is string[])
            {
                InitArray(value as string[]);
                return;
            }
            if (value is object[])
            {
                InitArray(value as object[]);
                return;
            }
            // Catches arrays of other element types, such as double[] or DateTime[]; GetValue
            // boxes each element before it recurses into this constructor.
            if (value is Array)
            {
                Array array = value as Array;
                arrayField = new XmpValue[array.Length];
                for (int i = 0; i < array.Length; i++)
                {
                    arrayField[i] = new XmpValue(array.GetValue(i));
                }
                return;
            }
            throw new ArgumentException("Inapropriate value");
        }
        /// <summary>
        /// The three tests are independent, not else-if, so one string can be flagged as several
        /// kinds. int.TryParse uses the current culture while the other two use the invariant
        /// culture, and a failed TryParse still writes 0 into its field. Example: "1,000" fails the
        /// integer test but parses as the double 1000 under NumberStyles.Any.
        /// </summary>
        private void ParseValue(string value)
        {
            if (int.TryParse(value, out intField))
            {
                isInteger = true;
            }
            if (double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out doubleField))
            {
                isDouble = true;
            }
            // A date is recorded only when the text parses and differs from the parsed value's
            // round-trip "O" text, so input that already equals that form is not flagged as a
            // date.
            if (DateTimeOffset.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out var value2) && value != value2.ToString("O"))
            {
                dateTimeField = value2;
                isDateTime = true;
            }
        }
        /// <summary>
        /// Characters below U+007F and above U+00FF are copied unchanged; each one from U+007F to
        /// U+00FF is cut to a single byte and remapped by DecodeValue. For example 'A' stays 'A',
        /// while U+008D becomes a space.
        /// </summary>
        private static string GetEncodedString(string value)
        {
            StringBuilder stringBuilder = new StringBuilder(value.Length);
            char[] array = value.ToCharArray();
            foreach (char c in array)
            {
                if (c < '\u007f' || c > 'ÿ')
                {
                    stringBuilder.Append(c);
                }
                else
                {
                    stringBuilder.Append(DecodeValue((byte)c));
                }
            }
            return stringBuilder.ToString();
        }
        /// <summary>
        /// Bytes below 128 come back as the same character, and from GetEncodedString only 0x7F
        /// takes that branch. The listed bytes become a space; every other byte is decoded as one
        /// windows-1252 byte.
        /// </summary>
        private static char DecodeValue(byte value)
        {
            int num = value & 0xFF;
            if (num < 128)
            {
                return (char)value;
            }
            switch (num)
            {
                case 141:
                case 143:
                case 144:
                case 157:
                case 129:
                    return ' ';
                default:
                    return Encoding.GetEncoding("windows-1252").GetString(new byte[1] { value }, 0, 1)[0];
            }
        }
        /// <summary>
        /// A repeated key overwrites the earlier pair, so the dictionary may hold fewer entries
        /// than the input; a null key makes the dictionary throw.
        /// </summary>
        private void InitNamedValues(KeyValuePair<string, XmpValue>[] values)
        {
            namedValuesField = new Dictionary<string, XmpValue>();
            foreach (KeyValuePair<string, XmpValue> keyValuePair in values)
            {
                namedValuesField[keyValuePair.Key] = keyValuePair.Value;
            }
        }
        /// <summary>
        /// Each element goes through the object constructor, so elements follow its type rules and
        /// nested arrays recurse.
        /// </summary>
        private void InitArray<T>(T[] array)
        {
            arrayField = new XmpValue[array.Length];
            for (int i = 0; i < array.Length; i++)
            {
                arrayField[i] = new XmpValue(array[i]);
            }
        }
        /// <summary>
        /// Reference kinds are detected by a non-null field and value kinds by their flags, so
        /// nothing but the stored fields decides what a value reports.
        /// </summary>
        public bool IsString => stringField != null;
        public bool IsInteger => isInteger;
        public bool IsDouble => isDouble;
        public bool IsDateTime => isDateTime;
        public bool IsField => fieldField != null;
        public bool IsNamedValue => isNamedValue;
        public bool IsRaw => rawValue != null;
        public bool IsNamedValues => namedValuesField != null;
        public bool IsStructure => structureField != null;
        public bool IsArray => arrayField != null;
        public string ToStringValue()
        {
            return stringField;
        }
        public int ToInteger()
        {
            return intField;
        }
        public double ToDouble()
        {
            return doubleField;
        }
        /// <summary>
        /// Returns the local clock time of the stored value and drops the offset; ToDateTimeOffset
        /// keeps it.
        /// </summary>
        public DateTime ToDateTime()
        {
            return dateTimeField.LocalDateTime;
        }
        internal DateTimeOffset ToDateTimeOffset()
        {
            return dateTimeField;
        }
        public XmpValue[] ToArray()
        {
            return arrayField;
        }
        public XmlNode ToRaw()
        {
            return rawValue;
        }
        public XmpField[] ToStructure()
        {
            return structureField;
        }
        public XmpField ToField()
        {
            return fieldField;
        }
        public KeyValuePair<string, XmpValue> ToNamedValue()
        {
            return namedValueField;
        }
        /// <summary>
        /// Builds a new array in the dictionary's enumeration order on each call; the ToString
        /// overloads read index 0 of this order.
        /// </summary>
        public KeyValuePair<string, XmpValue>[] ToNamedValues()
        {
            if (namedValuesField == null)
            {
                return null;
            }
            int num = 0;
            KeyValuePair<string, XmpValue>[] array = new KeyValuePair<string, XmpValue>[namedValuesField.Count];
            foreach (KeyValuePair<string, XmpValue> item in namedValuesField)
            {
                array[num++] = item;
            }
            return array;
        }
        /// <summary>
        /// Unlike ToNamedValues, returns the live dictionary, so changes made through it change
        /// this value.
        /// </summary>
        public Dictionary<string, XmpValue> ToDictionary()
        {
            return namedValuesField;
        }
        /// <summary>
        /// Checks kinds in the same priority as ToString but writes collections in full: arrays and
        /// keyed collections appear in brackets with items joined by ", ", and nested values are
        /// formatted recursively. An array built from 1 and "a" gives "[1, a]", a keyed collection
        /// holding x mapped to 2 gives "[x: 2]", and an empty one gives "[]".
        /// </summary>
        internal string FormatValue()
        {
            if (IsInteger)
            {
                return ToInteger().ToString();
            }
            if (IsDouble)
            {
                if (string.IsNullOrEmpty(stringField))
                {
                    return ToDouble().ToString(CultureInfo.InvariantCulture);
                }
                return stringField;
            }
            if (IsDateTime)
            {
                // Uses DateTimeOffset's default text, which follows the current culture.
                return dateTimeField.ToString();
            }
            if (IsStructure)
            {
                return ToStructure().ToString();
            }
            if (IsNamedValue)
            {
                return GetValueString(ToNamedValue());
            }
            if (IsNamedValues)
            {
                return GetValueString(ToNamedValues());
            }
            if (IsArray)
            {
                return GetValueString(ToArray());
            }
            if (IsString)
            {
                return ToStringValue();
            }
            return base.ToString();
        }
        /// <summary>
        /// Integer is checked before double, so parsed "42" prints from the int. A single named
        /// value or keyed collection shows only a value, for the collection the first in
        /// enumeration order; array elements are joined by single spaces without brackets, so 1, 2
        /// and 3 give "1 2 3", and an empty array or collection gives an empty string.
        /// </summary>
        public override string ToString()
        {
            if (IsInteger)
            {
                return intField.ToString();
            }
            if (IsDouble)
            {
                if (string.IsNullOrEmpty(stringField))
                {
                    return doubleField.ToString(CultureInfo.InvariantCulture);
                }
                return stringField;
            }
            if (IsDateTime)
            {
                // Dates take their text from StreamCopier.ecgn here instead of the culture default
                // used by FormatValue.
                return StreamCopier.ecgn(dateTimeField);
            }
            if (IsStructure)
            {
                return ToStructure().ToString();
            }
            if (IsNamedValue)
            {
                return ToNamedValue().Value.ToString();
            }
            if (IsNamedValues)
            {
                if (ToNamedValues().Length != 0)
                {
                    return ToNamedValues()[0].Value.ToString();
                }
                return string.Empty;
            }
            if (IsArray)
            {
                XmpValue[] array = ToArray();
                if (array.Length != 0)
                {
                    StringBuilder stringBuilder = new StringBuilder(array[0].ToString());
                    for (int i = 1; i < array.Length; i++)
                    {
                        stringBuilder.Append(" ");
                        stringBuilder.Append(array[i].ToString());
                    }
                    return stringBuilder.ToString();
                }
                return string.Empty;
            }
            if (IsString)
            {
                return stringField;
            }
            return base.ToString();
        }
        private string GetValueString(XmpValue[] values)
        {
            string text = "[";
            for (int i = 0; i < values.Length; i++)
            {
                if (i > 0)
                {
                    text += ", ";
                }
                text += values[i].FormatValue();
            }
            text += "]";
            return text;
        }
        private string GetValueString(KeyValuePair<string, XmpValue>[] values)
        {
            string text = "[";
            for (int i = 0; i < values.Length; i++)
            {
                if (i > 0)
                {
                    text += ", ";
                }
                text += GetValueString(values[i]);
            }
            text += "]";
            return text;
        }
        private string GetValueString(KeyValuePair<string, XmpValue> value)
        {
            return value.Key + ": " + value.Value.FormatValue();
        }
        /// <summary>
        /// Numbers, dates and text go through Convert.ToString with the provider, so a parsed
        /// double is rendered from the number rather than its original text; for arrays only the
        /// first element is rendered, unlike ToString() which joins all of them.
        /// </summary>
        public string ToString(IFormatProvider formatProvider)
        {
            if (IsInteger)
            {
                return Convert.ToString(intField, formatProvider);
            }
            if (IsDouble)
            {
                return Convert.ToString(doubleField, formatProvider);
            }
            if (IsDateTime)
            {
                return Convert.ToString(dateTimeField, formatProvider);
            }
            if (IsStructure)
            {
                return ToStructure().ToString();
            }
            if (IsNamedValue)
            {
                return ToNamedValue().Value.ToString(formatProvider);
            }
            if (IsNamedValues)
            {
                if (ToNamedValues().Length == 0)
                {
                    return string.Empty;
                }
                return ToNamedValues()[0].Value.ToString(formatProvider);
            }
            if (IsArray)
            {
                if (ToArray().Length == 0)
                {
                    return string.Empty;
                }
                return ToArray()[0].ToString(formatProvider);
            }
            if (IsString)
            {
                return Convert.ToString(stringField, formatProvider);
            }
            return base.ToString();
        }
        /// <summary>
        /// Of the shown constructors only the object one accepts a single string, so implicit text
        /// is encoded but never parsed for numbers or dates.
        /// </summary>
        public static implicit operator XmpValue(string value)
        {
            return new XmpValue(value);
        }
        public static implicit operator XmpValue(int value)
        {
            return new XmpValue(value);
        }
        public static implicit operator XmpValue(double value)
        {
            return new XmpValue(value);
        }
        public static implicit operator XmpValue(DateTime value)
        {
            return new XmpValue(value);
        }
        /// <summary>
        /// Goes through the object constructor's object[] branch, so every element must be of a
        /// supported type or the conversion throws ArgumentException.
        /// </summary>
        public static implicit operator XmpValue(object[] value)
        {
            return new XmpValue(value);
        }
        public static explicit operator XmpValue[](XmpValue value)
        {
            return value?.ToArray();
        }
        /// <summary>
        /// Returns the XmpValue array itself as object[] through array covariance; storing a
        /// non-XmpValue element into the result throws ArrayTypeMismatchException.
        /// </summary>
        public static explicit operator object[](XmpValue value)
        {
            if (value == null)
            {
                return null;
            }
            XmpValue[] array = value.ToArray();
            return array;
        }
        /// <summary>
        /// Returns only the stored text, so a value built from a number or a date converts to null;
        /// ToString gives text for any kind.
        /// </summary>
        public static explicit operator string(XmpValue value)
        {
            return value?.ToStringValue();
        }
        /// <summary>
        /// KeyValuePair is a struct with no null state, so a null input throws instead of returning
        /// null as the other conversions do.
        /// </summary>
        public static explicit operator KeyValuePair<string, XmpValue>(XmpValue value)
        {
            if (value == null)
            {
                throw new ArgumentException("unable to convert");
            }
            return value.ToNamedValue();
        }
        public static explicit operator KeyValuePair<string, XmpValue>[](XmpValue value)
        {
            return value?.ToNamedValues();
        }
    }
    /// <summary>
    /// The constructor sets the inherited hgbv to LoadFormat.XPS; BatchSize is the only setting of
    /// its own.
    /// </summary>
    public sealed class XpsLoadOptions : LoadOptions, IPipelineOptions
    {
        /// <summary>
        /// Defaults to 100; the setter stores any value, zero and negatives included, without
        /// checks.
        /// </summary>
        private int batchSize = 100;
        public int BatchSize
        {
            get
            {
                return batchSize;
            }
            set
            {
                batchSize = value;
            }
        }
        public XpsLoadOptions()
        {
            hgbv = LoadFormat.XPS;
        }
    }
    /// <summary>
    /// Starts with transparent-text saving off, no default font, embedded TrueType fonts on and the
    /// imaging-engine flag on; the constructor sets the inherited hibx to SaveFormat.Xps.
    /// </summary>
    public class XpsSaveOptions : UnifiedSaveOptions, IPipelineOptions
    {
        private bool saveTransparentTexts;
        /// <summary>
        /// Defaults to 100 and, as in XpsLoadOptions, is stored without checks.
        /// </summary>
        private int batchSize = 100;
        private string defaultFont;
        private bool useEmbeddedTrueTypeFonts = true;
        private bool useNewImagingEngine = true;
        public bool SaveTransparentTexts
        {
            get
            {
                return saveTransparentTexts;
            }
            set
            {
                saveTransparentTexts = value;
            }
        }
        public int BatchSize
        {
            get
            {
                return batchSize;
            }
            set
            {
                batchSize = value;
            }
        }
        public string DefaultFont
        {
            get
            {
                return defaultFont;
            }
            set
            {
                defaultFont = value;
            }
        }
        public bool UseEmbeddedTrueTypeFonts
        {
            get
            {
                return useEmbeddedTrueTypeFonts;
            }
            set
            {
                useEmbeddedTrueTypeFonts = value;
            }
        }
        /// <summary>
        /// Marked Obsolete, so any use compiles with a warning; the value is still stored and
        /// returned.
        /// </summary>
        [Obsolete("UseNewImagingEngine is deprecated")]
        public bool UseNewImagingEngine
        {
            get
            {
                return useNewImagingEngine;
            }
            set
            {
                useNewImagingEngine = value;
            }
        }
        public XpsSaveOptions()
        {
            hibx = SaveFormat.Xps;
        }
    }
    /// <summary>
    /// Each constructor runs the matching XmlLoadOptions constructor first, then sets hgbv to
    /// LoadFormat.XSLFO, overwriting any value the base set.
    /// </summary>
    public sealed class XslFoLoadOptions : XmlLoadOptions
    {
        /// <summary>
        /// Public field that starts as TryIgnore, the enum's first member.
        /// </summary>
        public ParsingErrorsHandlingTypes ParsingErrorsHandlingType;
        private string basePath;
        private System.Xml.Xsl.XsltArgumentList xsltArgumentList;
        internal string stylesheetText;
        public string BasePath
        {
            get
            {
                return basePath;
            }
            set
            {
                basePath = value;
            }
        }
        public System.Xml.Xsl.XsltArgumentList XsltArgumentList
        {
            get
            {
                return xsltArgumentList;
            }
            set
            {
                xsltArgumentList = value;
            }
        }
        public XslFoLoadOptions()
        {
            hgbv = LoadFormat.XSLFO;
        }
        public XslFoLoadOptions(string xslFile)
            : base(xslFile)
        {
            hgbv = LoadFormat.XSLFO;
        }
        public XslFoLoadOptions(Stream xslStream)
            : base(xslStream)
        {
            hgbv = LoadFormat.XSLFO;
        }
        public enum ParsingErrorsHandlingTypes
        {
            TryIgnore,
            ThrowExceptionImmediately,
            InvokeCustomHandler
        }
    }
}
