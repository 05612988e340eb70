/*
 * Identifies image formats from their leading bytes, reads pixel size and resolution from them,
 * and maps between format enums, System.Drawing formats and file extensions. GetImageType is the
 * central sniffer; GetImageSize and GetImageProperties feed its result into per-format size
 * readers, mostly in ImageUtil. GetImageProperties fills a caller-supplied int array and rewinds
 * the caller's stream afterwards. When neither content nor extension identifies an image, it falls
 * back to decoding with System.Drawing and re-encoding as PNG. Metafiles can be rasterized to PNG,
 * with very large targets halved in steps to bound memory.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.PdfFD;

namespace Aspose.Cells.Drawing {
    internal class ImageHelper {
        /// <summary>
        /// True only for strings that begin with "data:image" and contain "base64" anywhere after
        /// that; null or empty input returns false.
        /// </summary>
        internal static bool IsBase64Image(string data)
        {
            if (string.IsNullOrEmpty(data))
                return false;

            if (data.StartsWith("data:image") && data.IndexOf("base64") > -1)
                return true;

            return false;
        }

        /// <summary>
        /// Sniffs the type from the bytes first, so anything GetImageType cannot identify ends in
        /// the 96-pixel default below.
        /// </summary>
        public static ImageSizeCore GetImageSize (byte[] imageBytes) {
            return GetImageSize(imageBytes, GetImageType(imageBytes));
        }

        public static ImageSizeCore GetImageSize (byte[] imageBytes, ImageType imageType) {
            switch (imageType) {
                case ImageType.Wmf :
                    return ImageUtil.GetWmfSize(imageBytes);
                case ImageType.Emf :
                    return ImageUtil.GetEmfSize(imageBytes);
                case ImageType.Pict:
                    return ImageUtil.GetPictSize(imageBytes);
                case ImageType.Bmp:
                    return ImageUtil.GetBmpSize(imageBytes);
                case ImageType.Png:
                    return ImageUtil.GetPngSize(imageBytes);
                case ImageType.Jpeg:
                    return ImageUtil.GetJpegSize(imageBytes);
                case ImageType.Gif:
                    return ImageUtil.GetGifSize(imageBytes);
                case ImageType.WebP:
                    return GetWeppySize(imageBytes);
                case ImageType.Tiff:
                    return GetTiffSize(imageBytes);
                default:
                    // Unknown, Svg, Svm, Gltf and any other unlisted type get a placeholder of 96
                    // by 96 at 96 dpi in both directions. The arguments are width, height, then
                    // horizontal and vertical resolution, as in GetTiffSize.
                    return ImageSizeCore.CreateWithResolution(96, 96, 96, 96);
            }
        }

        /// <summary>
        /// TIFF size comes from a full System.Drawing decode rather than a header parse. Any decode
        /// failure yields the same 96 by 96 at 96 dpi placeholder as an unknown type.
        /// </summary>
        public static ImageSizeCore GetTiffSize(byte[] bytes)
        {
            try
            {
                using (MemoryStream ms1 = new MemoryStream(bytes))
                {
                    // If FromStream throws, no image exists to dispose, and the catch below
                    // supplies the default.
                    Image img = Image.FromStream(ms1);
                    ImageSizeCore ret = ImageSizeCore.CreateWithResolution(img.Width, img.Height, img.HorizontalResolution, img.VerticalResolution);
                    img.Dispose();
                    img = null;
                    return ret;
                }
            }
            catch
            {
                return ImageSizeCore.CreateWithResolution(96, 96, 96, 96);
            }
        }

        /// <summary>
        /// Reads dimensions from fixed offsets chosen by the byte at index 15. An unrecognized
        /// value there keeps the 96 by 96 default, and resolution is always reported as 96 dpi.
        /// </summary>
        public static ImageSizeCore GetWeppySize(byte[] bytes) {
            int w = 96;
            int h = 96;

            if ((bytes[15]) == 0x20) { // Simple File Format (Lossy)
                // Width and height are 14 bits each, little-endian. For example, bytes 0x90 and
                // 0x01 give 0x190 = 400.
                w = ((bytes[26] | ((bytes[27] & 0x3F) << 8)));
                h = ((bytes[28] | ((bytes[29] & 0x3F) << 8)));
            } else if ((bytes[15]) == 0x58) { // Extended File Format
                // Each dimension is a 24-bit little-endian value stored minus one, hence the
                // increments below. For example, bytes 0x1F, 0x03, 0x00 give 799, and the width
                // becomes 800.
                w = (bytes[24] & 0xFF) | ((bytes[25] & 0xFF) << 8) | ((bytes[26] & 0xFF) << 16);
                h = (bytes[27] & 0xFF) | ((bytes[28] & 0xFF) << 8) | ((bytes[29] & 0xFF) << 16);
                w++;
                h++;
            } else if ((bytes[15]) == 0x4C) // Simple File Format (Lossless)
            {
                // Two 14-bit fields are packed across bytes 21 to 24. Width is byte 21 plus the
                // low 6 bits of byte 22. Height is the top 2 bits of byte 22, all of byte 23 and
                // the low 4 bits of byte 24. Both are stored minus one.
                w = (bytes[21] & 0xFF) | ((bytes[22] & 0x3F) << 8);
                h = (((bytes[22] >> 6) & 0x03) |
                   ((bytes[23] & 0xFF) << 2)) |
                   ((bytes[24] & 0x0F) << 10);
                w++;
                h++;
            }

            return ImageSizeCore.CreateWithResolution(w, h, 96, 96);
        }

        /// <summary>
        /// Inspects at most the first 64 bytes and restores position 0 before and after, so the
        /// stream must be seekable. For shorter streams, the unread tail of the buffer stays zero.
        /// </summary>
        public static ImageType GetImageType(Stream stream) {
            stream.Position = 0;
            byte[] b = new byte[64];
            stream.Read(b, 0, b.Length);
            stream.Position = 0;
            return GetImageType(b);
        }

        /// <summary>
        /// Checks run in a fixed order: metafiles first, then raster signatures, WebP and SVM. Only
        /// after all of these fail is the text-based sniff tried, and GLTF comes last. Reordering
        /// can change the answer for data that matches more than one test. Null returns Unknown.
        /// </summary>
        public static ImageType GetImageType (byte[] data) {
            if (data == null)
                return ImageType.Unknown;

            if (ImageUtil.IsStandardMetafile(data))
                return ImageType.Wmf;

            if (ImageUtil.IsPlaceableMetafile(data))
                return ImageType.Wmf;

            if (ImageUtil.IsEmf(data))
                return ImageType.Emf;

            if (ImageUtil.IsJpeg(data)) {
                return ImageType.Jpeg;
            } else if (ImageUtil.IsPng(data)) {
                return ImageType.Png;
            } else if (ImageUtil.IsBmp(data)) {
                return ImageType.Bmp;
            } else if (ImageUtil.IsPict(data)) {
                return ImageType.Pict;
            } else if (ImageUtil.IsGif(data)) {
                return ImageType.Gif;
            } else if (ImageUtil.IsTiff(data)) {
                return ImageType.Tiff;
            } else if (IsWeppy(data)) {
                return ImageType.WebP;
            } else if (IsSvm(data)) {
                return ImageType.Svm;
            } else {
                // The first eight bytes are read as a long and the position is put back, so
                // GetTextFormat sees the stream from its start along with that value. Only its
                // results 6 and 7 are mapped here; any other result falls through to the GLTF
                // check.
                using (MemoryStream ms = new MemoryStream(data)) {
                    BinaryReader br = new BinaryReader(ms);
                    long len = br.ReadInt64();
                    ms.Seek(-8, SeekOrigin.Current);
                    int format = InternalHelper.GetTextFormat(ms, br, len);
                    switch (format) {
                        case 6:
                            return ImageType.Svg;
                        case 7:
                            return ImageType.Svm;
                        default:
                            break;
                    }
                }
                
                if(ImageUtil.IsGLTF(data)) {
                    return ImageType.Gltf;
                }

                return ImageType.Unknown;
            }
        }

        /// <summary>
        /// Matches the six ASCII bytes "VCLMTF" at the start. The length must exceed six, so an
        /// array of exactly those six bytes returns false.
        /// </summary>
        public static bool IsSvm(byte[] imageData) {
            if (imageData.Length > 6 &&
               imageData[0] == 'V' &&
               imageData[1] == 'C' &&
               imageData[2] == 'L' &&
               imageData[3] == 'M' &&
               imageData[4] == 'T' &&
               imageData[5] == 'F') {
                return true;
            } else {
                return false;
            }
        }

        /// <summary>
        /// Requires "RIFF" at offset 0 and "WEBP" at offset 8; bytes 4 to 7 are not examined.
        /// Arrays of 16 bytes or fewer are rejected.
        /// </summary>
        public static bool IsWeppy(byte[] imageData) {
            if (
              imageData.Length > 16 &&
              imageData[0] == 'R' &&
              imageData[1] == 'I' &&
              imageData[2] == 'F' &&
              imageData[3] == 'F' &&
              imageData[8] == 'W' &&
              imageData[9] == 'E' &&
              imageData[10] == 'B' &&
              imageData[11] == 'P') {
                return true;
            } else {
                return false;
            }
        }

        /// <summary>
        /// Ignores trailing CR and LF bytes, then checks that the data ends with "&lt;/svg&gt;".
        /// Arrays of 12 bytes or fewer always return false.
        /// </summary>
        public static bool IsSvg(byte[] imageData) {
            if (imageData.Length > 12) {
                int position = imageData.Length - 1;
                while (imageData[position] == 0x0A || imageData[position] == 0x0D)
                    position--;

                if (
                  imageData[position] == '>' &&
                  imageData[position - 1] == 'g' &&
                  imageData[position - 2] == 'v' &&
                  imageData[position - 3] == 's' &&
                  imageData[position - 4] == '/' &&
                  imageData[position - 5] == '<'
                )
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Compares with Equals against each well-known format. Icon maps to Svg, which
        /// ImageTypeToImageFormat maps back to Icon, so that pair round-trips.
        /// </summary>
        public static ImageType ImageFormatToImageType(System.Drawing.Imaging.ImageFormat imageFormat) {
            if (imageFormat.Equals(System.Drawing.Imaging.ImageFormat.Jpeg)) {
                return ImageType.Jpeg;
            } else if (imageFormat.Equals(System.Drawing.Imaging.ImageFormat.Png)) {
                return ImageType.Png;
            } else if (imageFormat.Equals(System.Drawing.Imaging.ImageFormat.Emf)) {
                return ImageType.Emf;
            } else if (imageFormat.Equals(System.Drawing.Imaging.ImageFormat.Wmf)) {
                return ImageType.Wmf;
            } else if (imageFormat.Equals(System.Drawing.Imaging.ImageFormat.Bmp)) {
                return ImageType.Bmp;
            } else if (imageFormat.Equals(System.Drawing.Imaging.ImageFormat.Gif)) {
                return ImageType.Gif;
            } else if (imageFormat.Equals(System.Drawing.Imaging.ImageFormat.Tiff)) {
                return ImageType.Tiff;
            } else if (imageFormat.Equals(System.Drawing.Imaging.ImageFormat.Icon)) {
                // icons may be converted to Svg
                return ImageType.Svg;
            } else {
                // Any format not listed above, for example Exif or MemoryBmp, is reported as Png.
                return ImageType.Png;
            }
        }

        /// <summary>
        /// But few image types which was supported by Excel can support
        /// </summary>
        /// <param name="imageType"></param>
        /// <returns></returns>
        public static System.Drawing.Imaging.ImageFormat ImageTypeToImageFormat(ImageType imageType) {
            // Pict, WebP, Svm, Gltf and Unknown have no case here and throw
            // InvalidOperationException. OfficeCompatibleEmf is folded into Emf, so converting the
            // result back gives Emf.
            switch (imageType) {
                case ImageType.Wmf:
                    return System.Drawing.Imaging.ImageFormat.Wmf;
                case ImageType.Emf:
                case ImageType.OfficeCompatibleEmf:
                    return System.Drawing.Imaging.ImageFormat.Emf;
                case ImageType.Bmp:
                    return System.Drawing.Imaging.ImageFormat.Bmp;
                case ImageType.Png:
                    return System.Drawing.Imaging.ImageFormat.Png;
                case ImageType.Jpeg:
                    return System.Drawing.Imaging.ImageFormat.Jpeg;
                case ImageType.Gif:
                    return System.Drawing.Imaging.ImageFormat.Gif;
                case ImageType.Tiff:
                    return System.Drawing.Imaging.ImageFormat.Tiff;
                case ImageType.Svg:
                    return System.Drawing.Imaging.ImageFormat.Icon;
                default:
                    throw new InvalidOperationException("Unexpected image type.");
            }
        }

        [JavaThrows(false)]
        public static byte[] ConvertDibToBmp(byte[] dib) {
            // Data already starting with the "BM" signature is returned as-is. Otherwise a BMP
            // header is prepended, and if that throws, the original array is returned unchanged.
            if (dib[0] == 'B' && dib[1] == 'M') {
                return dib;
            }
            try {
                return ImageUtil.PrependBmpHeader(dib);
            } catch {
                return dib;
            }
        }

        /// <summary>
        /// Unlisted types, Unknown included, default to ".bmp". Gltf maps to ".glb".
        /// </summary>
        public static string ImageFormatToExtension (ImageType imageType) {
            switch (imageType) {
                case ImageType.Bmp:
                    return ".bmp";
                case ImageType.Emf:
                    return ".emf";
                case ImageType.Jpeg:
                    return ".jpeg";
                case ImageType.Png:
                    return ".png";
                case ImageType.Wmf:
                    return ".wmf";
                case ImageType.Pict:
                    return ".pict";
                case ImageType.Gif:
                    return ".gif";
                case ImageType.Tiff:
                    return ".tif";
                case ImageType.Svg:
                    return ".svg";
                case ImageType.Svm:
                    return ".svm";
                case ImageType.Gltf:
                    return ".glb";
                case ImageType.WebP:
                    return ".webp";
                default:
                    return ".bmp";
            }
        }

        /// <summary>
        /// Expects a leading dot, as in ".png", and matches without regard to case after ToLower.
        /// ".jpg" and ".tiff" are accepted as aliases. ".svm" and ".glb" are not mapped, so
        /// ImageFormatToExtension is not fully inverted here.
        /// </summary>
        public static ImageType ExtensionToImageType (string value) {
            if (value == null)
                return ImageType.Unknown;
            switch (value.ToLower()) {
                case ".bmp":
                    return ImageType.Bmp;
                case ".emf":
                    return ImageType.Emf;
                case ".jpg":
                case ".jpeg":
                    return ImageType.Jpeg;
                case ".png":
                    return ImageType.Png;
                case ".wmf":
                    return ImageType.Wmf;
                case ".pict":
                    return ImageType.Pict;
                case ".gif":
                    return ImageType.Gif;
                case ".tif":
                case ".tiff":
                    return ImageType.Tiff;
                case ".svg":
                    return ImageType.Svg;
                case ".webp":
                    return ImageType.WebP;
            }
            return ImageType.Unknown;
        }

        /// <summary>
        /// Last resort when neither content nor extension identifies the image. It decodes the
        /// stream with System.Drawing and re-encodes it as PNG, then fills ret with the same layout
        /// as GetImageProperties, with ret[0] set to Png. It returns the PNG bytes, or null if
        /// anything throws.
        /// </summary>
        [JavaThrows(false)]
        internal static byte[] GetUnknownImageProperties(Stream stream, int dpiX, int dpiY, int[] ret) {
            try {
                using (MemoryStream pngStream = new MemoryStream())
                {
                    using (Image bm = Image.FromStream(stream))
                    {
                        bm.Save(pngStream, System.Drawing.Imaging.ImageFormat.Png);
                    }
                    // Rewinding is needed because GetPngSize reads the stream; ToArray copies the
                    // whole buffer regardless of position.
                    pngStream.Position = 0;
                    var buffer = pngStream.ToArray();
                    ret[0] = (int)ImageType.Png;
                    var imageSize = ImageUtil.GetPngSize(pngStream);
                    double wPt = Math.Abs(imageSize.WidthPoints);
                    ret[1] = ((int)(wPt * dpiX / 72.0 + .5));
                    wPt = Math.Abs(imageSize.HeightPoints);
                    ret[2] = ((int)(wPt * dpiX / 72.0));
                    ret[3] = ((int)imageSize.HorizontalResolution);
                    ret[4] = (ret[3] == 96 ? 0 : 1);
                    return buffer;
                }
            } catch {
            }

            return null;
        }

        /// <summary>
        /// Fills ret with ret[0] = type, ret[1] = width in pixels, ret[2] = height in pixels,
        /// ret[3] = horizontal resolution and ret[4] = 0 for 96 dpi or 1 otherwise. ret must hold
        /// at least five elements. The return value is non-null only when an unidentified image was
        /// re-encoded as PNG; otherwise it is null, including on failure.
        /// </summary>
        [JavaThrows(false)]
        internal static byte[] GetImageProperties(string fileName, Stream stream, int dpiX, int dpiY, int[] ret) {
            ret[0] = 0;

            byte[] buffer = null;

            try {
                // Reads the whole stream from its current position into memory for sniffing.
                buffer = new byte[(int)stream.Length];
                stream.Read(buffer, 0, buffer.Length);

                ImageType imageType = ImageHelper.GetImageType(buffer);
                // Size is taken from the sniffed type before the extension fallback. An image
                // typed only by its extension therefore keeps the 96-pixel default size.
                ImageSizeCore imageSize = ImageHelper.GetImageSize(buffer, imageType);

                if (imageType == ImageType.Unknown && !string.IsNullOrEmpty(fileName)) {
                    string ext = PalPathUtil.GetExtension(fileName);
                    imageType = ImageHelper.ExtensionToImageType(ext);
                }

                // Reached only when both the content sniff and the extension gave Unknown. A
                // successful PNG re-encode returns early with ret already filled; on failure,
                // processing continues with Unknown.
                if (imageType == ImageType.Unknown) {
                    //The image file's ext is not standard ext such as .jpeg, but it's content is jpeg
                    stream.Position = 0;
                    buffer = GetUnknownImageProperties(stream, dpiX, dpiY, ret);
                    if (buffer != null)
                    {
                        return buffer;
                    }
                }

                ret[0] = (int)imageType;

                // Rounding offset for the height conversion. EMF rounds up from a fraction of 0.1
                // instead of 0.5. For example, 10.725 points at dpiX 96 is 14.3 pixels, which
                // becomes 14 normally but 15 for EMF.
                double mulVal = 0.5;
                if (imageType == ImageType.Emf) {
                    mulVal = 0.9;
                }

                double wPt = Math.Abs(imageSize.WidthPoints);
                // Points to pixels: points × dpiX / 72, rounded half up. For example, 72 points at
                // 96 dpi gives 96.5, which becomes 96.
                ret[1] = (int)(wPt * dpiX / 72.0 + 0.5);

                wPt = Math.Abs(imageSize.HeightPoints);
                ret[2] = (int)(wPt * dpiX / 72.0 + mulVal);

                ret[3] = (int)imageSize.HorizontalResolution;

                ret[4] = (ret[3] == 96 ? 0 : 1);
            } catch (Exception) {
                return null;
            }

            // Repositions the caller's stream for its next reader. Stream errors here are
            // swallowed, and ret stays as filled above.
            try {
                if (stream.CanSeek) {
                    if (ret[0] == (int)ImageType.Wmf) {
                        if (buffer != null) {
                            // When the first four bytes, read as a little-endian int, equal this
                            // constant, the stream is left 22 bytes in; otherwise it is rewound to
                            // 0.
                            if (BitConverter.ToInt32(buffer, 0) == -1698247209) {
                                // The WMF might be 'placeable.'
                                stream.Seek(22, SeekOrigin.Begin);
                            } else {
                                stream.Seek(0, SeekOrigin.Begin);
                            }
                        } else {
                            stream.Seek(22, SeekOrigin.Begin);
                        }
                    } else {
                        stream.Seek(0, SeekOrigin.Begin);
                    }
                }
            } catch (Exception) {
            }

            return null;
        }

        /// <summary>
        /// Multiplies in long so the product cannot wrap. For example, 46341 × 46341 = 2147488281
        /// reaches int.MaxValue and throws, while 46340 × 46340 = 2147395600 passes.
        /// </summary>
        public static void CheckImageSize(int w, int h) {
            long size = (long)w * (long)h;
            if (size >= int.MaxValue) {
                throw new CellsException(ExceptionType.InvalidData, "Image dimensions (width=" + PalFormatter.IntToStr(w) + " height=" + PalFormatter.IntToStr(h) + ") are too large. If you have enabled OnePagePerSheet, please disable it.");
            }
        }

        /// <summary>
        /// Returns false for every image type.
        /// </summary>
        internal static bool IfNeedToPng(ImageType imageType) => false;

        internal static byte[] MetafileToPng(byte[] metafileBytes) {
            return MetafileToPng(metafileBytes, GetImageType(metafileBytes));
        }

        /// <summary>
        /// Non-metafile input is returned unchanged. Metafiles are rendered at DPIUtil.GetDPI():
        /// each side is points × dpi / 72, truncated and clamped to at least 1 pixel, then divided
        /// by the scale from GetImageScale.
        /// </summary>
        internal static byte[] MetafileToPng(byte[] metafileBytes, ImageType imageType) {
            if (!(imageType == ImageType.Emf || imageType == ImageType.Wmf))
                return metafileBytes;

            ImageSizeCore imageSize = GetImageSize(metafileBytes, imageType);

            int destWidth = (int)(imageSize.WidthPoints * DPIUtil.GetDPI() / 72.0D);
            if (destWidth <= 0)
                destWidth = 1;

            int destHeight = (int)(imageSize.HeightPoints * DPIUtil.GetDPI() / 72.0D);
            if (destHeight <= 0)
                destHeight = 1;
            // For example, a 12000 by 3000 pixel target gets scale 4 and renders at 3000 by 750.
            float scale = GetImageScale(destWidth, destHeight);

            return ImageUtil.MetafileToPng(metafileBytes, (int)(destWidth / scale), (int)(destHeight / scale));
        }

        /// <summary>
        /// Returns image scale for resizing images in huge size for avoiding memory overflow.
        /// </summary>
        /// <param name="destWidth"></param>
        /// <param name="destHeight"></param>
        /// <returns></returns>
        private static float GetImageScale(float destWidth, float destHeight) {
            float maxSizeThreshold = 10000;
            float minSizeThreshold = 5000;
            float scale = 1;
            float width = destWidth;
            float height = destHeight;

            // Scaling starts only when a side exceeds 10000, but then halves until both sides are
            // at most 5000. A 9000 by 9000 target stays at scale 1, while 10001 by 100 goes to
            // about 5000 by 50 with scale 2.
            if (width > maxSizeThreshold || height > maxSizeThreshold) {
                while (width > minSizeThreshold || height > minSizeThreshold) {
                    width /= 2.0f;
                    height /= 2.0f;
                    scale *= 2.0f;
                }
            }
            return scale;
        }

        /// <summary>
        /// Null or empty input returns null, as does any exception thrown while parsing.
        /// </summary>
        internal static byte[] GetEscapedEnchancedMetafileData(byte[] metafileBytes) {
            if (metafileBytes == null || metafileBytes.Length == 0)
                return null;

            try {
                MetafileParser mp = new MetafileParser(new CellsTextHandler());
                // The bytes are wrapped at origin 0,0 with a fixed 100 by 100 size so the parser
                // can read them.
                GarmenixImage emfImage = new GarmenixImage(new PointF(0, 0), new SizeF(100, 100), metafileBytes);
                return mp.GetEscapedEnchancedMetafileData(emfImage);
            }
            catch {
            }

            return null;
        }
    }
}
