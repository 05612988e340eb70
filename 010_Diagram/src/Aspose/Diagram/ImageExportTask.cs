/*
 * Turns raw image bytes into an embedded image object. The constructor picks a compression kind,
 * and Write loads and optionally crops the pixels, then encodes them into the object's stream
 * while recording size, color space and bit depth. After the object itself, it writes any palette
 * and ICC profile sections that encoding produced. CreateEncoder and WriteProperties read the
 * fields that WriteImage fills, so their results depend on WriteImage having run. If anything in
 * the first attempt throws, the whole process is repeated once with a fallback image from
 * resources and no crop.
 */
namespace Aspose.Diagram
{
    using System;

    internal sealed class ImageExportTask : XObjectNode
    {
        private byte[] imageData;
        private ImageCrop crop;
        private CompressionKind compression;
        private ShapeBounds bounds;
        private ObjectKindInfo colorSpace;
        private int bitsPerComponent;
        private BlobSection iccProfile;
        private MaskEncoder palette;
        private int paletteSize;
        /// <summary>
        /// Optional; when null no pal entry is written.
        /// </summary>
        private readonly ColorRange colorKeyMask;

        internal ImageExportTask(BlockContext context, byte[] data, ImageCrop crop, ColorRange colorKeyMask)
            : base(context)
        {
            this.imageData = data;
            this.crop = crop;
            // The global image options decide compression, and Auto is resolved here once, so
            // later code never sees Auto: a JPEG source stays Jpeg and any other detected format
            // gets Flate.
            this.compression = DocumentSettings2.GetImageOptions().GetCompression();
            this.colorKeyMask = colorKeyMask;
            if (this.compression == CompressionKind.Auto)
            {
                this.compression = ImageFormatDetector.DetectFormat(this.imageData) == ImageFormat2.Jpeg ? CompressionKind.Jpeg : CompressionKind.Flate;
            }
        }

        /// <summary>
        /// The retry is not guarded, so an exception from the fallback image propagates; a
        /// compression switched to Flate during the failed attempt stays switched.
        /// </summary>
        public override void Write(StringTableWriter writer)
        {
            try
            {
                this.WriteImage(writer);
            }
            catch (Exception)
            {
                this.imageData = DataConversionHelper.ReadResourceBytes();
                this.crop = null;
                this.WriteImage(writer);
            }
        }

        private void WriteImage(StringTableWriter writer)
        {
            using (PixelImage image = this.LoadImage())
            {
                // bounds is set before encoding because EncodeJpeg and EncodeRaw read its width
                // and height when they build the ICC section.
                this.bounds = ShapeBounds.CreateWithScale(image.GetWidth(), image.GetHeight(), image.GetHorizontalResolution(), image.GetVerticalResolution());
                if (image.GetPixelKind() == PixelKind.Indexed)
                {
                    this.SetPalette(image.GetPalette());
                    // Indexed images cannot take the JPEG path, since EncodeJpeg throws for
                    // anything but Gray and Rgb, so they fall back to Flate.
                    if (this.compression == CompressionKind.Jpeg)
                    {
                        this.compression = CompressionKind.Flate;
                    }
                }
                this.EncodeImage(image);
            }
            // The palette and ICC sections are written after the object itself and then cleared;
            // each exists only if this pass of encoding or SetPalette created it.
            base.Write(writer);
            if (this.palette != null)
            {
                this.palette.Write(writer);
                this.palette = null;
            }
            if (this.iccProfile != null)
            {
                this.iccProfile.Write(writer);
				this.iccProfile = null;
            }
        }

        private PixelImage LoadImage()
        {
            // Cropping applies only when a crop is given and reports one; otherwise the whole byte
            // array is decoded.
            if (this.crop != null && this.crop.HasCrop())
            {
                return this.crop.CropImage(this.imageData);
            }
            return new PixelImage(this.imageData);
        }

        [ConditionalWrite(true)]
        private void EncodeImage(PixelImage image)
        {
            // Jpeg re-encodes as JPEG, and both JPEG 2000 kinds pass packed pixel data to the raw
            // path. Every other kind, including Flate, Lzw and None, takes unpacked raw pixels.
            switch (this.compression)
            {
                case CompressionKind.Jpeg:
                    this.EncodeJpeg(image);
                    return;

                case CompressionKind.Jpeg2000:
                case CompressionKind.Jpeg2000Lossless:
                    this.EncodeRaw(image, true);
                    return;
            }
            this.EncodeRaw(image, false);
        }

		private void EncodeJpeg(PixelImage image)
		{
			PixelKind kind = image.GetPixelKind();
			// Only Gray and Rgb are accepted, and the check runs before any bytes reach the
			// stream.
			if (kind != PixelKind.Gray && kind != PixelKind.Rgb)
			{
				throw new InvalidOperationException("Native JPEG is not supported.");
			}
			image.SaveAsJpeg(this.GetStream(), DocumentSettings2.GetImageOptions().GetJpegQuality());
			// The JPEG bytes go straight to the stream, and the pixel buffer built afterwards only
			// decides whether an ICC section is needed. flag is true when device colors are not
			// used.
			bool flag = !DocumentSettings2.UsesDeviceColors();
			bool fix = !flag;
			CryptoContext buffer = image.ToPixelBuffer(false, fix);
			if (buffer.IsEnabled() && flag)
			{
				this.iccProfile = new BlobSection(this.DocumentSettings2, buffer.GetIvData(), this.bounds.GetWidth(), this.bounds.GetHeight());
			}
			// Both accepted kinds use 8 bits per component; Gray maps to the secondary color space
			// and Rgb to the primary one.
			switch (image.GetPixelKind())
			{
				case PixelKind.Gray:
				{
					this.colorSpace = ObjectKindInfo.GetSecondary();
					this.bitsPerComponent = 8;
					return;
				}
				case PixelKind.Indexed:
				default:
				{
					throw new InvalidOperationException("Native JPEG is not supported.");
				}
				case PixelKind.Rgb:
				{
					this.colorSpace = ObjectKindInfo.GetPrimary();
					this.bitsPerComponent = 8;
					return;
				}
			}
		}

        /// <summary>
        /// packed is true only for JPEG 2000. Unlike the JPEG path, color space and bit depth come
        /// from the same buffer whose bytes are written. An ICC section is added only when the
        /// buffer reports it enabled and device colors are not used.
        /// </summary>
        private void EncodeRaw(PixelImage image, bool packed)
        {
            bool flag = !DocumentSettings2.UsesDeviceColors();
            bool flag1 = !flag;
            CryptoContext buffer = image.ToPixelBuffer(packed, flag1);
            this.WriteData(buffer.GetKeyData(), 0, buffer.GetKeyData().Length);
            this.colorSpace = ObjectKindInfo.FromCode(buffer.GetProvider());
            this.bitsPerComponent = buffer.GetIterations();
            if (buffer.IsEnabled() && flag)
            {
                this.iccProfile = new BlobSection(this.DocumentSettings2, buffer.GetIvData(), this.bounds.GetWidth(), this.bounds.GetHeight());
            }
        }

		/// <summary>
		/// Writes three bytes per entry, red, green and blue, in palette order, so 256 entries give
		/// 768 bytes; paletteSize keeps the entry count for the colormodel text.
		/// </summary>
		private void SetPalette(ArgbColor[] colors)
		{
			this.palette = new MaskEncoder(this.DocumentSettings2);
			int length = colors.Length;
			this.paletteSize = length;
			for (int i = 0; i < this.paletteSize; i++)
			{
				this.palette.WriteByte((byte)colors[i].Red2());
				this.palette.WriteByte((byte)colors[i].Green2());
				this.palette.WriteByte((byte)colors[i].Blue2());
			}
		}

        /// <summary>
        /// Reads the final compression kind and, for the two Flate variants, the bit depth, width
        /// and color space that encoding set.
        /// </summary>
        internal override StreamFilter CreateEncoder()
        {
            switch (this.compression)
            {
                case CompressionKind.Flate:
                {
                    return new CompressedStreamFilter();
                }
                case CompressionKind.Lzw:
                {
                    return new PackageWriterFilter();
                }
                case CompressionKind.FlateWithHeader:
                case CompressionKind.FlateRaw:
                {
                    CompressionTransform transform = new CompressionTransform();
                    // Example: an 8-bit Rgb image 640 pixels wide sets buffer size 8 and block
                    // size 640, with the window size taken from the color space's value.
                    transform.SetBufferSize(this.bitsPerComponent);
                    transform.SetBlockSize(this.bounds.GetWidth());
                    transform.SetWindowSize(this.colorSpace.GetValue());
                    transform.SetUseHeader(this.compression == CompressionKind.FlateWithHeader);
                    return transform;
                }
                case CompressionKind.Jpeg2000:
                case CompressionKind.Jpeg2000Lossless:
                {
                    return new Jpeg2000Filter(this.compression, this.bounds);
                }
                case CompressionKind.Jpeg:
                {
                    return new CompressedDataSerializer();
                }
                // None returns null instead of a filter; because the constructor replaces Auto,
                // only other unlisted kinds reach the throw.
                case CompressionKind.None:
                {
                    return null;
                }
            }
            throw new InvalidOperationException("Unable to determine decoder.");
        }

        internal override void WriteProperties(StringTableWriter writer)
        {
            writer.WriteName("src", StringTable.GetString2(-231356094));
            writer.WriteName("type", StringTable.GetString2(-231356545));
            writer.WriteValue("width", this.bounds.GetWidth());
            writer.WriteValue("height", this.bounds.GetHeight());
            if (this.colorKeyMask != null)
            {
                // The six values pair minimum and maximum per channel: min (10, 20, 30) and max
                // (40, 50, 60) give [10, 40, 20, 50, 30, 60].
                int[] range = new int[6];
                range[0] = this.colorKeyMask.Minimum().Red2();
                range[1] = this.colorKeyMask.Maximum().Red2();
                range[2] = this.colorKeyMask.Minimum().Green2();
                range[3] = this.colorKeyMask.Maximum().Green2();
                range[4] = this.colorKeyMask.Minimum().Blue2();
                range[5] = this.colorKeyMask.Maximum().Blue2();
                writer.WriteValue("pal", range);
            }
            // For the auxiliary color space the printed count is paletteSize minus one, so 256
            // entries print 255 colors, followed by the palette section's reference.
            if (this.colorSpace == ObjectKindInfo.GetAuxiliary())
            {
                writer.WriteName("colormodel", string.Format("{0}({1} colors, trns: {2})", this.colorSpace.GetName(), this.paletteSize - 1, this.palette.GetReference()));
            }
            else
            {
                writer.WriteName("colormodel", string.Format("{0}", this.colorSpace.GetName()));
            }
            writer.WriteValue("bitdepth", this.bitsPerComponent);
            if (this.iccProfile != null)
            {
                writer.WriteName("icc_profile", this.iccProfile.GetReference());
            }
        }
    }
}
