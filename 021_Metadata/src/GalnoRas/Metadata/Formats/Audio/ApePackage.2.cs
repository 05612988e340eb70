/*
 * Declares the read-only property set for APE tags. The constructor hands the base class a lambda
 * rather than a finished list, so ParseProperties runs only when the base invokes that delegate.
 * The descriptors come from a lazy iterator. Each one is named through StringTable and linked to
 * one or more tagging categories.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Core;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Formats.Audio
{
    /// <summary>
    /// Represents custom package for APE tags.
    /// </summary>
    public sealed class ApePackage : CustomPackage
    {
        #region ctor/dtor

        /// <summary>
        /// The lambda captures the tag, so the tag stays referenced for as long as the base keeps
        /// the delegate. CustomPackage decides when, and how often, the delegate is called.
        /// </summary>
        internal ApePackage(ApeTag item, PackageFactory factory)
            : base(() => ParseProperties(item), factory)
        {
        }

        #endregion

        #region private static methods

        /// <summary>
        /// Yields twelve descriptors, each a string with Read access only, so nothing in this
        /// package is declared writable. Because this is an iterator, nothing is built until
        /// enumeration starts, and every new enumeration creates new descriptor objects.
        /// </summary>
        private static IEnumerable<PropertyDescriptor> ParseProperties(ApeTag tag)
        {
            yield return new PropertyDescriptor(StringTable.GetTagName(-510276570), MetadataPropertyType.String, PropertyAccessLevels.Read, new PropertyTag[] { Tags.Content.Title });
            yield return new PropertyDescriptor(StringTable.GetTagName(-510276558), MetadataPropertyType.String, PropertyAccessLevels.Read, new PropertyTag[] { Tags.Person.Publisher });
            yield return new PropertyDescriptor(StringTable.GetTagName(-510276606), MetadataPropertyType.String, PropertyAccessLevels.Read, new PropertyTag[] { Tags.Content.Comment });
            yield return new PropertyDescriptor(StringTable.GetTagName(-510276596), MetadataPropertyType.String, PropertyAccessLevels.Read, new PropertyTag[] { Tags.Legal.Copyright });
            yield return new PropertyDescriptor(StringTable.GetTagName(-510276580), MetadataPropertyType.String, PropertyAccessLevels.Read, new PropertyTag[] { Tags.PropertyType.Location });
            yield return new PropertyDescriptor(StringTable.GetTagName(-510282762), MetadataPropertyType.String, PropertyAccessLevels.Read, new PropertyTag[] { Tags.Content.Type });
            // This line and the next give two different names the same Identifier tag, so only the
            // name tells the two entries apart.
            yield return new PropertyDescriptor(StringTable.GetTagName(-510282814), MetadataPropertyType.String, PropertyAccessLevels.Read, new PropertyTag[] { Tags.PropertyType.Identifier });
            yield return new PropertyDescriptor(StringTable.GetTagName(-510282801), MetadataPropertyType.String, PropertyAccessLevels.Read, new PropertyTag[] { Tags.PropertyType.Identifier });
            yield return new PropertyDescriptor(StringTable.GetTagName(-510282796), MetadataPropertyType.String, PropertyAccessLevels.Read, new PropertyTag[] { Tags.Content.Language });
            // As with the identifiers above, this line and the next share the Artist tag under
            // different names.
            yield return new PropertyDescriptor(StringTable.GetTagName(-510282843), MetadataPropertyType.String, PropertyAccessLevels.Read, new PropertyTag[] { Tags.Person.Artist });
            yield return new PropertyDescriptor(StringTable.GetTagName(-510282826), MetadataPropertyType.String, PropertyAccessLevels.Read, new PropertyTag[] { Tags.Person.Artist });
            // This value is tagged as a creation time but typed as a string, so the descriptor
            // itself implies no date parsing.
            yield return new PropertyDescriptor(StringTable.GetTagName(-510282879), MetadataPropertyType.String, PropertyAccessLevels.Read, new PropertyTag[] { Tags.Time.IntellectualContentCreated });
        }

        #endregion
    }
}
