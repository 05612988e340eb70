/*
 * Lists the metadata properties of a CAD drawing as descriptors carrying string-table names,
 * types, access levels and tagging categories. The first three are read-only integers. The rest
 * take their access level from the instance's accessLevels field, so this method has to be an
 * instance member rather than static.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;
using System.Collections.Generic;

namespace GalnoRas.Metadata.Formats.Cad
{
    /// <summary>
    /// Represents custom package for CAD drawing files (DWG, DXF, etc.).
    /// </summary>
    public sealed partial class CadPackage : CustomPackage
    {
        #region private methods

        private IEnumerable<PropertyDescriptor> ParseProperties()
        {
            // The version integer is interpreted through the CadAcadVersion enum type and is also
            // tagged as a software version.
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287250), MetadataPropertyType.Integer, PropertyAccessLevels.Read, new EnumValueInterpreter4(typeof(CadAcadVersion)), new PropertyTag[] { Tags.Tool.SoftwareVersion });
            // This integer and the next both carry the Measure tag and differ only by name.
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287236), MetadataPropertyType.Integer, PropertyAccessLevels.Read, new PropertyTag[] { Tags.PropertyType.Measure });
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287281), MetadataPropertyType.Integer, PropertyAccessLevels.Read, new PropertyTag[] { Tags.PropertyType.Measure });

            // From here on, access comes from this.accessLevels. The iterator is lazy, so the
            // field is read when enumeration reaches each line, not when ParseProperties is
            // called. Any change to the field before that point changes the access level yielded.
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287269), MetadataPropertyType.String, this.accessLevels, new PropertyTag[] { Tags.Person.Creator });
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287322), MetadataPropertyType.String, this.accessLevels, new PropertyTag[] { Tags.Content.Comment });
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287305), MetadataPropertyType.String, this.accessLevels, new PropertyTag[] { Tags.PropertyType.Link });
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287349), MetadataPropertyType.String, this.accessLevels, new PropertyTag[] { Tags.Content.Keywords });
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287340), MetadataPropertyType.String, this.accessLevels, new PropertyTag[] { Tags.Person.Editor });
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287382), MetadataPropertyType.String, this.accessLevels, new PropertyTag[] { Tags.Content.Version });
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287363), MetadataPropertyType.String, this.accessLevels, new PropertyTag[] { Tags.Content.Subject });
            // Uses the same string-table key as the ID3v1 title entry, so both packages give their
            // title property the same name.
            yield return new PropertyDescriptor(StringTable.GetTagName(-510282983), MetadataPropertyType.String, this.accessLevels, new PropertyTag[] { Tags.Content.Title });

            // Creation and modification times are typed DateTime, unlike the string-typed date in
            // the audio tag descriptors.
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287409), MetadataPropertyType.DateTime, this.accessLevels, new PropertyTag[] { Tags.Time.Created });
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287455), MetadataPropertyType.DateTime, this.accessLevels, new PropertyTag[] { Tags.Time.Modified });
        }

        #endregion
    }
}
