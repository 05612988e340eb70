/*
 * Maps Dublin Core elements to descriptors. Properties() lazily yields one descriptor per element,
 * with its array kind (ordered or unordered) where the element is a list and a tag from the Tags
 * catalog where one applies.
 */
namespace GalnoRas.Metadata.Standards.Xmp.Schemes
{
    using System.Collections.Generic;
    using GalnoRas.Metadata.Common;
    using GalnoRas.Metadata.Tagging;
    using static GalnoRas.Metadata.Tagging.Tags;

    using DublinCoreProps = GalnoRas.Metadata.Standards.Xmp.Schemes.XmpNamespaces.DublinCoreProperties;

    /// <summary>
    /// Represents <see href="http://dublincore.org/">Dublin Core</see> metadata standard.
    /// </summary>
    public sealed class XmpDublinCorePackage : XmpPackage
    {
        /// <summary>
        /// Returns the <see cref="PropertyDescriptor"/>s presented in the package which can be get and/or set.
        /// </summary>
        protected override IEnumerable<PropertyDescriptor> Properties()
        {
            // Contributor and Creator differ in array kind: Contributor is unordered, while
            // Creator is ordered.
            yield return DescribeProperty<XmpText>(DublinCoreProps.Contributor, XmpArrayType.Unordered, Person.Contributor);
            yield return DescribeProperty<XmpText>(DublinCoreProps.Coverage);
            yield return DescribeProperty<XmpText>(DublinCoreProps.Creator, XmpArrayType.Ordered, Person.Creator);
            // Date is an ordered array of dates and has no tag.
            yield return DescribeProperty<XmpDate>(DublinCoreProps.Date, XmpArrayType.Ordered);
            // Description, Rights and Title call DescribeProperty without a type argument, unlike
            // every other entry here.
            yield return DescribeProperty(DublinCoreProps.Description, Content.Description);
            yield return DescribeProperty<XmpText>(DublinCoreProps.Format, Content.FileFormat);
            yield return DescribeProperty<XmpText>(DublinCoreProps.Identifier, Tags.PropertyType.Identifier);
            yield return DescribeProperty<XmpText>(DublinCoreProps.Language, XmpArrayType.Unordered, Content.Language);
            yield return DescribeProperty<XmpText>(DublinCoreProps.Publisher, XmpArrayType.Unordered, Person.Publisher);
            // Relation is an unordered array with no tag, and Coverage above is a single text
            // value that also has no tag.
            yield return DescribeProperty<XmpText>(DublinCoreProps.Relation, XmpArrayType.Unordered);
            yield return DescribeProperty(DublinCoreProps.Rights, Legal.Copyright);
            yield return DescribeProperty<XmpText>(DublinCoreProps.Source, Origin.Source);
            yield return DescribeProperty<XmpText>(DublinCoreProps.Subject, XmpArrayType.Unordered, Content.Subject);
            yield return DescribeProperty(DublinCoreProps.Title, Content.Title);
            // Type, like Subject, Language, Publisher and Contributor, is declared as an unordered
            // array.
            yield return DescribeProperty<XmpText>(DublinCoreProps.Type, XmpArrayType.Unordered, Content.Type);
        }
    }
}
