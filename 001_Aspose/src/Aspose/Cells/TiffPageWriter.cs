/*
 * Writes rendered page bitmaps into one TIFF through System.Drawing encoders. The constructor
 * picks the codec and builds encoder parameters. WriteBitmap saves the first page to the output
 * stream and appends later pages to that image with SaveAdd, and Finish closes a multi-page file.
 * Parameter slot 0 holds the save flag, rewritten before each save. On Unix only the first page is
 * written.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Aspose.Cells.Rendering;
namespace Aspose.Cells
{
internal sealed class TiffPageWriter : PageWriter
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Bitmap tiffImage;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int pageIndex;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ImageCodecInfo tiffCodec;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private EncoderParameters encoderParams;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Encoder saveFlag = Encoder.SaveFlag;

		internal TiffPageWriter(ImageOrPrintOptions options, int pageCount, bool flag, Stream outputStream) : base(options, pageCount, flag, outputStream)
		{
			this.InitializeEncoder();
		}

		internal override void WriteBitmap(Bitmap bitmap)
		{
			// The first page's bitmap becomes tiffImage and is kept, because later pages and
			// Finish add to it.
			if (this.pageIndex == 0)
			{
				this.tiffImage = this.ConvertPage(bitmap);
				this.tiffImage.Save(this.outputStream, this.tiffCodec, this.encoderParams);
			}
			else if (!PlatformProbe.IsUnix())
			{
				this.encoderParams.Param[0] = new EncoderParameter(this.saveFlag, 23L);
				// ConvertPage may return the caller's own bitmap, so that bitmap is disposed here
				// too.
				Bitmap converted = this.ConvertPage(bitmap);
				this.tiffImage.SaveAdd(converted, this.encoderParams);
				converted.Dispose();
				converted = null;
			}
			this.pageIndex++;
		}

		internal override void Finish()
		{
			// The closing SaveAdd runs only after at least two pages were written.
			if (this.tiffImage != null && this.pageIndex > 1 && !PlatformProbe.IsUnix())
			{
				this.encoderParams.Param[0] = new EncoderParameter(this.saveFlag, 20L);
				this.tiffImage.SaveAdd(this.encoderParams);
			}
		}

		internal override bool CanWritePage()
		{
			return this.tiffImage != null;
		}

		public override void Dispose()
		{
			if (this.tiffImage != null)
			{
				this.tiffImage.Dispose();
				this.tiffImage = null;
			}
			this.encoderParams.Dispose();
		}

		private void InitializeEncoder()
		{
			TiffCompression compression = base.options.TiffCompression;
			long compressionValue;
			switch (compression)
			{
			case TiffCompression.CompressionNone:
				compressionValue = 6L;
				break;
			case TiffCompression.CompressionRle:
				compressionValue = 5L;
				break;
			case TiffCompression.CompressionLZW:
				compressionValue = 2L;
				break;
			case TiffCompression.CompressionCCITT3:
				compressionValue = 3L;
				break;
			case TiffCompression.CompressionCCITT4:
				compressionValue = 4L;
				break;
			// Unlisted compression options use the same encoder value as LZW.
			default:
				compressionValue = 2L;
				break;
			}
			// A third parameter for color depth is added only for a non-default depth without fax
			// compression.
			if (base.options.TiffColorDepth != ColorDepth.Default && !this.UsesFaxCompression())
			{
				this.encoderParams = new EncoderParameters(3);
				this.encoderParams.Param[2] = new EncoderParameter(Encoder.ColorDepth, (long)((int)base.options.TiffColorDepth));
			}
			else
			{
				this.encoderParams = new EncoderParameters(2);
			}
			this.encoderParams.Param[0] = new EncoderParameter(this.saveFlag, 18L);
			this.encoderParams.Param[1] = new EncoderParameter(Encoder.Compression, compressionValue);
			this.tiffImage = null;
			this.pageIndex = 0;
			ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
			// The last encoder whose upper-cased FormatDescription equals the table string wins;
			// with no match tiffCodec stays null.
			for (int i = 0; i < encoders.Length; i++)
			{
				if (encoders[i].FormatDescription.ToUpper().Equals(StringTable.Get(-301377997)))
				{
					this.tiffCodec = encoders[i];
				}
			}
		}

		private Bitmap ConvertPage(Bitmap bitmap)
		{
			// Under fax compression, base.pageCount selects the conversion: 2 dithers, 1 converts
			// to monochrome, 0 keeps the bitmap and any other value throws ArgumentException. When
			// a converted copy is made, the input bitmap is disposed, so callers must not use it
			// afterwards.
			if (this.UsesFaxCompression())
			{
				Bitmap converted;
				if (base.pageCount == 2)
				{
					converted = BitmapCloner.DitherBitmap(bitmap);
					bitmap.Dispose();
				}
				else if (base.pageCount == 1)
				{
					converted = BitmapCloner.ToMonochromeBitmap(bitmap);
					bitmap.Dispose();
				}
				else
				{
					if (base.pageCount != 0)
					{
						throw new ArgumentException(StringTable.Get(-301378008) + NumberFormatter.FormatInt(base.pageCount));
					}
					converted = bitmap;
				}
				return converted;
			}
			return bitmap;
		}
	}
}
