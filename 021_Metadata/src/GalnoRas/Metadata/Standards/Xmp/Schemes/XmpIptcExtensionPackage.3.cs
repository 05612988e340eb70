/*
 * Exposes a set of IPTC Extension properties. Properties() lazily yields descriptors that each
 * carry a tag from the Tags catalog, and several of them share the same tag.
 */
namespace GalnoRas.Metadata.Standards.Xmp.Schemes
{
    using System.Collections.Generic;
    using GalnoRas.Metadata.Common;
    using GalnoRas.Metadata.Tagging;
    using static GalnoRas.Metadata.Tagging.Tags;

    using IptcExtensionProps = GalnoRas.Metadata.Standards.Xmp.Schemes.XmpNamespaces.IptcExtensionProperties;

    /// <summary>
    /// Represents <see href="https://www.iptc.org/std/photometadata/specification/IPTC-PhotoMetadata#the-iptc-extension-schema-for-xmp">IPTC Extension</see> metadata standard.
    /// </summary>
    public sealed class XmpIptcExtensionPackage : XmpPackage
    {
        /// <summary>
        /// Returns the <see cref="PropertyDescriptor"/>s presented in the package which can be get and/or set.
        /// </summary>
        protected override IEnumerable<PropertyDescriptor> Properties()
        {
            // ModelAge is a single text value, while PersonInImageAge below is an unordered array
            // of integers. Both of them, and PersonInImageName, share the Person.Model tag.
            yield return DescribeProperty<XmpText>(IptcExtensionProps.ModelAge, Person.Model);
            // The organisation name and code are both unordered arrays tagged Corporate.Company.
            yield return DescribeProperty<XmpText>(IptcExtensionProps.OrganisationInImageName, XmpArrayType.Unordered, Corporate.Company);
            yield return DescribeProperty<XmpText>(IptcExtensionProps.OrganisationInImageCode, XmpArrayType.Unordered, Corporate.Company);
            yield return DescribeProperty<XmpInteger>(IptcExtensionProps.PersonInImageAge, XmpArrayType.Unordered, Person.Model);
            yield return DescribeProperty<XmpText>(IptcExtensionProps.PersonInImageName, XmpArrayType.Unordered, Person.Model);
            // PersonInImageWDetails is the only single-valued entry besides ModelAge, and it is
            // tagged as an identifier.
            yield return DescribeProperty<XmpText>(IptcExtensionProps.PersonInImageWDetails, Tags.PropertyType.Identifier);
        }
    }
}
