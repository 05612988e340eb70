/*
 * Exposes selected Exif IFD tags as typed properties over the tag dictionary of the base package.
 * Getters read a tag by its ID, and setters store a tag of the matching Tiff type or remove it
 * when given null. UserComment converts between a string and raw bytes through the interpreter of
 * its descriptor.
 */
using System.Collections.Generic;
using System.Linq;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Image;

namespace GalnoRas.Metadata.Standards.Exif
{
    /// <summary>
    /// Represents IFD Exif information.
    /// </summary>
    public sealed class ExifIfdPackage : ExifDictionaryBasePackage
    {
        internal ExifIfdPackage(TiffTag[] tags) : base(tags)
        {
        }

        /// <summary>
        /// Gets or sets name of camera owner.
        /// </summary>
        public string CameraOwnerName
        {
            get => GetArrayValue(TiffTagID.CameraOwnerName);
            set => AddString(TiffTagID.CameraOwnerName, value);
        }

        /// <summary>
        /// Gets or sets body serial number.
        /// </summary>
        public string BodySerialNumber
        {
            get => GetArrayValue(TiffTagID.BodySerialNumber);
            set => AddString(TiffTagID.BodySerialNumber, value);
        }

        /// <summary>
        /// Gets or sets pattern from CCD.
        /// </summary>
        public byte[] CfaPattern
        {
            get => GetArrayValue<byte>(TiffTagID.CfaPattern);
            set => AddArrayTag(TiffTagID.CfaPattern, TiffTagType.Undefined, value);
        }

        /// <summary>
        /// Gets or sets user comments.
        /// </summary>
        public string UserComment
        {
            // Returns an empty string, not null, when the tag is absent or has no interpreted
            // value.
            get
            {
                var tag = (TiffTag)this[TiffTagID.UserComment];

                if (tag?.InterpretedValue != null)
                {
                    return tag.InterpretedValue.ToClass<string>();
                }

                return string.Empty;                
            }
            set
            {
                if (value == null)
                {
                    RemoveById(TiffTagID.UserComment);

                    return;
                }

                // Looks up the UserComment descriptor in a newly built descriptor collection,
                // because PropertyDescriptors creates one on each access.
                var tagPropertyDescriptor =
                    PropertyDescriptors
                        .OfType<TiffTagDescriptor>()
                        .FirstOrDefault(pd => pd.ReadTagId() == TiffTagID.UserComment);

                // With no matching descriptor the setter returns without storing anything, so any
                // existing comment stays as it was.
                if (tagPropertyDescriptor == null)
                {
                    return;
                }

                // The interpreter turns the string into a source value whose RawValue is cast to
                // byte[] and stored as Undefined. If the conversion yields null, the old tag is
                // kept.
                var customValue = tagPropertyDescriptor.Interpreter.ToSourceValue(new PropertyValue(value));
                if (customValue != null)
                {
                    var commentBytes = (byte[])customValue.RawValue;
                    AddArrayTag(TiffTagID.UserComment, TiffTagType.Undefined, commentBytes);
                }
            }
        }

        internal override IEnumerable<PropertyDescriptor> PropertyDescriptors => new IfdDescriptorCollection();
    }
}
