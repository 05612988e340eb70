/*
 * Models one IPTC data set as a metadata property named "record:dataSet", for example "2:25", and
 * holds either a single value or an array of repeated values. Parse turns a name and a typed value
 * into a data set, splitting out the two numbers and choosing a constructor by value type; array
 * types go through CreateFromArray so each element becomes its own repetition. GetPropertyValues
 * flattens either form back into a sequence, which IptcRecord uses when merging repeats of the
 * same data set. BuildName gives the key format shared by the records, Parse and the constructors.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Standards.Iptc
{
    /// <summary>
    /// Represents IPTC data set.
    /// </summary>
    public sealed partial class IptcDataSet : MetadataProperty
    {
        /// <summary>
        /// Initializes new instance of packages data set.
        /// </summary>
        /// <param name="recordNumber">Number of the IPTC record.</param>
        /// <param name="dataSetNumber">Number of the data set inside of a record.</param>
        /// <param name="value">Value of the data set.</param>
        internal IptcDataSet(byte recordNumber, byte dataSetNumber, PropertyValue value)
            : base(BuildName(recordNumber, dataSetNumber), value)
        {
            // The base constructor has already stored the name and value; this guard then rejects
            // a value whose raw content is null.
            ArgumentGuard.ThrowIfNull(value.RawValue, nameof(value));
            this.RecordNumber = recordNumber;
            this.DataSetNumber = dataSetNumber;
        }

        /// <summary>
        /// Stores the repetitions as one PropertyValue wrapping the whole array, so Value.Type
        /// becomes PropertyValueArray and GetPropertyValues unpacks it again.
        /// </summary>
        internal IptcDataSet(byte recordNumber, byte dataSetNumber, PropertyValue[] values)
            : base(BuildName(recordNumber, dataSetNumber), new PropertyValue(values))
        {
            this.RecordNumber = recordNumber;
            this.DataSetNumber = dataSetNumber;
        }

        /// <summary>
        /// Gets number of the IPTC record.
        /// </summary>
        /// <value>
        /// Number of the record.
        /// </value>
        public byte RecordNumber { get; private set; }

        /// <summary>
        /// Gets number of the data set inside of a record.
        /// </summary>
        /// <value>
        /// The data set number.
        /// </value>
        public byte DataSetNumber { get; private set; }

        /// <summary>
        /// Gets alternative name of the IPTC data set.
        /// </summary>
        /// <value>
        /// The name of the alternative.
        /// </value>
        public string AlternativeName
        {
            get
            {
                // Enum ToString gives the member name for a known data set number and the number's
                // text otherwise; for record numbers other than envelope and application only the
                // plain number is returned.
                switch ((IptcRecordType) RecordNumber)
                {
                    case IptcRecordType.EnvelopeRecord:
                        return ((IptcEnvelopeRecordDataSet) DataSetNumber).ToString();
                    case IptcRecordType.ApplicationRecord:
                        return ((IptcApplicationRecordDataSet) DataSetNumber).ToString();
                    default:
                        return DataSetNumber.ToString();
                }
            }
        }


        internal static string BuildName(byte recordNumber, byte dataSetNumber)
        {
            // Invariant culture keeps the key free of locale digits; record 2, data set 5 gives
            // "2:5", the form Parse splits on ':'.
            return string.Format(CultureInfo.InvariantCulture, "{0}:{1:0}", recordNumber, dataSetNumber);
        }

        internal static IptcDataSet Parse(string name, PropertyValue value)
        {
            if (string.IsNullOrEmpty(name) || value == null)
            {
                return null;
            }

            var numbers = name.Split(':');
            // Names with no colon or more than one, such as "2" or "2:25:1", are rejected here.
            if (numbers.Length != 2)
            {
                return null;
            }

            byte recordNumber;
            byte dataSetNumber;
            // Each part must fit in a byte, so "2:300" or "x:25" fails and yields null.
            if (!byte.TryParse(numbers[0], out recordNumber) || !byte.TryParse(numbers[1], out dataSetNumber))
            {
                return null;
            }

            switch (value.Type)
            {
                // These value types have no IPTC form here; they fall out of the switch and end at
                // the final null return.
                case MetadataPropertyType.Boolean:
                case MetadataPropertyType.TimeSpan:
                case MetadataPropertyType.Long:
                case MetadataPropertyType.Double:
                case MetadataPropertyType.DoubleArray:
                    break;
                case MetadataPropertyType.ByteArray:
                    return new IptcDataSet(recordNumber, dataSetNumber, value.ToArray<byte>());
                case MetadataPropertyType.DateTime:
                    // DateTime.MinValue and 0 below are the fallbacks handed to ToStruct for the
                    // single-value cases.
                    return new IptcDataSet(recordNumber, dataSetNumber,
                        value.ToStruct<DateTime>(DateTime.MinValue));
                case MetadataPropertyType.Integer:
                    return new IptcDataSet(recordNumber, dataSetNumber, value.ToStruct<int>(0));
                case MetadataPropertyType.String:
                    return new IptcDataSet(recordNumber, dataSetNumber, value.ToClass<string>());
                case MetadataPropertyType.IntegerArray:
                    // Array types become one data set holding one repetition per element rather
                    // than one array value.
                    return CreateFromArray(recordNumber, dataSetNumber, value.ToArray<int>());
                case MetadataPropertyType.StringArray:
                    return CreateFromArray(recordNumber, dataSetNumber, value.ToArray<string>());
                default:
                    return null;
            }


            return null;
        }


        internal IEnumerable<PropertyValue> GetPropertyValues()
        {
            // Repeated data sets yield each stored element in order; a single value yields just
            // itself, so callers treat both forms alike.
            if (Value.Type == MetadataPropertyType.PropertyValueArray)
            {
                var values = Value.ToArray<PropertyValue>();
                for (var i = 0; i < values.Length; i++)
                {
                    yield return values[i];
                }
            }
            else
            {
                yield return Value;
            }
        }


        /// <summary>
        /// Elements for which PropertyValue.FromObject returns null are dropped; ["a", "b"] gives
        /// two repetitions.
        /// </summary>
        private static IptcDataSet CreateFromArray<T>(byte recordNumber, byte dataSetNumber, T[] values)
        {
            if (values != null)
            {
                var list = new List<PropertyValue>();
                foreach (var item in values)
                {
                    var value = PropertyValue.FromObject(item);
                    if (value != null)
                    {
                        list.Add(value);
                    }
                }

                // A null array or one whose elements all convert to null produces no data set, so
                // Parse returns null.
                if (list.Count > 0)
                {
                    return new IptcDataSet(recordNumber, dataSetNumber, list.ToArray());
                }
            }

            return null;
        }
    }
}
