using System.Collections;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Formats.Document
{
    /// <summary>
    /// Represents inspection properties package for Spreadsheet documents.
    /// </summary>
    public sealed class SpreadsheetInspectionPackage : CustomPackage
    {
        /// <summary>
        /// Gets the properties available for inspection.
        /// Property name, property type, property access level, property tags (for external use).
        /// </summary>
        /// <value>Supported properties names and descriptors.</value>
        public override IEnumerable<PropertyDescriptor> Descriptors
        {
            // Each enumeration reruns this block and builds new descriptors. Every entry is a
            // MetadataArray limited to Remove access, so these items can be stripped from a
            // workbook but not edited or added.
            get
            {
                // Removable properties
                yield return new PropertyDescriptor(StringTable.GetTagName(-510291330), MetadataPropertyType.MetadataArray, PropertyAccessLevels.Remove,
                    Tags.Document.UserComment,
                    Tags.Content.Comment);
                yield return new PropertyDescriptor(StringTable.GetTagName(-510291371), MetadataPropertyType.MetadataArray, PropertyAccessLevels.Remove,
                    Tags.Document.HiddenData,
                    Tags.Document.Page);
                // This is the only entry here with the DigitalSignature tag.
                yield return new PropertyDescriptor(StringTable.GetTagName(-510286701), MetadataPropertyType.MetadataArray, PropertyAccessLevels.Remove,
                    Tags.PropertyType.DigitalSignature);
            }
        }
    }
}
