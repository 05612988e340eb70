using System.Collections.Generic;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Image
{
    /// <summary>
    /// Represents a Psd package.
    /// </summary>
    public sealed class PsdPackage : CustomPackage
    {
        /// <summary>
        /// Gets the number of channels in the image, including any alpha channels. Supported range is 1 to 56.
        /// </summary>
        public int ChannelCount
        {
            // Stored as int. It reads as 0 when unset, which lies outside the documented 1 to 56
            // range.
            get => GetValue("ChannelCount").ToStruct<int>(0);
        }

        internal void SetChannelCount(int value) => SetValue("ChannelCount", value);

        /// <summary>
        /// Gets the color mode of the file.
        /// </summary>
        public PsdColorMode ColorMode
        {
            // The enum travels as its underlying int, so the mapping is by number. A stored number
            // with no named member still casts without error.
            get => (PsdColorMode)GetValue("ColorMode").ToStruct<int>(0);
        }

        internal void SetColorMode(PsdColorMode value) => SetValue("ColorMode", (int)value);

        /// <summary>
        /// Gets the compression method used for the image data section. 0 = Raw data; 1 = RLE compressed.
        /// </summary>
        public PsdCompressionMethod Compression
        {
            // Uses the same int storage as ColorMode, and reads as the member with value 0 when
            // unset.
            get => (PsdCompressionMethod)GetValue("Compression").ToStruct<int>(0);
        }

        internal void SetCompression(PsdCompressionMethod value) => SetValue("Compression", (int)value);

        /// <summary>
        /// Gets the PhotoshopVersion. 1 = Photoshop 5.0; 2 = Photoshop 6.0 Extended.
        /// </summary>
        public int PhotoshopVersion
        {
            get => GetValue("PhotoshopVersion").ToStruct<int>(0);
        }

        internal void SetPhotoshopVersion(int value) => SetValue("PhotoshopVersion", value);

        /// <summary>
        /// Gets the height of the image in pixels. Supported range is 1 to 30,000.
        /// </summary>
        public int Height
        {
            // Like Width, this reads as 0 when unset, which is below the documented range.
            get => GetValue("Height").ToStruct<int>(0);
        }

        internal void SetHeight(int value) => SetValue("Height", value);

        /// <summary>
        /// Gets the width of the image in pixels. Supported range is 1 to 30,000.
        /// </summary>
        public int Width
        {
            get => GetValue("Width").ToStruct<int>(0);
        }

        internal void SetWidth(int value) => SetValue("Width", value);

        /// <summary>
        /// Gets the layers collection.
        /// </summary>
        public PsdLayer[] Layers
        {
            // The stored value is converted back to PsdLayer[].
            get => GetValue("Layers").ToArray<PsdLayer>();
        }

        internal void SetLayers(PsdLayer[] value) => SetValue("Layers", value);

        /// <summary>
        /// Both enum entries are writable through their descriptors. The integer and layer entries
        /// pass no access flags.
        /// </summary>
        internal override IEnumerable<PropertyDescriptor> GetPropertyDescriptors()
        {
            yield return new IntegerPackagePropertyDescriptor(
                "ChannelCount", GetValue, SetValue,
                "Gets the number of channels in the image, including any alpha channels. Supported range is 1 to 56.");

            yield return new EnumPackagePropertyDescriptor<PsdColorMode>(
                "ColorMode", GetValue, SetValue,
                "Gets the color mode of the file.",
                CommonAccessFlags.Read | CommonAccessFlags.Write);

            yield return new EnumPackagePropertyDescriptor<PsdCompressionMethod>(
                "Compression", GetValue, SetValue,
                "Gets the compression method used for the image data section. 0 = Raw data; 1 = RLE compressed.",
                CommonAccessFlags.Read | CommonAccessFlags.Write);

            yield return new IntegerPackagePropertyDescriptor(
                "PhotoshopVersion", GetValue, SetValue,
                "Gets the PhotoshopVersion. 1 = Photoshop 5.0; 2 = Photoshop 6.0 Extended.");

            yield return new IntegerPackagePropertyDescriptor(
                "Height", GetValue, SetValue,
                "Gets the height of the image in pixels. Supported range is 1 to 30,000.");

            yield return new IntegerPackagePropertyDescriptor(
                "Width", GetValue, SetValue,
                "Gets the width height of the image in pixels. Supported range is 1 to 30,000.");

            yield return new PackagePropertyDescriptor(
                "Layers", GetValue, SetValue,
                "Gets the layers collection.");
        }
    }
}
