/*
 * Lists the envelope record's property descriptors, one list-value descriptor per data set. Each
 * is named from this record's number and a data set number, and has a value type and full access.
 * Two of them also carry a tag.
 */
using System.Collections;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;
using S = GalnoRas.Metadata.Standards.Iptc.IptcDataSet;
using T = GalnoRas.Metadata.Tagging.Tags;
using V = GalnoRas.Metadata.Common.PropertyAccessLevels;

namespace GalnoRas.Metadata.Standards.Iptc
{
    /// <summary>
    /// Represents the IPTC envelope record.
    /// </summary>
    public sealed class IptcEnvelopeRecord : IptcRecord
    {
        /// <summary>
        /// The new modifier hides the inherited GetProperties instead of overriding it. As an
        /// iterator, it builds fresh descriptors each time it is enumerated.
        /// </summary>
        private new IEnumerable<PropertyDescriptor> GetProperties()
        {
            // Only this descriptor and the next carry tags. Data set 20 is marked as the file
            // format, and 50 as an identifier.
            yield return new ListValueDescriptor(S.BuildName(RecordNumber, 20), MetadataPropertyType.Integer, V.Full, T.Content.FileFormat);
            yield return new ListValueDescriptor(S.BuildName(RecordNumber, 50), MetadataPropertyType.String, V.Full, T.PropertyType.Identifier);
            yield return new ListValueDescriptor(S.BuildName(RecordNumber, 120), MetadataPropertyType.Integer, V.Full);
            yield return new ListValueDescriptor(S.BuildName(RecordNumber, 122), MetadataPropertyType.Integer, V.Full);
            // The data set numbers are not in ascending order, with 0 after 122. The descriptors
            // come out in the order written here.
            yield return new ListValueDescriptor(S.BuildName(RecordNumber, 0), MetadataPropertyType.Integer, V.Full);
            yield return new ListValueDescriptor(S.BuildName(RecordNumber, 22), MetadataPropertyType.Integer, V.Full);
            yield return new ListValueDescriptor(S.BuildName(RecordNumber, 5), MetadataPropertyType.String, V.Full);
            yield return new ListValueDescriptor(S.BuildName(RecordNumber, 30), MetadataPropertyType.String, V.Full);
            // Data set 70 is the only one typed as DateTime. The others are integers or strings.
            yield return new ListValueDescriptor(S.BuildName(RecordNumber, 70), MetadataPropertyType.DateTime, V.Full);
        }
    }
}
