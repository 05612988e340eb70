using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;
using System.Collections.Generic;

namespace GalnoRas.Metadata.Formats.Document
{
    /// <summary>
    /// Represents a Microsoft Word comment metadata.
    /// </summary>
    public sealed partial class WordProcessingComment : CustomPackage
    {
        /// <summary>
        /// Returns descriptors of all metadata properties within the package.
        /// </summary>
        /// <returns>An enumerator that iterates through descriptors of all metadata properties within the package.</returns>
        public override IEnumerable<PropertyDescriptor> Descriptors
        {
            // Each enumeration builds new descriptors in this order, and nameof keeps each
            // descriptor's name matched to its property.
            get
            {
                // Id can only be read, while the properties below also accept updates.
                yield return new PropertyDescriptor(nameof(this.Id), MetadataPropertyType.Integer, PropertyAccessLevels.Read);
                yield return new PropertyDescriptor(nameof(this.Author), MetadataPropertyType.String, PropertyAccessLevels.Update);
                yield return new PropertyDescriptor(nameof(this.AuthorId), MetadataPropertyType.String, PropertyAccessLevels.Update);
                yield return new PropertyDescriptor(nameof(this.AuthorInitial), MetadataPropertyType.String, PropertyAccessLevels.Update);
                yield return new PropertyDescriptor(nameof(this.DateTime), MetadataPropertyType.DateTime, PropertyAccessLevels.Update);
            }
        }
    }
}
