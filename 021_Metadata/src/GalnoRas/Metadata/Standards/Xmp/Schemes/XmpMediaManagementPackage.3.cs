using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Standards.Xmp.Schemes
{
    /// <summary>
    /// Represents the Xmp Media Management package.
    /// </summary>
    public sealed class XmpMediaManagementPackage : XmpPackage
    {
        /// <summary>
        /// Gets the descriptors.
        /// </summary>
        public override IEnumerable<PropertyDescriptor> Descriptors
        {
            get
            {
                // This struct descriptor is yielded first and gets only the Remove access level.
                yield return Struct<XmpResourceRef>("xmpMM:DerivedFrom", PropertyAccessLevels.Remove, Tags.Origin.Source);

                yield return Simple<XmpText>("xmpMM:DocumentID", PropertyAccessLevels.Full, Tags.PropertyType.Identifier);
                yield return Simple<XmpText>("xmpMM:OriginalDocumentID", PropertyAccessLevels.Full, Tags.Origin.Source);
                yield return Simple<XmpText>("xmpMM:InstanceID", PropertyAccessLevels.Full, Tags.Content.Version);
                // History is an ordered array of versions, so entry order carries meaning. It gets
                // Remove rather than Full access.
                yield return Array<XmpVersion>("xmpMM:History", XmpArrayType.Ordered, PropertyAccessLevels.Remove, Tags.Content.Version);
            }
        }
    }
}
