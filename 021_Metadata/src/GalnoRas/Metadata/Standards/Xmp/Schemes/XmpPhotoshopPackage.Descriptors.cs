/*
 * Supplies the descriptors for the photoshop-prefixed properties as a lazy iterator, yielding
 * seventeen entries in the order written each time it is enumerated. Every entry gets
 * PropertyAccessLevels.Full, and only SupplementalCategory is an array, declared Unordered.
 */
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Standards.Xmp.Schemes
{
	/// <summary>
	/// Represents the Xmp Photoshop package.
	/// </summary>
    public sealed partial class XmpPhotoshopPackage : XmpPackage
    {
        /// <summary>
        /// Gets the descriptors.
        /// </summary>
        public override IEnumerable<PropertyDescriptor> Descriptors
        {
            // Several entries share a tag. City, Country and State all map to
            // Tags.PropertyType.Location, and ColorMode and ICCProfile both map to
            // Tags.PropertyType.Color.
            get
            {
                yield return Simple<XmpText>("photoshop:AuthorsPosition", PropertyAccessLevels.Full, Tags.Content.Title);
                yield return Simple<XmpText>("photoshop:CaptionWriter", PropertyAccessLevels.Full, Tags.Person.Contributor);
                yield return Simple<XmpText>("photoshop:Category", PropertyAccessLevels.Full, Tags.Content.Type);
                yield return Simple<XmpText>("photoshop:City", PropertyAccessLevels.Full, Tags.PropertyType.Location);
                // ColorMode and, further down, Urgency are typed XmpInteger. The other simple
                // entries are text, except DateCreated, which is XmpDate.
                yield return Simple<XmpInteger>("photoshop:ColorMode", PropertyAccessLevels.Full, Tags.PropertyType.Color);
                yield return Simple<XmpText>("photoshop:Country", PropertyAccessLevels.Full, Tags.PropertyType.Location);
                // Credit, Headline, Instructions, LegacyIPTCDigest, SupplementalCategory,
                // TransmissionReference and Urgency are passed no tag argument.
                yield return Simple<XmpText>("photoshop:Credit", PropertyAccessLevels.Full);
                yield return Simple<XmpDate>("photoshop:DateCreated", PropertyAccessLevels.Full, Tags.Time.IntellectualContentCreated);
                yield return Simple<XmpText>("photoshop:Headline", PropertyAccessLevels.Full);
                yield return Simple<XmpText>("photoshop:Instructions", PropertyAccessLevels.Full);
                yield return Simple<XmpText>("photoshop:ICCProfile", PropertyAccessLevels.Full, Tags.PropertyType.Color);
                yield return Simple<XmpText>("photoshop:LegacyIPTCDigest", PropertyAccessLevels.Full);
                yield return Simple<XmpText>("photoshop:Source", PropertyAccessLevels.Full, Tags.Origin.Source);
                yield return Simple<XmpText>("photoshop:State", PropertyAccessLevels.Full, Tags.PropertyType.Location);
                yield return Array<XmpText>("photoshop:SupplementalCategory", XmpArrayType.Unordered, PropertyAccessLevels.Full);
                yield return Simple<XmpText>("photoshop:TransmissionReference", PropertyAccessLevels.Full);
                yield return Simple<XmpInteger>("photoshop:Urgency", PropertyAccessLevels.Full);
            }
        }
    }
}
