using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Image;

namespace GalnoRas.Metadata.Standards.Exif
{
    /// <summary>
    /// Represents a container for metadata collection corresponding to EXIF Embedded Metadata Standard.
    /// </summary>
    public class ExifPackage : ExifDictionaryBasePackage
    {
        /// <summary>
        /// Both sub-blocks are required, so GpsPackage and ExifIfdPackage are never set to null
        /// through this constructor. A null argument throws before anything is stored.
        /// </summary>
        internal ExifPackage(ExifGpsPackage gpsPackage, ExifIfdPackage ifdPackage)
        {
            ArgumentGuard.ThrowIfNull(gpsPackage, Constants.GpsPackage);
            ArgumentGuard.ThrowIfNull(ifdPackage, Constants.IfdPackage);

            // The sub-packages are kept as values in this package's own store under field names,
            // not in separate fields. The getters read them back from the store on every access.
            GpsPackage = gpsPackage;
            ExifIfdPackage = ifdPackage;
        }

        /// <summary>
        /// Gets the GPS block metadata. It is stored beside the EXIF tags under a field name rather
        /// than a tag id.
        /// </summary>
        public ExifGpsPackage GpsPackage
        {
            get { return GetValue(Constants.GpsFieldName).ToClass<ExifGpsPackage>(); }

            private set { SetValue(Constants.GpsFieldName, (object)value); }
        }

        /// <summary>
        /// Gets the EXIF IFD block metadata.
        /// </summary>
        /// <value>The EXIF IFD block metadata.</value>
        public ExifIfdPackage ExifIfdPackage
        {
            get { return GetValue(Constants.IfdFieldName).ToClass<ExifIfdPackage>(); }

            private set { SetValue(Constants.IfdFieldName, (object)value); }
        }

        /// <summary>
        /// Gets the JFIF thumbnail data.
        /// </summary>
        /// <value>The JFIF thumbnail data.</value>
        public byte[] Thumbnail
        {
            // Written only through SetThumbnail. There is no public setter.
            get { return GetValue(Constants.ThumbnailFieldName).ToArray<byte>(); }
        }

        internal void SetThumbnail(byte[] thumbnail)
        {
            SetValue(Constants.ThumbnailFieldName, (object)thumbnail);
        }

        // --- Direct accessors.

        /// <summary>
        /// Gets or sets the created picture’s author’s name.
        /// </summary>
        /// <value>The created picture’s author’s name.</value>
        public string Artist
        {
            // Text tags are read with GetArrayValue and written with AddString. Every string
            // accessor below follows the same pair.
            get { return GetArrayValue(TiffTagID.Artist); }

            set { AddString(TiffTagID.Artist, value); }
        }

        /// <summary>
        /// Gets or sets the copyright notice.
        /// </summary>
        /// <value>The copyright notice.</value>
        public string Copyright
        {
            get { return GetArrayValue(TiffTagID.Copyright); }

            set { AddString(TiffTagID.Copyright, value); }
        }

        /// <summary>
        /// Gets or sets the date and time of file modification.
        /// </summary>
        /// <value>The date and time of file modification.</value>
        public string DateTime
        {
            get { return GetArrayValue(TiffTagID.DateTime); }

            set { AddString(TiffTagID.DateTime, value); }
        }

        /// <summary>
        /// Gets or sets the picture’s title.
        /// </summary>
        /// <value>The picture’s title.</value>
        public string ImageDescription
        {
            get { return GetArrayValue(TiffTagID.ImageDescription); }

            set { AddString(TiffTagID.ImageDescription, value); }
        }

        /// <summary>
        /// Gets or sets the picture height.
        /// </summary>
        /// <value>The picture height.</value>
        public int ImageLength
        {
            // Width and height are written as Long tags. A value set through these setters
            // therefore always has the Long tag type.
            get { return (int)GetValue(TiffTagID.ImageLength); }

            set { AddNumericTag(TiffTagID.ImageLength, TiffTagType.Long, value); }
        }

        /// <summary>
        /// Gets or sets the image orientation (flip and rotation).
        /// </summary>
        /// <value>The image orientation (flip and rotation).</value>
        public ExifOrientation Orientation
        {
            get { return (ExifOrientation)GetValue(TiffTagID.Orientation); }

            // The enum is stored by its integer value as a Short tag. The getter casts that integer
            // back without checking that it is a defined ExifOrientation member.
            set { AddNumericTag(TiffTagID.Orientation, TiffTagType.Short, (int)value); }
        }

        /// <summary>
        /// Gets or sets the picture width.
        /// </summary>
        /// <value>The picture width.</value>
        public int ImageWidth
        {
            get { return (int)GetValue(TiffTagID.ImageWidth); }

            set { AddNumericTag(TiffTagID.ImageWidth, TiffTagType.Long, value); }
        }

        /// <summary>
        /// Gets or sets the camera manufacturer’s name.
        /// </summary>
        /// <value>The camera manufacturer’s name.</value>
        public string Make
        {
            get { return GetArrayValue(TiffTagID.Make); }

            set { AddString(TiffTagID.Make, value); }
        }

        /// <summary>
        /// Gets or sets the camera model name.
        /// </summary>
        /// <value>The camera model name.</value>
        public string Model
        {
            get { return GetArrayValue(TiffTagID.Model); }

            set { AddString(TiffTagID.Model, value); }
        }

        /// <summary>
        /// Gets or sets the program used to create the picture.
        /// </summary>
        /// <value>The program used to create the picture.</value>
        public string Software
        {
            get { return GetArrayValue(TiffTagID.Software); }

            set { AddString(TiffTagID.Software, value); }
        }

        // --- Base methods.

        internal override DescriptorDictionary GetTagDictionary()
        {
            return base.GetTagDictionary();
        }

        internal override void SetTagDictionary(DescriptorDictionary dictionary)
        {
            // The same dictionary is handed to both sub-blocks and to this package. Descriptors
            // then resolve alike across the whole EXIF block.
            GpsPackage.SetTagDictionary(dictionary);
            ExifIfdPackage.SetTagDictionary(dictionary);
            base.SetTagDictionary(dictionary);
        }

        internal override MetadataProperty GetProperty(string name, PropertyValue value)
        {
            // GPS, IFD and thumbnail entries are field names, not tags. Their descriptor comes
            // from the descriptor map by name instead of the base tag lookup.
            if (name == Constants.GpsFieldName || name == Constants.IfdFieldName || name == Constants.ThumbnailFieldName)
                return new MetadataProperty(name, value, GetDescriptorMap()[name]);

            return base.GetProperty(name, value);
        }

        internal override void ResetStore()
        {
            // Resetting also resets the GPS and IFD blocks, so one call clears the whole EXIF
            // block and not just its top-level tags.
            base.ResetStore();

            GpsPackage.ResetStore();
            ExifIfdPackage.ResetStore();
        }

        internal override bool HasAnyProperty()
        {
            // True if this package or either sub-block holds any property. A block with data only
            // in GPS still counts as non-empty.
            if (base.HasAnyProperty() ||
                GpsPackage.HasAnyProperty() ||
                ExifIfdPackage.HasAnyProperty())
            {
                return true;
            }

            return false;
        }

        internal override IEnumerable<PropertyDescriptor> GetTransferingProperties()
        {
            // A new list instance is returned on every call.
            return new PropertyDescriptorList3();
        }
    }
}
