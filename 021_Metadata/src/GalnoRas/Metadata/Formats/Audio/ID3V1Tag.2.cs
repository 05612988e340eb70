/*
 * Describes the fixed ID3v1 field set for MP3 tags and passes it to the ID3Tag base. For a new tag
 * the set goes alone; for an existing tag it goes with that tag's offset and already-read property
 * values. Both constructors share one lazy iterator for the descriptors.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Core;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Formats.Audio
{
    /// <summary>
    /// Provides support for ID3V1 tags in MP3 audio files (<a href="http://en.wikipedia.org/wiki/ID3#ID3v1_and_ID3v1.1"/>).
    /// </summary>
    public sealed class ID3V1Tag : ID3Tag
    {
        internal ID3V1Tag()
            : base(ParseProperties())
        {
        }

        /// <summary>
        /// Used when a tag already exists. The offset and properties are forwarded unchanged,
        /// together with the descriptor set.
        /// </summary>
        internal ID3V1Tag(long offset, MetadataProperty[] properties)
            : base(ParseProperties(), offset, properties)
        {
        }

        /// <summary>
        /// Five string fields get Full access. The sixth, an integer, is Read only.
        /// </summary>
        private static IEnumerable<PropertyDescriptor> ParseProperties()
        {
            yield return new PropertyDescriptor(StringTable.GetTagName(-510282983), MetadataPropertyType.String, PropertyAccessLevels.Full, new PropertyTag[] { Tags.Content.Title });
            yield return new PropertyDescriptor(StringTable.GetTagName(-510276465), MetadataPropertyType.String, PropertyAccessLevels.Full, new PropertyTag[] { Tags.Content.Comment });
            yield return new PropertyDescriptor(StringTable.GetTagName(-510283035), MetadataPropertyType.String, PropertyAccessLevels.Full, new PropertyTag[] { Tags.Person.Artist });
            // The tag array here is empty, so this field is tied to no tagging category.
            yield return new PropertyDescriptor(StringTable.GetTagName(-510283024), MetadataPropertyType.String, PropertyAccessLevels.Full, new PropertyTag[] { });
            yield return new PropertyDescriptor(StringTable.GetTagName(-510283012), MetadataPropertyType.String, PropertyAccessLevels.Full, new PropertyTag[] { Tags.Time.IntellectualContentCreated });
            // The integer is interpreted through the ID3V1Genre enum type, and unlike the other
            // fields it is declared Read rather than Full.
            yield return new PropertyDescriptor(StringTable.GetTagName(-510283063), MetadataPropertyType.Integer, PropertyAccessLevels.Read, new EnumValueInterpreter4(typeof(ID3V1Genre)));
        }
    }
}
