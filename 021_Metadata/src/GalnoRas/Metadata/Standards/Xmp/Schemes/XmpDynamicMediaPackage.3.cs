/*
 * Exposes selected Dynamic Media properties. Properties() lazily yields descriptors that each link
 * a property to a tag in the Tags catalog, starting with CameraModel and ending with ReleaseDate.
 */
namespace GalnoRas.Metadata.Standards.Xmp.Schemes
{
    using System.Collections.Generic;
    using GalnoRas.Metadata.Common;
    using GalnoRas.Metadata.Tagging;
    using static GalnoRas.Metadata.Tagging.Tags;

    using DynamicMediaProps = GalnoRas.Metadata.Standards.Xmp.Schemes.XmpNamespaces.DynamicMediaProperties;

    /// <summary>
    /// Represents Dynamic Media metadata <see href="https://www.adobe.com/devnet/xmp/pdfs/XMP_Namespaces_Feb_2008.pdf">XMP namespace</see>.
    /// </summary>
    public sealed class XmpDynamicMediaPackage : XmpPackage
    {
        /// <summary>
        /// Returns the <see cref="PropertyDescriptor"/>s presented in the package which can be get and/or set.
        /// </summary>
        protected override IEnumerable<PropertyDescriptor> Properties()
        {
            yield return DescribeProperty<XmpText>(DynamicMediaProps.CameraModel, Tool.Hardware);
            yield return DescribeProperty<XmpText>(DynamicMediaProps.DirectorName, Person.Client);
            // Scene and RelatedAudio are both tagged Content.Comment, so two descriptors share
            // that tag.
            yield return DescribeProperty<XmpText>(DynamicMediaProps.Scene, Content.Comment);
            // Duration is the only time-typed value here and the only entry that passes an access
            // level, Remove.
            yield return DescribeProperty<XmpTime>(DynamicMediaProps.Duration, PropertyAccessLevels.Remove, Time.Duration);
            yield return DescribeProperty<XmpText>(DynamicMediaProps.Good, Content.Type);
            yield return DescribeProperty<XmpText>(DynamicMediaProps.RelatedAudio, Content.Comment);
            // ReleaseDate is a date tagged as the publication time.
            yield return DescribeProperty<XmpDate>(DynamicMediaProps.ReleaseDate, Time.Published);
        }
    }
}
