/*
 * Declares the data sets of an IPTC envelope record as a lazy iterator, building each id from this
 * record's RecordNumber and a data set number through IptcDataSet.GetDataSetId. All nine entries
 * get full access, and only the first two carry tags.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Standards.Iptc
{
    /// <summary>
    /// Represents IPTC IIM Envelope Record. 
    /// Contains all metadata supported by IPTC IIM specification for this record element.
    /// </summary>
    public sealed class IptcEnvelopeRecord : IptcRecord
    {
        /// <summary>
        /// Returns enumerator allowing to get metadata properties.
        /// </summary>
        /// <returns>Returns metadata properties enumerator.</returns>
        public override IEnumerator<PropertyDescriptor> GetEnumerator()
        {
            // 0x14 is declared as an Integer yet tagged as the file format, and 0x32 below is
            // tagged as an identifier.
            yield return new IptcPropertyDescriptor(IptcDataSet.GetDataSetId(RecordNumber, 0x14), MetadataPropertyType.Integer, PropertyAccessLevels.Full, Tags.Content.FileFormat);
            yield return new IptcPropertyDescriptor(IptcDataSet.GetDataSetId(RecordNumber, 0x32), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.PropertyType.Identifier);
            yield return new IptcPropertyDescriptor(IptcDataSet.GetDataSetId(RecordNumber, 0x78), MetadataPropertyType.Integer, PropertyAccessLevels.Full);
            yield return new IptcPropertyDescriptor(IptcDataSet.GetDataSetId(RecordNumber, 0x7A), MetadataPropertyType.Integer, PropertyAccessLevels.Full);
            // 0x00 also appears in the application record, where it is an Integer too; each record
            // passes its own RecordNumber to GetDataSetId for it.
            yield return new IptcPropertyDescriptor(IptcDataSet.GetDataSetId(RecordNumber, 0x00), MetadataPropertyType.Integer, PropertyAccessLevels.Full);
            yield return new IptcPropertyDescriptor(IptcDataSet.GetDataSetId(RecordNumber, 0x16), MetadataPropertyType.Integer, PropertyAccessLevels.Full);
            yield return new IptcPropertyDescriptor(IptcDataSet.GetDataSetId(RecordNumber, 0x05), MetadataPropertyType.String, PropertyAccessLevels.Full);
            yield return new IptcPropertyDescriptor(IptcDataSet.GetDataSetId(RecordNumber, 0x1e), MetadataPropertyType.String, PropertyAccessLevels.Full);
            // 0x46 is the only DateTime entry in this record.
            yield return new IptcPropertyDescriptor(IptcDataSet.GetDataSetId(RecordNumber, 0x46), MetadataPropertyType.DateTime, PropertyAccessLevels.Full);
        }
    }
}
