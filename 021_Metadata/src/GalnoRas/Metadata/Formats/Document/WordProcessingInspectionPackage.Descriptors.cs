using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;
using System.Collections.Generic;

namespace GalnoRas.Metadata.Formats.Document
{
    /// <summary>
    /// Represents a Microsoft Word 2007+ inspection package, including hidden info, comments, revisions, etc.
    /// </summary>
    public sealed partial class WordProcessingInspectionPackage : CustomPackage
    {
        /// <summary>
        /// Returns descriptors of all metadata properties within the package.
        /// </summary>
        /// <returns>An enumerator that iterates through descriptors of all metadata properties within the package.</returns>
        public override IEnumerable<PropertyDescriptor> Descriptors
        {
            get
            {
                // Two tags are attached so that a search by either the user-comment tag or the
                // content-comment tag finds the comments.
                yield return new PropertyDescriptor(nameof(this.Comment), MetadataPropertyType.MetadataArray, PropertyAccessLevels.Remove, Tags.Document.UserComment, Tags.Content.Comment);
                yield return new PropertyDescriptor(nameof(this.Field), MetadataPropertyType.MetadataArray, PropertyAccessLevels.Remove, Tags.Document.Field);
                // Hidden data is exposed as plain strings, not as nested metadata packages.
                yield return new PropertyDescriptor(nameof(this.HiddenData), MetadataPropertyType.StringArray, PropertyAccessLevels.Remove, Tags.Document.HiddenData);
                yield return new PropertyDescriptor(nameof(this.SignatureLine), MetadataPropertyType.MetadataArray, PropertyAccessLevels.Remove, Tags.PropertyType.DigitalSignature);
                // Revisions can only be read, while the arrays above can also be removed.
                yield return new PropertyDescriptor(nameof(this.Revision), MetadataPropertyType.MetadataArray, PropertyAccessLevels.Read, Tags.Document.Revision);
            }
        }
    }
}
