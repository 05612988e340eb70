using GalnoRas.Metadata.Common;
using System.Collections.Generic;

namespace GalnoRas.Metadata.Formats.Image
{
	/// <summary>
	/// Represents a Psd layer.
	/// </summary>
	public sealed class PsdLayer : CustomPackage
	{
        /// <summary>
        /// Gets the bits per pixel. 8, 16, 24 or 32 bits of color depth.
        /// </summary>
        public int BitsPerPixel
        {
            // Every numeric property is stored as int and reads as 0 when no value has been set.
            // Narrower types are cast back on read.
            get => GetValue("BitsPerPixel").ToStruct<int>(0);
        }

        internal void SetBitsPerPixel(int value) => SetValue("BitsPerPixel", value);

        /// <summary>
        /// Gets the number of channels.
        /// </summary>
        public ushort ChannelCount
        {
            // The cast keeps only the low 16 bits, so a stored 65537 reads back as 1.
            get => (ushort)GetValue("ChannelCount").ToStruct<int>(0);
        }

        internal void SetChannelCount(ushort value) => SetValue("ChannelCount", (int)value);

		/// <summary>
		/// Gets the constant key for flag.
		/// </summary>
		public PsdLayerFlags Flags
		{
            // Flags pass through byte in both directions, so only the low eight bits of the enum
            // survive. A stored 0x1FF reads as 0xFF.
            get => (PsdLayerFlags)(byte)GetValue("Flags").ToStruct<int>(0);
		}

        internal void SetFlags(PsdLayerFlags value) => SetValue("Flags", (int)(byte)value);

		/// <summary>
		/// Gets the extra data size (in bytes).
		/// </summary>
		public int Length
		{
            get => GetValue("Length").ToStruct<int>(0);
		}

        internal void SetLength(int value) => SetValue("Length", value);

        /// <summary>
		/// Gets the opacity. 0 = transparent ... 255 = opaque.
		/// </summary>
		public byte Opacity
        {
            // The cast keeps only the low eight bits. 128 is about half opacity (128/255 ≈ 0.50).
            get => (byte)GetValue("Opacity").ToStruct<int>(0);
        }

        internal void SetOpacity(byte value) => SetValue("Opacity", (int)value);

        /// <summary>
		/// Gets the top of the rectangle. Integer
		/// </summary>
		public int Top
        {
            // Top, Left, Bottom and Right are stored independently, and nothing here checks them
            // against Width and Height.
            get => GetValue("Top").ToStruct<int>(0);
        }

        internal void SetTop(int value) => SetValue("Top", value);

        /// <summary>
        /// Gets the left of the rectangle. Integer
        /// </summary>
        public int Left
        {
            get => GetValue("Left").ToStruct<int>(0);
        }

        internal void SetLeft(int value) => SetValue("Left", value);

        /// <summary>
        /// Gets the bottom of the rectangle. Integer
        /// </summary>
        public int Bottom
        {
            get => GetValue("Bottom").ToStruct<int>(0);
        }

        internal void SetBottom(int value) => SetValue("Bottom", value);

		/// <summary>
		/// Gets the right of the rectangle. Integer
		/// </summary>
		public int Right
        {
            get => GetValue("Right").ToStruct<int>(0);
        }

        internal void SetRight(int value) => SetValue("Right", value);

		/// <summary>
		/// Gets the height. 1 .. 30000.
		/// </summary>
		public int Height
        {
            get => GetValue("Height").ToStruct<int>(0);
        }

        internal void SetHeight(int value) => SetValue("Height", value);

		/// <summary>
		/// Gets the width. 1 .. 30000. 
		/// </summary>
		public int Width
        {
            get => GetValue("Width").ToStruct<int>(0);
        }

        internal void SetWidth(int value) => SetValue("Width", value);

        /// <summary>
		/// Gets the name with a maximum length of 255 encoded with ISO-8859-1, 
		/// padded to a multiple of four bytes.
		/// </summary>
		public string Name
        {
            get => GetValue("Name").ToClass<string>();
        }

        internal void SetName(string value) => SetValue("Name", value);

        /// <summary>
        /// The descriptors use the same keys as the properties above. Only Flags and Opacity pass
        /// explicit Read | Write access; the rest use the descriptor's default. ChannelCount is
        /// exposed as Int16 while the property type is ushort.
        /// </summary>
        internal override IEnumerable<PropertyDescriptor> GetPropertyDescriptors()
        {
            yield return new IntegerPackagePropertyDescriptor(
                    "BitsPerPixel", GetValue, SetValue,
                    "Gets the bits per pixel. 8, 16, 24 or 32 bits of color depth.");

            yield return new Int16PackagePropertyDescriptor(
                "ChannelCount", GetValue, SetValue,
                "Gets the size of the image resources section (in bytes).");

            yield return new EnumPackagePropertyDescriptor<PsdLayerFlags>(
                "Flags", GetValue, SetValue,
                "Gets the constant key for flag.",
                CommonAccessFlags.Read | CommonAccessFlags.Write);

            yield return new IntegerPackagePropertyDescriptor(
                "Length", GetValue, SetValue,
                "Gets the extra data size (in bytes).");

            yield return new BytePackagePropertyDescriptor(
                    "Opacity", GetValue, SetValue,
                    "Gets the opacity. 0 = transparent ... 255 = opaque.",
                    CommonAccessFlags.Read | CommonAccessFlags.Write);
            yield return new IntegerPackagePropertyDescriptor(
                    "Top", GetValue, SetValue,
                    "Gets the top of the rectangle. Integer");
            yield return new IntegerPackagePropertyDescriptor(
                    "Left", GetValue, SetValue,
                    "Gets the left of the rectangle. Integer");
            yield return new IntegerPackagePropertyDescriptor(
                    "Bottom", GetValue, SetValue,
                    "Gets the bottom of the rectangle. Integer");
            yield return new IntegerPackagePropertyDescriptor(
                   "Right", GetValue, SetValue,
                   "Gets the right of the rectangle. Integer");
            yield return new IntegerPackagePropertyDescriptor(
                    "Height", GetValue, SetValue,
                    "Gets the height. 1 .. 30000.");
            yield return new IntegerPackagePropertyDescriptor(
                    "Width", GetValue, SetValue,
                    "Gets the width. 1 .. 30000. ");
            yield return new StringPackagePropertyDescriptor(
                    "Name", GetValue, SetValue,
                    "Gets the name with a maximum length of 255 encoded with ISO-8859-1, padded to a multiple of four bytes.");

        }
    }
}
