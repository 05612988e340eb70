/*
 * Holds the data sets of one IPTC record as properties of a package keyed by BuildName, for
 * example "2:25". The constructor keeps only data sets whose record number matches and merges
 * repeats of the same data set into one array-valued entry. Every write passes through SetDataSet,
 * which also registers a list descriptor and marks the name changed. Typed properties in the
 * subclasses read through GetFirstValue and write through the package's SetValue, and
 * CreateProperty turns such writes into data sets via IptcDataSet.Parse.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Standards.Iptc
{
    /// <summary>
    /// Represents base IPTC package data set.
    /// </summary>
    public class IptcRecord : CustomPackage
    {
        /// <summary>
        /// Initializes new instance of packages data sets.
        /// </summary>
        /// <param name="recordNumber">Number of the IPTC record.</param>
        /// <param name="dataSets">IPTC data sets.</param>
        internal IptcRecord(byte recordNumber, IptcDataSet[] dataSets)
            : base(MetadataType.Iptc)
        {
            ArgumentGuard.ThrowIfNull(dataSets, nameof(dataSets));
            this.RecordNumber = recordNumber;
            foreach (var dataSet in dataSets)
            {
                // Data sets of other records are silently skipped, so one shared array can feed
                // both envelope and application records.
                if (dataSet.RecordNumber == this.RecordNumber)
                {
                    MergeDataSet(dataSet);
                }
            }
        }


        /// <summary>
        /// Gets number of the IPTC record.
        /// </summary>
        /// <value>
        /// Number of the record.
        /// </value>
        public byte RecordNumber { get; private set; }

        /// <summary>
        /// Gets the <see cref="IptcDataSet"/> with the specified data set number.
        /// </summary>
        /// <param name="dataSetNumber">The data set number.</param>
        /// <returns>IPTC data set.</returns>
        public IptcDataSet this[byte dataSetNumber]
        {
            get { return (IptcDataSet) this[IptcDataSet.BuildName(this.RecordNumber, dataSetNumber)]; }
        }


        internal void AddDataSet(IptcDataSet dataSet)
        {
            // Unlike MergeDataSet, this replaces any existing entry of the same name.
            SetDataSet(dataSet);
        }

        internal void MergeDataSet(IptcDataSet dataSet)
        {
            // Existing repetitions come first, then the new ones; merging keywords "a" then "b"
            // for 2:25 gives one data set holding [a, b].
            if (this.GetPropertyMap().ContainsKey(dataSet.Name))
            {
                var existingDataSet = (IptcDataSet) this.GetPropertyMap()[dataSet.Name];
                var values = new List<PropertyValue>();
                values.AddRange(existingDataSet.GetPropertyValues());
                values.AddRange(dataSet.GetPropertyValues());
                SetDataSet(new IptcDataSet(existingDataSet.RecordNumber, existingDataSet.DataSetNumber, values.ToArray()));
            }
            else
            {
                SetDataSet(dataSet);
            }
        }


        internal override MetadataProperty CreateProperty(string name, PropertyValue value)
        {
            // A null here, from an unparsable name or unsupported value type, is returned as is.
            var dataSet = IptcDataSet.Parse(name, value);
            if (dataSet != null)
            {
                // The descriptor is created only on first sight of a name, typed from the first
                // repetition's value type.
                if (!GetDescriptorMap().ContainsKey(name))
                {
                    GetDescriptorMap().Add(dataSet.Name,
                        new ListValueDescriptor(dataSet.Name,
                            GetValueType(dataSet), PropertyAccessLevels.Full, Array.Empty<PropertyTag>()));
                }

                dataSet.Descriptor = GetDescriptorMap()[name];
            }

            return dataSet;
        }


        internal static string FormatNumber(byte number)
        {
            return number.ToString(CultureInfo.InvariantCulture);
        }


        internal PropertyValue GetFirstValue(string name)
        {
            var value = GetValue(name);
            // For repeated data sets only the first repetition is returned, and an empty array
            // yields an empty value.
            if (value.Type == MetadataPropertyType.PropertyValueArray)
            {
                var list = value.ToArray<PropertyValue>();
                if (list.Length > 0)
                {
                    return list[0];
                }

                return PropertyValue.CreateEmpty();
            }

            return value;
        }

        internal PropertyValue GetValueAsArray(string name)
        {
            var value = GetValue(name);
            // Arrays and null values pass through unchanged; any other single value is wrapped
            // into a one-element array.
            if (value.Type == MetadataPropertyType.PropertyValueArray || value.IsNullValue())
            {
                return value;
            }

            return new PropertyValue(new[] { value });
        }


        private void SetDataSet(IptcDataSet dataSet)
        {
            this.GetPropertyMap()[dataSet.Name] = dataSet;
            // The descriptor's type is fixed by the first data set stored under this name; later
            // replacements keep it.
            if (!GetDescriptorMap().ContainsKey(dataSet.Name))
            {
                GetDescriptorMap().Add(dataSet.Name,
                    new ListValueDescriptor(dataSet.Name,
                        dataSet.Value.Type, PropertyAccessLevels.Full, Array.Empty<PropertyTag>()));
            }

            dataSet.Descriptor = GetDescriptorMap()[dataSet.Name];
            // Flags the name as changed after the map and descriptor are updated.
            MarkPropertyChanged(dataSet.Name);
        }


        private MetadataPropertyType GetValueType(IptcDataSet dataSet)
        {
            // For repeated data sets the element type of the first repetition is used, so
            // descriptors report the item type rather than the array type.
            return dataSet.Value.Type == MetadataPropertyType.PropertyValueArray
                ? dataSet.Value.ToArray<PropertyValue>()[0].Type
                : dataSet.Value.Type;
        }
    }
}
