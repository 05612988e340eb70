/*
 * Declares the iptc-prefixed XMP properties this package exposes, each as a descriptor built by an
 * inherited helper from a property name, an access level and one or more tags. The getter is a C#
 * iterator, so the entries are produced lazily in the order written, and the body runs again on
 * every enumeration.
 */
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Standards.Xmp.Schemes
{
    /// <summary>
    /// Represents the Xmp IIM package.
    /// </summary>
    public sealed class XmpIptcIimPackage : XmpPackage
    {
        /// <summary>
        /// Gets the descriptors.
        /// </summary>
        public override IEnumerable<PropertyDescriptor> Descriptors
        {
            // Every descriptor here gets PropertyAccessLevels.Full, and the three array entries
            // (one iptc:Description and the two artwork-or-object entries) are declared with
            // XmpArrayType.Unordered rather than Ordered.
            get
            {
                yield return Alt<XmpText>("iptc:Description", PropertyAccessLevels.Full, Tags.Content.Subject);
                yield return Array<XmpText>("iptc:Description", XmpArrayType.Unordered, PropertyAccessLevels.Full, Tags.Content.Subject);
                yield return Simple<XmpDate>("iptc:DateCreated", PropertyAccessLevels.Full, Tags.Time.Published);
                yield return Simple<XmpDate>("iptc:DigitalCreationDate", PropertyAccessLevels.Full, Tags.Time.Expired);
                yield return Simple<XmpDate>("iptc:TimeCreated", PropertyAccessLevels.Full, Tags.Time.Created);
                yield return Simple<XmpText>("iptc:ArtworkOrObjectCatalogueStatus", PropertyAccessLevels.Full, Tags.Tool.Software);
                yield return Simple<XmpText>("iptc:ArtworkOrObjectCatalogueId", PropertyAccessLevels.Full, Tags.Tool.SoftwareVersion);
                yield return Simple<XmpText>("iptc:ArtworkOrObjectCatalogueScanId", PropertyAccessLevels.Full, Tags.Content.Language);
                yield return Array<XmpText>("iptc:ArtworkOrObjectCopyrightNotice", XmpArrayType.Unordered, PropertyAccessLevels.Full, Tags.PropertyType.Location);
                yield return Array<XmpText>("iptc:ArtworkOrObjectRights", XmpArrayType.Unordered, PropertyAccessLevels.Full, Tags.PropertyType.Location);
            }
        }
    }
}
