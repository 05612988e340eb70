/*
 * Lists the XMP Basic properties the package exposes. Properties() lazily yields one descriptor
 * per property, pairing the namespace member with its XMP value type and, for most entries, a tag
 * from the Tags catalog. Consumers see the descriptors in the order of the yield statements.
 */
namespace GalnoRas.Metadata.Standards.Xmp.Schemes
{
    using System.Collections.Generic;

    using GalnoRas.Metadata.Common;
    using GalnoRas.Metadata.Formats.Image;
    using GalnoRas.Metadata.Tagging;
    using static GalnoRas.Metadata.Tagging.Tags;

    using BasicProps = GalnoRas.Metadata.Standards.Xmp.Schemes.XmpNamespaces.BasicProperties;

    /// <summary>
    /// Represents Basic metadata <see href="https://developer.adobe.com/xmp/docs/XMPNamespaces/xmpbj/">XMP package</see>.
    /// </summary>
    public sealed class XmpBasicPackage : XmpPackage
    {
        /// <summary> 
        /// Returns the <see cref="PropertyDescriptor"/>s presented in the package which can be get and/or set.
        /// </summary> 
        protected override IEnumerable<PropertyDescriptor> Properties()
        {
            yield return DescribeProperty<XmpText>(BasicProps.Advisory, Tags.PropertyType.Link);
            yield return DescribeProperty<XmpDate>(BasicProps.CreateDate, Time.Created);
            yield return DescribeProperty<XmpText>(BasicProps.CreatorTool, Tool.Software);
            // Identifier is the only Basic entry declared as an array, an unordered one, and it is
            // tagged as an identifier.
            yield return DescribeProperty<XmpText>(BasicProps.Identifier, XmpArrayType.Unordered, Tags.PropertyType.Identifier);
            // Label, MetadataDate and Nickname are described with no tag argument.
            yield return DescribeProperty<XmpText>(BasicProps.Label);
            yield return DescribeProperty<XmpDate>(BasicProps.MetadataDate);
            yield return DescribeProperty<XmpDate>(BasicProps.ModifyDate, Time.Modified);
            yield return DescribeProperty<XmpText>(BasicProps.Nickname);
            yield return DescribeProperty<XmpReal>(BasicProps.Rating, Content.Rating);
            // Thumbnails is an alternative array and is the only entry here that passes an access
            // level, Remove.
            yield return DescribeProperty<XmpThumbnail>(BasicProps.Thumbnails, XmpArrayType.Alternative, PropertyAccessLevels.Remove, Content.Thumbnail);
        }
    }
}
