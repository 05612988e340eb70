using GalnoRas.Metadata.Common;
using System;
using System.Linq;

namespace GalnoRas.Metadata.Standards.Iptc
{
    /// <summary>
    /// IPTC Record set.
    /// </summary>
    public sealed class IptcRecordSet : CustomPackage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IptcRecordSet"/> class with the specified data sets.
        /// </summary>
        /// <param name="dataSets">The data sets.</param>
        public IptcRecordSet(IptcDataSet[] dataSets) : base(MetadataType.Iptc)
        {
            // Each data set goes through Add, so data sets that share a record number are merged
            // into one record instead of replacing each other. A null element throws
            // ArgumentNullException from Add.
            foreach (IptcDataSet dataSet in dataSets)
            {
                Add(dataSet);
            }
        }

        /// <summary>
        /// Sets the envelope record.
        /// </summary>
        /// <value>
        /// The envelope record.
        /// </value>
        public IptcEnvelopeRecord EnvelopeRecord { set { Set((byte)IptcRecordType.EnvelopeRecord, value); } }

        /// <summary>
        /// Sets the application record.
        /// </summary>
        /// <value>
        /// The application record.
        /// </value>
        public IptcApplicationRecord ApplicationRecord { set { Set((byte)IptcRecordType.ApplicationRecord, value); } }

        /// <summary>
        /// Gets the record by the specified record number.
        /// </summary>
        /// <value>
        /// The record.
        /// </value>
        /// <param name="recordNumber">The record number.</param>
        /// <returns>The record associated with the specified record number; otherwise, <see langword="null"/>.</returns>
        public IptcRecord this[byte recordNumber]
        {
            get
            {
                // Records are stored under the key built by FormatNumber, so lookup must format
                // the number the same way. A missing record gives null rather than an exception.
                var property = this[IptcRecord.FormatNumber(recordNumber)];
                return property == null ? null : property.Value.ToClass<IptcRecord>();
            }
        }

        /// <summary>
        /// Gets the data set by the specified record number and data set number.
        /// </summary>
        /// <value>
        /// The data set.
        /// </value>
        /// <param name="recordNumber">The record number.</param>
        /// <param name="dataSetNumber">The data set number.</param>
        /// <returns>The data set associated with the specified record number and data set number; otherwise, <see langword="null"/>.</returns>
        public IptcDataSet this[byte recordNumber, byte dataSetNumber]
        {
            get
            {
                // Null when the record is absent, so callers need not look up the record first.
                var record = this[recordNumber];
                return record == null ? null : record[dataSetNumber];
            }
        }

        /// <summary>
        /// Sets or replaces the data set.
        /// </summary>
        /// <param name="dataSet">The data set.</param>
        /// <exception cref="ArgumentNullException"><paramref name="dataSet"/> is <see langword="null"/>.</exception>
        public void Set(IptcDataSet dataSet)
        {
            ArgumentGuard.ThrowIfNull(dataSet, nameof(dataSet));

            // The record must exist first, or the indexer below would return null.
            EnsureRecordExists(dataSet.RecordNumber);
            // Set and Add differ only in this call: AddDataSet here, MergeDataSet in Add.
            this[dataSet.RecordNumber].AddDataSet(dataSet);
        }

        /// <summary>
        /// Adds the data set.
        /// </summary>
        /// <param name="dataSet">The data set.</param>
        /// <exception cref="ArgumentNullException"><paramref name="dataSet"/> is <see langword="null"/>.</exception>
        public void Add(IptcDataSet dataSet)
        {
            ArgumentGuard.ThrowIfNull(dataSet, nameof(dataSet));

            EnsureRecordExists(dataSet.RecordNumber);
            this[dataSet.RecordNumber].MergeDataSet(dataSet);
        }

        /// <summary>
        /// Creates an empty record for the number only when none is stored; an existing record is
        /// left as it is.
        /// </summary>
        private void EnsureRecordExists(byte recordNumber)
        {
            var name = IptcRecord.FormatNumber(recordNumber);
            if (!ContainsKey(name))
            {
                // The enum cast does not validate, so unknown numbers fall through to a plain
                // IptcRecord. The application and envelope numbers get their typed classes, so the
                // typed setters and casts work on them.
                var recordType = (IptcRecordType)recordNumber;
                IptcRecord record;
                if (recordType == IptcRecordType.ApplicationRecord)
                    record = new IptcApplicationRecord();
                else if (recordType == IptcRecordType.EnvelopeRecord)
                    record = new IptcEnvelopeRecord();
                else
                    record = new IptcRecord(recordNumber);

                // Keeps a newly created record's store state in line with the set: if the set's
                // store is dirty, the record's store is reset too.
                if (IsStoreDirty())
                    record.ResetStore();

                SetValue(name, (object)record);
            }
        }

        /// <summary>
        /// Removes the specified data set.
        /// </summary>
        /// <param name="recordNumber">The record number from which the data set is removed.</param>
        /// <param name="dataSetNumber">The data set number to remove.</param>
        /// <returns><see langword="true"/> if data set is successfully removed; otherwise, <see langword="false"/>.</returns>
        public bool Remove(byte recordNumber, byte dataSetNumber)
        {
            var record = this[recordNumber];
            if (record != null)
            {
                // Data set keys combine both numbers through BuildName, so the record number is
                // needed even inside the record.
                bool result = record.TryRemoveValue(IptcDataSet.BuildName(recordNumber, dataSetNumber));
                // A record left empty is dropped, so ToList and ToDataSetList never report empty
                // records. The returned result reflects only the data set removal.
                if (record.Count == 0)
                    Remove(recordNumber);
                return result;
            }
            else
                return false;
        }

        /// <summary>
        /// Removes all records and data sets.
        /// </summary>
        public void Clear()
        {
            RemoveAllValues();
        }

        /// <summary>
        /// Removes the specified record from the set.
        /// </summary>
        /// <param name="recordNumber">The record number to remove.</param>
        /// <returns><see langword="true"/> if record is successfully removed; otherwise, <see langword="false"/>.</returns>
        public bool Remove(byte recordNumber)
        {
            // False when no record with that number is stored.
            return TryRemoveValue(IptcRecord.FormatNumber(recordNumber));
        }

        /// <summary>
        /// Returns the data set list.
        /// </summary>
        /// <returns>The data sets contained in the record set.</returns>
        public IReadOnlyList<IptcDataSet> ToDataSetList()
        {
            ReadOnlyList<IptcDataSet> result = new ReadOnlyList<IptcDataSet>();

            // Data sets come out record by record in the set's enumeration order. Null or
            // null-valued properties are skipped instead of reaching ToClass.
            foreach (MetadataProperty property in this)
            {
                if (property.Value != null && !property.Value.IsNullValue())
                    foreach (IptcDataSet dataSet in property.Value.ToClass<IptcRecord>())
                        result.AddItem(dataSet);
            }
            return result;
        }

        /// <summary>
        /// Returns the record list.
        /// </summary>
        /// <returns>The records contained in the record set.</returns>
        public IReadOnlyList<IptcRecord> ToList()
        {
            ReadOnlyList<IptcRecord> result = new ReadOnlyList<IptcRecord>();

            foreach (MetadataProperty property in this)
            {
                if (property.Value == null)
                    continue;

                if (!property.Value.IsNullValue())
                    result.AddItem(property.Value.ToClass<IptcRecord>());
            }
            return result;
        }

        /// <summary>
        /// Replaces any record already stored under the same number.
        /// </summary>
        internal void AddRecord(IptcRecord record)
        {
            ArgumentGuard.ThrowIfNull(record, nameof(record));

            Set(record.RecordNumber, record);
        }

        internal override void ResetStore()
        {
            base.ResetStore();

            // Records keep their own stores, so resetting only the base would leave them still
            // reporting changes.
            foreach (var record in ToList())
                record.ResetStore();
        }

        internal override bool IsModified()
        {
            // A change inside any record counts as a change of the set, even when the set's own
            // store is unchanged.
            foreach (var record in ToList())
            {
                if (record.IsModified())
                    return true;
            }
            return base.IsModified();
        }

        internal override MetadataProperty CreateProperty(string name, PropertyValue value)
        {
            // Record keys are built at run time, so a descriptor is registered on first use. Each
            // one allows removal only.
            if (!GetDescriptorMap().ContainsKey(name))
                GetDescriptorMap().Add(name, new PropertyDescriptor(name, MetadataPropertyType.Metadata, PropertyAccessLevels.Remove));

            return base.CreateProperty(name, value);
        }

        private void Set(byte recordNumber, IptcRecord value)
        {
            // Assigning null through EnvelopeRecord or ApplicationRecord removes that record.
            if (value != null)
            {
                SetValue(IptcRecord.FormatNumber(recordNumber), (object)value);

                // Same rule as for new records: a record stored while the set's store is dirty has
                // its own store reset.
                if (IsStoreDirty())
                    value.ResetStore();
            }
            else
                RemoveValue(IptcRecord.FormatNumber(recordNumber));
        }

        private T Get<T>(IptcRecordType recordType) where T : IptcRecord
        {
            return (T)this[(byte)recordType];
        }
    }
}
