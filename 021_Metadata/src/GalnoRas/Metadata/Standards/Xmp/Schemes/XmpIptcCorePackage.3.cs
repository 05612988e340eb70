namespace GalnoRas.Metadata.Standards.Xmp.Schemes
{
    using System.Collections.Generic;
    using GalnoRas.Metadata.Common;
    using GalnoRas.Metadata.Tagging;
    using static GalnoRas.Metadata.Tagging.Tags;

    using IptcCoreProps = GalnoRas.Metadata.Standards.Xmp.Schemes.XmpNamespaces.IptcCoreProperties;

    /// <summary>
    /// Represents <see href="https://iptc.org/std/photometadata/specification/IPTC-PhotoMetadata#the-iptc-core-schema-for-xmp">IPTC Core</see> metadata standard.
    /// </summary>
    public sealed class XmpIptcCorePackage : XmpPackage
    {
        /// <summary>
        /// Returns the <see cref="PropertyDescriptor"/>s presented in the package which can be get and/or set.
        /// </summary>
        protected override IEnumerable<PropertyDescriptor> Properties()
        {
            // SubjectCode is an unordered array and shares the Content.Subject tag with the Dublin
            // Core Subject.
            yield return DescribeProperty<XmpText>(IptcCoreProps.SubjectCode, XmpArrayType.Unordered, Content.Subject);
            yield return DescribeProperty<XmpText>(IptcCoreProps.IntellectualGenre, Content.Type);
            // Location and Scene both carry PropertyType.Location, so that tag covers two
            // properties.
            yield return DescribeProperty<XmpText>(IptcCoreProps.Location, Tags.PropertyType.Location);
            yield return DescribeProperty<XmpText>(IptcCoreProps.Scene, Tags.PropertyType.Location);
        }
    }
}
