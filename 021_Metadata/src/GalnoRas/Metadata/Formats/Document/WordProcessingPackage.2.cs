/*
 * Declares the fixed set of metadata properties that a word-processing document package exposes,
 * as a lazily built sequence of descriptors. Each descriptor pairs a name fetched from
 * StringTable.GetTagName with a value type, an access level and one or more tags that classify it.
 * Because the sequence comes from a C# iterator, descriptors are constructed only as a caller
 * enumerates, and each new enumeration creates a fresh set. The tags let a caller pick subsets,
 * such as entries marked Tags.Document.Statistic, without knowing the names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Standards.DublinCore;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Formats.Document
{
    /// <summary>
    /// Represents package of office word processing document metadata.
    /// </summary>
    public class WordProcessingPackage : DocumentPackage
    {
        /// <summary>
        /// Gets all supported properties.
        /// </summary>
        /// <returns>A collection of properties.</returns>
        public override IEnumerable<PropertyDescriptor> GetDefaultDescriptors()
        {
            // Descriptors come out in the order written here, so a consumer that depends on
            // position sees this entry first, and reordering the yields changes what it sees.
            // Every entry in the list carries Tags.Document.BuiltIn.
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287269), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.Person.Creator, Tags.Document.BuiltIn);
            // This entry and six more below it share the same integer type, full access and the
            // Measure and Statistic tags. They differ only in the looked-up name.
            yield return new PropertyDescriptor(StringTable.GetTagName(-510291615), MetadataPropertyType.Integer, PropertyAccessLevels.Full, Tags.PropertyType.Measure, Tags.Document.Statistic, Tags.Document.BuiltIn);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287605), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.Content.Type, Tags.Document.BuiltIn);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287322), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.Content.Comment, Tags.Document.BuiltIn);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287596), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.Corporate.Company, Tags.Document.BuiltIn);
            // Carries both Tags.Content.Status and Tags.Content.Type, so a lookup by either tag
            // returns it. Two other string entries also carry Tags.Content.Type.
            yield return new PropertyDescriptor(StringTable.GetTagName(-510291408), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.Content.Status, Tags.Content.Type, Tags.Document.BuiltIn);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510291452), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.Content.Type, Tags.Document.BuiltIn);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510291430), MetadataPropertyType.DateTime, PropertyAccessLevels.Full, Tags.Time.Created, Tags.Document.BuiltIn);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287305), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.PropertyType.Link, Tags.Document.BuiltIn);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287349), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.Content.Keywords, Tags.Document.BuiltIn);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287363), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.Content.Subject, Tags.Document.BuiltIn);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287737), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.Origin.Template, Tags.Document.BuiltIn);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510285608), MetadataPropertyType.DateTime, PropertyAccessLevels.Full, Tags.Time.Printed, Tags.Document.BuiltIn);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287340), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.Person.Editor, Tags.Document.BuiltIn);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510291518), MetadataPropertyType.DateTime, PropertyAccessLevels.Full, Tags.Time.Modified, Tags.Document.BuiltIn);
            // Tagged both as a person and as a corporate role, so it matches queries on
            // Tags.Person.Manager as well as on Tags.Corporate.Manager.
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287710), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.Person.Manager, Tags.Corporate.Manager, Tags.Document.BuiltIn);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510291498), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.Tool.Software, Tags.Document.BuiltIn);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287382), MetadataPropertyType.Integer, PropertyAccessLevels.Full, Tags.Content.Version, Tags.Document.BuiltIn);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510283097), MetadataPropertyType.Integer, PropertyAccessLevels.Full, Tags.Tool.SoftwareVersion, Tags.Document.BuiltIn);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510291479), MetadataPropertyType.Integer, PropertyAccessLevels.Full, Tags.Time.TotalEditingTime, Tags.Document.BuiltIn);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510282983), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.Content.Title, Tags.Document.BuiltIn);
            // Shares Tags.Content.Status with the string entry above but is Boolean, so a query by
            // that tag returns values of two different types.
            yield return new PropertyDescriptor(StringTable.GetTagName(-510291523), MetadataPropertyType.Boolean, PropertyAccessLevels.Full, Tags.Content.Status, Tags.Document.BuiltIn);
            // The only entry here that passes PropertyAccessLevels.Read rather than Full. It is
            // also the only one holding a string array instead of a scalar, and it carries
            // Tags.Document.ReadOnly.
            yield return new PropertyDescriptor(StringTable.GetTagName(-510290347), MetadataPropertyType.StringArray, PropertyAccessLevels.Read, Tags.Content.TableOfContents, Tags.Document.BuiltIn, Tags.Document.ReadOnly);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510291660), MetadataPropertyType.Integer, PropertyAccessLevels.Full, Tags.PropertyType.Measure, Tags.Document.Statistic, Tags.Document.BuiltIn);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510285891), MetadataPropertyType.Integer, PropertyAccessLevels.Full, Tags.PropertyType.Measure, Tags.Document.Statistic, Tags.Document.BuiltIn);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510291603), MetadataPropertyType.Integer, PropertyAccessLevels.Full, Tags.PropertyType.Measure, Tags.Document.Statistic, Tags.Document.BuiltIn);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510291588), MetadataPropertyType.Integer, PropertyAccessLevels.Full, Tags.PropertyType.Measure, Tags.Document.Statistic, Tags.Document.BuiltIn);
            // Uses the shorter constructor that takes only a name and tags, with no value type or
            // access level. Whatever those become is decided inside PropertyDescriptor.
            yield return new PropertyDescriptor(StringTable.GetTagName(-510291817), Tags.Document.BuiltIn, Tags.Document.ReadOnly);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510291623), MetadataPropertyType.Integer, PropertyAccessLevels.Full, Tags.PropertyType.Measure, Tags.Document.Statistic, Tags.Document.BuiltIn);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510291675), MetadataPropertyType.Integer, PropertyAccessLevels.Full, Tags.PropertyType.Measure, Tags.Document.Statistic, Tags.Document.BuiltIn);
            // This is the last descriptor, and the iterator ends after it. It is built the same
            // short way as the earlier name-and-tags entry and carries the same two tags.
            yield return new PropertyDescriptor(StringTable.GetTagName(-510291712), Tags.Document.BuiltIn, Tags.Document.ReadOnly);
        }
    }
}
