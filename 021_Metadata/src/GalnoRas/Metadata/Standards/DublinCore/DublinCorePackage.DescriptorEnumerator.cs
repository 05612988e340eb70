/*
 * Lists the Dublin Core properties this package exposes, as a lazy iterator that builds a new
 * PropertyDescriptor for each schema name every time it is enumerated. All fifteen descriptors are
 * typed as String and share the class's accessLevels field, so changing that field changes the
 * access of every entry at once. Most of them also carry a tag that places the Dublin Core name in
 * a shared category.
 */
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Standards.DublinCore
{
    /// <summary>
    /// Represents package with Dublin Core Metadata.
    /// </summary>
    public sealed partial class DublinCorePackage : CustomPackage
    { 
        /// <summary>
        /// Returns enumerator allowing to get metadata properties.
        /// </summary>
        /// <returns>Returns metadata properties enumerator.</returns>
        public override IEnumerator<PropertyDescriptor> GetEnumerator()
        {
            // Callers see the descriptors in this fixed order, which is alphabetical up to TYPE,
            // with RIGHTS and IDENTIFIER appended after it.
            yield return new PropertyDescriptor(DublinCoreSchema.CONTRIBUTOR, MetadataPropertyType.String, accessLevels, Tags.Person.Contributor);
            // COVERAGE, DATE and RELATION are built without a tag argument, so these three carry
            // no category.
            yield return new PropertyDescriptor(DublinCoreSchema.COVERAGE, MetadataPropertyType.String, accessLevels);
            yield return new PropertyDescriptor(DublinCoreSchema.CREATOR, MetadataPropertyType.String, accessLevels, Tags.Person.Creator);
            // DATE is declared as String, not DateTime, unlike the date data sets of the IPTC
            // records.
            yield return new PropertyDescriptor(DublinCoreSchema.DATE, MetadataPropertyType.String, accessLevels);
            yield return new PropertyDescriptor(DublinCoreSchema.DESCRIPTION, MetadataPropertyType.String, accessLevels, Tags.Content.Description);
            yield return new PropertyDescriptor(DublinCoreSchema.FORMAT, MetadataPropertyType.String, accessLevels, Tags.Content.FileFormat);
            yield return new PropertyDescriptor(DublinCoreSchema.LANGUAGE, MetadataPropertyType.String, accessLevels, Tags.Content.Language);
            yield return new PropertyDescriptor(DublinCoreSchema.PUBLISHER, MetadataPropertyType.String, accessLevels, Tags.Person.Publisher);
            yield return new PropertyDescriptor(DublinCoreSchema.RELATION, MetadataPropertyType.String, accessLevels);
            yield return new PropertyDescriptor(DublinCoreSchema.SOURCE, MetadataPropertyType.String, accessLevels, Tags.Origin.Source);
            yield return new PropertyDescriptor(DublinCoreSchema.SUBJECT, MetadataPropertyType.String, accessLevels, Tags.Content.Subject);
            yield return new PropertyDescriptor(DublinCoreSchema.TITLE, MetadataPropertyType.String, accessLevels, Tags.Content.Title);
            yield return new PropertyDescriptor(DublinCoreSchema.TYPE, MetadataPropertyType.String, accessLevels, Tags.Content.Type);
            yield return new PropertyDescriptor(DublinCoreSchema.RIGHTS, MetadataPropertyType.String, accessLevels, Tags.Legal.Copyright);
            yield return new PropertyDescriptor(DublinCoreSchema.IDENTIFIER, MetadataPropertyType.String, accessLevels, Tags.PropertyType.Identifier);
        }
    }
}
