using System.Collections.Generic;

namespace GalnoRas.Metadata.Formats.Image
{
    /// <summary>
    /// Package of BmpHeaderPackage.
    /// </summary>
    public sealed partial class BmpHeaderPackage : GalnoRas.Metadata.Common.CustomPackage
    {
        /// <summary>
        /// Represents the size of the bitmap header.
        /// </summary>
        public uint HeaderSize
        {
            // Stored as long because uint values up to 4294967295 do not fit in int; the getter
            // narrows back without loss.
            get { return (uint)GetValue(HeaderSizeProperty).ToStruct<long>(); }
        }

        internal void SetHeaderSize(uint value)
        {
            // The widening to long must match the ToStruct<long> read in the getter.
            SetValue(HeaderSizeProperty, (long)value);
        }

        /// <summary>
        /// Represents the number of bits per pixel of the bitmap.
        /// </summary>
        public ushort BitsPerPixel
        {
            // ushort values are stored as int and narrowed back on read; both sides must use int.
            get { return (ushort)GetValue(BitsPerPixelProperty).ToStruct<int>(); }
        }

        internal void SetBitsPerPixel(ushort value)
        {
            SetValue(BitsPerPixelProperty, (int)value);
        }

        /// <summary>
        /// Represents the size of the bitmap image data.
        /// </summary>
        public uint ImageSize
        {
            get { return (uint)GetValue(ImageSizeProperty).ToStruct<long>(); }
        }

        internal void SetImageSize(uint value)
        {
            SetValue(ImageSizeProperty, (long)value);
        }

        /// <summary>
        /// Represents the number of planes of the bitmap.
        /// </summary>
        public ushort Planes
        {
            get { return (ushort)GetValue(PlanesProperty).ToStruct<int>(); }
        }

        internal void SetPlanes(ushort value)
        {
            SetValue(PlanesProperty, (int)value);
        }

        /// <summary>
        /// Represents the number of important colors of the bitmap.
        /// </summary>
        public uint ColorsImportant
        {
            get { return (uint)GetValue(ColorsImportantProperty).ToStruct<long>(); }
        }

        internal void SetColorsImportant(uint value)
        {
            SetValue(ColorsImportantProperty, (long)value);
        }

        /// <summary>
        /// The descriptor order here sets the order in which the header fields are listed.
        /// </summary>
        internal override IEnumerable<GalnoRas.Metadata.Common.PropertyDescriptor> GetPackageProperties()
        {
            return new GalnoRas.Metadata.Common.PropertyDescriptor[] 
            {
                HeaderSizeProperty,
                BitsPerPixelProperty,
                ImageSizeProperty,
                PlanesProperty,
                ColorsImportantProperty
            };
        }
    }
}
