/*
 * Declares the data sets of an IPTC application record as a lazy iterator of
 * IptcPropertyDescriptor objects, created afresh on each enumeration. Each id comes from
 * IptcDataSet.GetDataSetId, called with this record's RecordNumber and a data set number, so the
 * envelope record can use the same numbers. All 28 entries get full access. The type marks a value
 * as a string, integer or date-time, and the optional tag places it in a shared category.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Standards.Iptc
{
    /// <summary>
    /// Represents IPTC IIM Application Record.
    /// Contains all metadata supported by IPTC IIM specification for this record element.
    /// </summary>
    public sealed class IptcApplicationRecord : IptcRecord
    {
        /// <summary>
        /// Returns enumerator allowing to get metadata properties.
        /// </summary>
        /// <returns>Returns metadata properties enumerator.</returns>
        public override IEnumerator<PropertyDescriptor> GetEnumerator()
        {
            // The order is not numeric, and hex literals such as 0x50 (80) are mixed with decimal
            // ones such as 105, so check both forms before adding an entry to avoid repeating a
            // number.
            yield return new IptcPropertyDescriptor(IptcDataSet.GetDataSetId(this.RecordNumber, 0x50), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.Person.Creator);
            // Data sets 0x1a, 0x1b, 90, 92, 95, 100 and 101 all share the Location tag, so the tag
            // alone does not single out one entry.
            yield return new IptcPropertyDescriptor(IptcDataSet.GetDataSetId(this.RecordNumber, 0x1a), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.PropertyType.Location);
            yield return new IptcPropertyDescriptor(IptcDataSet.GetDataSetId(this.RecordNumber, 0x1b), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.PropertyType.Location);
            // 0x37 and 0x1e are declared as DateTime; the envelope record declares 0x1e (30) as a
            // String, and the two are told apart only by the record number passed to GetDataSetId.
            yield return new IptcPropertyDescriptor(IptcDataSet.GetDataSetId(this.RecordNumber, 0x37), MetadataPropertyType.DateTime, PropertyAccessLevels.Full, Tags.Time.IntellectualContentCreated);
            yield return new IptcPropertyDescriptor(IptcDataSet.GetDataSetId(this.RecordNumber, 0x1e), MetadataPropertyType.DateTime, PropertyAccessLevels.Full, Tags.Time.Published);
            // 105 and 120 both carry the Description tag.
            yield return new IptcPropertyDescriptor(IptcDataSet.GetDataSetId(this.RecordNumber, 105), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.Content.Description);
            yield return new IptcPropertyDescriptor(IptcDataSet.GetDataSetId(this.RecordNumber, 116), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.Legal.Copyright);
            yield return new IptcPropertyDescriptor(IptcDataSet.GetDataSetId(this.RecordNumber, 90), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.PropertyType.Location);
            yield return new IptcPropertyDescriptor(IptcDataSet.GetDataSetId(this.RecordNumber, 120), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.Content.Description);
            yield return new IptcPropertyDescriptor(IptcDataSet.GetDataSetId(this.RecordNumber, 0x19), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.Content.Keywords);
            yield return new IptcPropertyDescriptor(IptcDataSet.GetDataSetId(this.RecordNumber, 70), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.Tool.SoftwareVersion);
            // Data set 0x00 is the only Integer entry in this record and has no tag.
            yield return new IptcPropertyDescriptor(IptcDataSet.GetDataSetId(this.RecordNumber, 0x00), MetadataPropertyType.Integer, PropertyAccessLevels.Full);
            yield return new IptcPropertyDescriptor(IptcDataSet.GetDataSetId(this.RecordNumber, 0x55), MetadataPropertyType.String, PropertyAccessLevels.Full);
            yield return new IptcPropertyDescriptor(IptcDataSet.GetDataSetId(this.RecordNumber, 0x0f), MetadataPropertyType.String, PropertyAccessLevels.Full);
            yield return new IptcPropertyDescriptor(IptcDataSet.GetDataSetId(this.RecordNumber, 0x76), MetadataPropertyType.String, PropertyAccessLevels.Full);
            yield return new IptcPropertyDescriptor(IptcDataSet.GetDataSetId(this.RecordNumber, 0x6e), MetadataPropertyType.String, PropertyAccessLevels.Full);
            yield return new IptcPropertyDescriptor(IptcDataSet.GetDataSetId(this.RecordNumber, 0x16), MetadataPropertyType.String, PropertyAccessLevels.Full);
            yield return new IptcPropertyDescriptor(IptcDataSet.GetDataSetId(this.RecordNumber, 0x2d), MetadataPropertyType.String, PropertyAccessLevels.Full);
            yield return new IptcPropertyDescriptor(IptcDataSet.GetDataSetId(this.RecordNumber, 0x41), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.Tool.Software);
            yield return new IptcPropertyDescriptor(IptcDataSet.GetDataSetId(this.RecordNumber, 92), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.PropertyType.Location);
            yield return new IptcPropertyDescriptor(IptcDataSet.GetDataSetId(this.RecordNumber, 95), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.PropertyType.Location);
            yield return new IptcPropertyDescriptor(IptcDataSet.GetDataSetId(this.RecordNumber, 100), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.PropertyType.Location);
            yield return new IptcPropertyDescriptor(IptcDataSet.GetDataSetId(this.RecordNumber, 101), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.PropertyType.Location);
            yield return new IptcPropertyDescriptor(IptcDataSet.GetDataSetId(this.RecordNumber, 0x73), MetadataPropertyType.String, PropertyAccessLevels.Full);
            // 0x7a (122) is a String here but an Integer in the envelope record, and 0x16 also
            // differs in type between the two records.
            yield return new IptcPropertyDescriptor(IptcDataSet.GetDataSetId(this.RecordNumber, 0x7a), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.Person.Contributor);
            yield return new IptcPropertyDescriptor(IptcDataSet.GetDataSetId(this.RecordNumber, 0x2f), MetadataPropertyType.DateTime, PropertyAccessLevels.Full);
            yield return new IptcPropertyDescriptor(IptcDataSet.GetDataSetId(this.RecordNumber, 0x25), MetadataPropertyType.DateTime, PropertyAccessLevels.Full);
            // The last three DateTime entries, 0x2f, 0x25 and 0x3e, carry no tag.
            yield return new IptcPropertyDescriptor(IptcDataSet.GetDataSetId(this.RecordNumber, 0x3e), MetadataPropertyType.DateTime, PropertyAccessLevels.Full);
        }
    }
}
