using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Formats.Riff
{
    /// <summary>
    /// Gets LIST INFO metadata chunk content from RIFF file (AVI or WAV).
    /// </summary>
    public sealed partial class RiffInfoPackage : CustomPackage
    {
        /// <inheritdoc />
        protected override IEnumerable<PropertyDescriptor> PropertyDescriptors
        {
            // Each enumeration reruns this iterator and builds new descriptors in the order
            // written. All are read-only strings. Two tags take values from two chunks each:
            // ARTIST and AUTH both map to Creator, and IENG and IART both map to Contributor. A
            // search by either tag can therefore match two properties. Removing a chunk here also
            // drops its tag mapping.
            get
            {
                // ARTIST chunk of RIFF INFO.
                yield return new PropertyDescriptor("ARTIST", MetadataPropertyType.String, PropertyAccessLevels.Read, Tags.Person.Creator);

                // COMMENT chunk of RIFF INFO.
                yield return new PropertyDescriptor("COMMENT", MetadataPropertyType.String, PropertyAccessLevels.Read, Tags.Content.Comment);

                // COPYRIGHT chunk of RIFF INFO.
                yield return new PropertyDescriptor("COPYRIGHT", MetadataPropertyType.String, PropertyAccessLevels.Read, Tags.Legal.Copyright);

                // ICRD chunk of RIFF INFO (date of creation).
                yield return new PropertyDescriptor("ICRD", MetadataPropertyType.String, PropertyAccessLevels.Read, Tags.Time.Created);

                // IENG chunk of RIFF INFO.
                yield return new PropertyDescriptor("IENG", MetadataPropertyType.String, PropertyAccessLevels.Read, Tags.Person.Contributor);

                // IGNR chunk of RIFF INFO.
                yield return new PropertyDescriptor("IGNR", MetadataPropertyType.String, PropertyAccessLevels.Read, Tags.Content.Type);

                // IKEY chunk of RIFF INFO.
                yield return new PropertyDescriptor("IKEY", MetadataPropertyType.String, PropertyAccessLevels.Read, Tags.Content.Keywords);

                // INAM chunk of RIFF INFO.
                yield return new PropertyDescriptor("INAM", MetadataPropertyType.String, PropertyAccessLevels.Read, Tags.Content.Title);

                // ISBJ chunk of RIFF INFO.
                yield return new PropertyDescriptor("ISBJ", MetadataPropertyType.String, PropertyAccessLevels.Read, Tags.Content.Subject);

                // ISFT chunk of RIFF INFO.
                yield return new PropertyDescriptor("ISFT", MetadataPropertyType.String, PropertyAccessLevels.Read, Tags.Tool.Software);

                // AUTH chunk of RIFF INFO for WAV
                yield return new PropertyDescriptor("AUTH", MetadataPropertyType.String, PropertyAccessLevels.Read, Tags.Person.Creator);

                // IART chunk of RIFF INFO for WAV
                yield return new PropertyDescriptor("IART", MetadataPropertyType.String, PropertyAccessLevels.Read, Tags.Person.Contributor);
            }
        }
    }
}
