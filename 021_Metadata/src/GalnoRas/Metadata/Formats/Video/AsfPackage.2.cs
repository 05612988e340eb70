/*
 * Declares the read-only properties of an ASF file-properties package. The Properties override is
 * an iterator that yields one PropertyDescriptor per field, in a fixed order: Flags, the creation
 * date, five bitrates and two durations.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Formats.Video
{
    /// <summary>
    /// Represents a package containing metadata for Advanced Systems Format (ASF), 
    /// Windows Media Audio/Video provided by Microsoft. This kind of data also known as ASF_File_Properties_Object.
    /// </summary>
    public class AsfPackage : CustomPackage
    {
        /// <summary>
        /// Gets metadata properties located in this package.
        /// </summary>
        public override IEnumerable<PropertyDescriptor> Properties
        {
            // The getter is an iterator, so each enumeration builds new descriptor instances
            // instead of reusing earlier ones.
            get
            {
                // Flags is the only entry here given a value interpreter instead of a tag; the
                // interpreter is built around the AsfFilePropertyFlags enum type.
                yield return new PropertyDescriptor("Flags", MetadataPropertyType.Integer, PropertyAccessLevels.Read, new EnumValueInterpreter4(typeof(AsfFilePropertyFlags)));
                yield return new PropertyDescriptor("CreationDate", MetadataPropertyType.DateTime, PropertyAccessLevels.Read, Tags.Time.Created);
                // The five bitrate entries share the same Bitrate tag, so only the property name
                // tells them apart.
                yield return new PropertyDescriptor("MaximumBitrate", MetadataPropertyType.Integer, PropertyAccessLevels.Read, Tags.PropertyType.Bitrate);
                yield return new PropertyDescriptor("MinimumBitrate", MetadataPropertyType.Integer, PropertyAccessLevels.Read, Tags.PropertyType.Bitrate);
                yield return new PropertyDescriptor("AverageBitrate", MetadataPropertyType.Integer, PropertyAccessLevels.Read, Tags.PropertyType.Bitrate);
                yield return new PropertyDescriptor("AverageAudioBitrate", MetadataPropertyType.Integer, PropertyAccessLevels.Read, Tags.PropertyType.Bitrate);
                yield return new PropertyDescriptor("AverageVideoBitrate", MetadataPropertyType.Integer, PropertyAccessLevels.Read, Tags.PropertyType.Bitrate);
                // Both durations are plain integers tagged as measures, and no unit is attached at
                // this level.
                yield return new PropertyDescriptor("PlayDuration", MetadataPropertyType.Integer, PropertyAccessLevels.Read, Tags.PropertyType.Measure);
                yield return new PropertyDescriptor("PreviewDuration", MetadataPropertyType.Integer, PropertyAccessLevels.Read, Tags.PropertyType.Measure);
            }
        }
    }
}
