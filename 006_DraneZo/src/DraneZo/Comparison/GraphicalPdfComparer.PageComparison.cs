/*
 * Compares two PDF pages, or the common pages of two documents, by rendering each page to a bitmap
 * and comparing the bitmaps pixel by pixel. RenderPages first checks that the page sizes match and
 * then renders both pages at the current Resolution. CreateComparisonImage paints the pixels of
 * the first image that differ by more than the threshold in Color. The result is then stamped onto
 * a new PDF page or saved as an image file. ComputeDifference instead returns raw signed
 * per-channel differences. In each path the second bitmap is disposed after comparison, and the
 * first bitmap is either returned or disposed by the calling method.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Text;
using DraneZo.Devices;
using DraneZo.Drawing;
using DraneZo.Facades;
using Resolution = DraneZo.Devices.Resolution;
using ImageFormat = DraneZo.Drawing.ImageFormat;

namespace DraneZo.Comparison
{
    public partial class GraphicalPdfComparer
    {
        /// <summary>
        /// Rendering DPI that the constructor assigns to Resolution; the property setter can later
        /// replace it.
        /// </summary>
        private readonly Resolution defaultResolution = new Resolution(150);
        /// <summary>
        /// Squared length of the largest possible per-channel difference (255,255,255): 3*65025 =
        /// 195075. Dividing by it maps any pixel distance into the range 0..1.
        /// </summary>
        private readonly double maxSquaredDistance;
        /// <summary>
        /// Stored as a fraction, not a percent: Threshold = 10 stores 0.1 here, and
        /// CreateComparisonImage compares normalized distances against it directly.
        /// </summary>
        private double threshold;
        private Resolution resolution;
        private Color color;

        /// <summary>
        /// Defaults are 150 DPI, red highlighting and threshold 0. With threshold 0, any pixel
        /// whose colour differs at all is highlighted.
        /// </summary>
        public GraphicalPdfComparer()
        {
            Resolution = defaultResolution;
            // With 0, only identical pixels pass the "distance <= threshold" test, so every
            // changed pixel is painted.
            Threshold = 0;
            Color = Color.Red;
            // Math.Floor has no effect here because the sum is already an integer (195075).
            maxSquaredDistance = Math.Floor(SquaredLength(255, 255, 255));
        }

        /// <summary>
        /// Gets or sets the Resolution (DPI) value 
        /// for rendering PDF documents into images.
        /// </summary>
        public Resolution Resolution
        {
            get { return resolution; }
            set { resolution = value; }
        }

        /// <summary>
        /// Gets or sets the Color to highlight differences on images.
        /// </summary>
        public Color Color
        {
            get { return color; }
            set { color = value; }
        }

        /// <summary>
        /// Gets or sets the threshold, in percent, above which a pixel is considered different.
        /// </summary>
        public double Threshold
        {
            // Converts the stored fraction back to percent. The setter does not check the range:
            // values above 100 give a fraction above 1, which no normalized distance can exceed,
            // so nothing is highlighted. Negative values highlight every pixel, including
            // identical ones.
            get { return threshold*100; }
            set { threshold = value/100; }
        }

        /// <summary>
        /// Renders both pages and compares them as images.
        /// </summary>
        public ImagesDifference GetDifference(Page page1, Page page2)
        {
            // The rendered first bitmap stays alive inside the returned ImagesDifference; only the
            // second bitmap is disposed by ComputeDifference.
            return ComputeDifference(page1, page2);
        }

        /// <summary>
        /// Produces change-minus-source values for each B, G and R byte, each in the range
        /// -255..255. For example, a source byte of 200 and a changed byte of 50 give -150.
        /// </summary>
        private ImagesDifference ComputeDifference(Page page1, Page page2)
        {
            RenderPages(page1, page2, out var image1, out var image2);

            // Both bitmaps are locked as 24bpp, so each pixel is three bytes in B, G, R order. The
            // loops below depend on this layout.
            var srcData = LockedBitmap.LockBitmap(image1, PixelFormat.Format24bppRgb);
            var changeData = LockedBitmap.LockBitmap(image2, PixelFormat.Format24bppRgb);
            try
            {
                // Sized to the whole locked buffer including any row padding. Padding bytes beyond
                // width*3 in each row are never written and stay 0.
                var diffPixels = new int[srcData.byteCount];

                var width = srcData.bitmapData.Width;
                // Width, height and stride come from the first image only, so the second image is
                // indexed with the same offsets.
                var height = srcData.height;
                var stride = srcData.stride;

                for (var height_pos = 0; height_pos < height; height_pos++)
                {
                    // Each row starts at a multiple of stride, which may be larger than width*3
                    // because of padding.
                    var offset = height_pos*stride;

                    for (var width_pos = 0; width_pos < width; width_pos++)
                    {
                        var pos = offset + width_pos*3;

                        diffPixels[pos] = changeData.pixelBytes[pos] - srcData.pixelBytes[pos];
                        diffPixels[pos + 1] = changeData.pixelBytes[pos + 1] - srcData.pixelBytes[pos + 1];
                        diffPixels[pos + 2] = changeData.pixelBytes[pos + 2] - srcData.pixelBytes[pos + 2];
                    }
                }

                // Both bitmaps are unlocked before returning. The first bitmap is handed to
                // ImagesDifference, and the second is disposed in the finally block.
                srcData.UnlockBitmap();
                changeData.UnlockBitmap();

                return new ImagesDifference(srcData.bitmap, diffPixels, srcData.stride, srcData.bitmap.Height);
            }
            finally
            {
                changeData.bitmap?.Dispose();
            }
        }

        /// <summary>
        /// Renders pages, finds differences and stores them into PDF.
        /// </summary>
        /// <param name="page1">First page to compare.</param>
        /// <param name="page2">Second page to compare.</param>
        /// <param name="resultPdfPath">Path to output PDF.</param>
        public void ComparePagesToPdf(Page page1, Page page2, string resultPdfPath)
        {
            // The path is checked before any rendering is done, so an empty path fails fast.
            if (string.IsNullOrEmpty(resultPdfPath))
                throw new ArgumentException(string.Format(StringTable2.GetString2(-1500119612), StringTable2.GetString2(-1500119655)));

            // The temporary document receives one image page and is saved, then disposed when the
            // using block ends.
            using (var pdfDocument = new Document())
            {
                ComparePagesToPdf(page1, page2, pdfDocument);
                pdfDocument.Save(resultPdfPath);
            }
        }

        /// <summary>
        /// Renders pages, finds differences and stores them into PDF document.
        /// </summary>
        /// <param name="page1">First page to compare.</param>
        /// <param name="page2">Second page to compare.</param>
        /// <param name="pdfDocument">Document to store results.</param>
        public void ComparePagesToPdf(Page page1, Page page2, Document pdfDocument)
        {
            // Declared outside try so that finally can dispose the comparison image even when
            // adding the page throws.
            Bitmap comparisonImage = null;
            try
            {
                RenderPages(page1, page2, out var image1, out var image2);
                // The returned bitmap is the first rendered image with the differences painted on
                // it, so disposing it here also releases that render.
                comparisonImage = CreateComparisonImage(image1, image2);

                AddImagePage(pdfDocument, comparisonImage);
            }
            finally
            {
                comparisonImage?.Dispose();
            }
        }

        /// <summary>
        /// Compares two PDF documents and stores differences into new PDF document.
        /// </summary>
        /// <param name="document1">First document to compare.</param>
        /// <param name="document2">Second document to compare.</param>
        /// <param name="resultPdfPath">Path to output PDF.</param>
        public void CompareDocumentsToPdf(Document document1, Document document2, string resultPdfPath)
        {
            if (string.IsNullOrEmpty(resultPdfPath))
                throw new ArgumentException(
                    string.Format(StringTable2.GetString2(-1500119612), StringTable2.GetString2(-1500119655)));

            // Only the first min(count1, count2) pages are compared; extra pages in the longer
            // document are ignored.
            var pageCount1 = document1.Pages.Count;
            var pageCount2 = document2.Pages.Count;

            var pageCount = Math.Min(pageCount1, pageCount2);

            // Every page pair is checked before the output document is created. A size mismatch on
            // any page throws before anything is rendered or saved.
            EnsureSameSize(document1, document2, pageCount);

            using (var comparisonDocument = new Document())
            {
                // PDF page collections are indexed from 1 here, so the loop runs 1..pageCount.
                for (var pageNumber = 1; pageNumber <= pageCount; pageNumber++)
                {
                    ComparePagesToPdf(
                        document1.Pages[pageNumber],
                        document2.Pages[pageNumber],
                        comparisonDocument);
                }

                comparisonDocument.Save(resultPdfPath);
            }
        }

        /// <summary>
        /// Compares two pages and stores differences into image.
        /// </summary>
        /// <param name="page1">First page to compare.</param>
        /// <param name="page2">Second page to compare.</param>
        /// <param name="resultImagePath">Path to result image.</param>
        public void ComparePagesToImage(Page page1, Page page2, string resultImagePath)
        {
            if (string.IsNullOrEmpty(resultImagePath))
                throw new ArgumentException(
                    string.Format(StringTable2.GetString2(-1500119612), StringTable2.GetString2(-1500119655)));

            // The format is taken from the file extension before rendering, so an unsupported
            // extension throws before any work is done.
            var imageFormat = GetImageFormat(resultImagePath);

            System.Drawing.Image comparisonImage = null;
            try
            {
                RenderPages(page1, page2, out var image1, out var image2);

                comparisonImage = CreateComparisonImage(image1, image2);

                // The format found from the extension goes through DoubleComparer.bfex, and its
                // result is used as the format argument of Image.Save.
                comparisonImage.Save(resultImagePath, DoubleComparer.bfex(imageFormat));
            }
            finally
            {
                comparisonImage?.Dispose();
            }
        }

        /// <summary>
        /// Compares two documents and stores all differences to <see paramref="targetDirectory">target directory</see> with <see paramref="fileNamePrefix">given prefix</see>.
        /// </summary>
        /// <param name="document1">First document to compare.</param>
        /// <param name="document2">Second document to compare.</param>
        /// <param name="targetDirectory">Path to directory to store comparison results.</param>
        public void CompareDocumentsToImages(
            Document document1,
            Document document2,
            string targetDirectory,
            string fileNamePrefix,
            ImageFormat imageFormat)
        {
            // Both string arguments are checked before pages are counted or the directory is
            // created.
            if (string.IsNullOrEmpty(targetDirectory))
                throw new ArgumentException(
                    string.Format(StringTable2.GetString2(-1500119612), StringTable2.GetString2(-1500119665)));

            if (string.IsNullOrEmpty(fileNamePrefix))
                throw new ArgumentException(
                    string.Format(StringTable2.GetString2(-1500119612), StringTable2.GetString2(-1500119627)));

            var pageCount1 = document1.Pages.Count;
            var pageCount2 = document2.Pages.Count;

            var pageCount = Math.Min(pageCount1, pageCount2);

            EnsureSameSize(document1, document2, pageCount);

            // Creates the target directory when it is missing, so the per-page saves below always
            // have a folder to write into.
            if (!System.IO.Directory.Exists(targetDirectory))
                System.IO.Directory.CreateDirectory(targetDirectory);

            // An unsupported imageFormat throws here, after the directory may already have been
            // created but before any page is compared.
            var imageFormatExtension = GetFileExtension(imageFormat);
            // Capacity covers the prefix, the extension and the digit count of the largest page
            // number. For example, "diff" + ".png" + 3 digits for 120 pages gives 11.
            var stringBuilder = new StringBuilder(
                fileNamePrefix.Length
                + imageFormatExtension.Length
                + CountDigits(pageCount));

            // File names are the prefix, the unpadded page number and the extension, such as
            // "diff7.png". Each name's extension is then mapped back to the same format by
            // ComparePagesToImage.
            for (var pageNumber = 1; pageNumber <= pageCount; pageNumber++)
            {
                stringBuilder.Clear();
                stringBuilder
                    .Append(fileNamePrefix)
                    .Append(pageNumber)
                    .Append(imageFormatExtension);

                ComparePagesToImage(
                    document1.Pages[pageNumber],
                    document2.Pages[pageNumber],
                    System.IO.Path.Combine(targetDirectory, stringBuilder.ToString()));
            }
        }

        /// <summary>
        /// Counts decimal digits by repeated division: 120 becomes 12, then 1, then 0, giving 3.
        /// Zero is handled first so that it yields 1 instead of 0.
        /// </summary>
        private static int CountDigits(int number)
        {
            if (number == 0)
                return 1;

            number = Math.Abs(number);

            var numberOfDigits = 0;
            while (number > 0)
            {
                number /= 10;
                numberOfDigits++;
            }

            return numberOfDigits;
        }

        /// <summary>
        /// Page sizes are compared with DoubleComparer.bfdw; a false result for either width or
        /// height throws ArgumentException.
        /// </summary>
        private static void EnsureSameSize(Page page1, Page page2)
        {
            if (!DoubleComparer.bfdw(page1.PageInfo.Width, page2.PageInfo.Width))
                throw new ArgumentException(StringTable2.GetString2(-1500119720));

            if (!DoubleComparer.bfdw(page1.PageInfo.Height, page2.PageInfo.Height))
                throw new ArgumentException(StringTable2.GetString2(-1500119720));
        }

        /// <summary>
        /// Checks pages 1..pageCount in order and throws at the first pair whose width or height
        /// fails DoubleComparer.bfdw. The message is formatted with the Number of document1's page.
        /// </summary>
        private static void EnsureSameSize(
            Document document1,
            Document document2,
            int pageCount)
        {
            for (var pageNumber = 1; pageNumber <= pageCount; pageNumber++)
            {
                if (!DoubleComparer.bfdw(document1.Pages[pageNumber].PageInfo.Width, document2.Pages[pageNumber].PageInfo.Width)
                    || !DoubleComparer.bfdw(document1.Pages[pageNumber].PageInfo.Height, document2.Pages[pageNumber].PageInfo.Height))
                {
                    throw new ArgumentException(
                        string.Format(StringTable2.GetString2(-1500119706), document1.Pages[pageNumber].Number));
                }
            }
        }

        /// <summary>
        /// Paints, in place, every pixel of image1 whose difference from image2 exceeds the
        /// threshold, and returns image1. For example, with Threshold 10, a difference of
        /// (100,100,100) gives 30000/195075 ≈ 0.154 &gt; 0.1, so that pixel is painted.
        /// </summary>
        private Bitmap CreateComparisonImage(Bitmap image1, Bitmap image2)
        {
            var srcData = LockedBitmap.LockBitmap(image1, PixelFormat.Format24bppRgb);
            var changeData = LockedBitmap.LockBitmap(image2, PixelFormat.Format24bppRgb);
            try
            {
                var width = srcData.bitmapData.Width;
                var height = srcData.height;
                var stride = srcData.stride;

                // Color is converted with ToRgb, and its components are read once, outside the
                // pixel loops.
                var color = Color.ToRgb();
                var r = color.R;
                var g = color.G;
                var bb = color.B;

                for (var height_pos = 0; height_pos < height; height_pos++)
                {
                    var offset = height_pos*stride;

                    for (var width_pos = 0; width_pos < width; width_pos++)
                    {
                        var pos = offset + width_pos*3;

                        //compare pixels
                        var x = Math.Abs(srcData.pixelBytes[pos] - changeData.pixelBytes[pos]);
                        var y = Math.Abs(srcData.pixelBytes[pos + 1] - changeData.pixelBytes[pos + 1]);
                        var z = Math.Abs(srcData.pixelBytes[pos + 2] - changeData.pixelBytes[pos + 2]);

                        // Pixels at or under the threshold keep their original colour from image1.
                        if (GetNormalizedDistance(x, y, z) <= threshold)
                            continue;

                        // Bytes are written in B, G, R order to match the 24bpp memory layout, so
                        // bb goes to pos and r to pos + 2.
                        srcData.pixelBytes[pos] = bb;
                        srcData.pixelBytes[pos + 1] = g;
                        srcData.pixelBytes[pos + 2] = r;
                    }
                }

                // Edits so far were made only in the managed copy. They must be copied back while
                // the bitmap is still locked, because Scan0 is only valid until UnlockBitmap.
                srcData.CopyPixelsToBitmap();

                srcData.UnlockBitmap();
                changeData.UnlockBitmap();

                // Ownership of image1 passes to the caller, while image2 is disposed in the
                // finally block.
                return srcData.bitmap;
            }
            finally
            {
                changeData.bitmap?.Dispose();
            }
        }

        private static double SquaredLength(int red, int green, int blue)
        {
            // For example, (3,4,0) gives 9 + 16 + 0 = 25.
            return red*red + green*green + blue*blue;
        }

        private double GetNormalizedDistance(int red, int green, int blue)
        {
            // Result lies in 0..1: 0 for identical pixels and 1 for a full black-versus-white
            // difference.
            return SquaredLength(red, green, blue)/ maxSquaredDistance;
        }

        /// <summary>
        /// Maps each supported format to the extension that GetImageFormat maps back to the same
        /// format. Any other value throws.
        /// </summary>
        private static string GetFileExtension(ImageFormat imageFormat)
        {
            switch (imageFormat)
            {
                case ImageFormat.Bmp:
                    return ".bmp";
                case ImageFormat.Jpeg:
                    return ".jpg";
                case ImageFormat.Gif:
                    return ".gif";
                case ImageFormat.Png:
                    return ".png";
                case ImageFormat.Tiff:
                    return ".tiff";
                case ImageFormat.Emf:
                    return ".emf";
                case ImageFormat.Wmf:
                    return ".wmf";
                default:
                    throw new ArgumentException("Format is not supported.", nameof(imageFormat));
            }
        }

        private static ImageFormat GetImageFormat(string path)
        {
            // Matching is case-insensitive, so "PAGE.JPEG" maps to Jpeg. The alternatives ".jpeg"
            // and ".tif" are also accepted.
            switch (System.IO.Path.GetExtension(path).ToLowerInvariant())
            {
                case ".bmp":
                    return ImageFormat.Bmp;
                case ".jpg":
                case ".jpeg":
                    return ImageFormat.Jpeg;
                case ".gif":
                    return ImageFormat.Gif;
                case ".png":
                    return ImageFormat.Png;
                case ".tif":
                case ".tiff":
                    return ImageFormat.Tiff;
                case ".emf":
                    return ImageFormat.Emf;
                case ".wmf":
                    return ImageFormat.Wmf;
                default:
                    throw new ArgumentException(StringTable2.GetString2(-1500119815));
            }
        }

        private void AddImagePage(Document document, Bitmap image)
        {
            // Each call appends one page to the end of the document, so pages appear in the order
            // they were compared.
            var newPage = document.Pages.Add();

            using (var bitmapStream = new System.IO.MemoryStream())
            {
                // The bitmap is encoded as PNG into memory and embedded from that stream.
                image.Save(bitmapStream, System.Drawing.Imaging.ImageFormat.Png);
                // Rewinds the stream to its start, which the Save call has left at its end, so the
                // stamp reads the image from the beginning.
                bitmapStream.Position = 0;

                // Zero margins together with a stamp sized to the full page make the image cover
                // the whole page.
                newPage.PageInfo.Margin = new MarginInfo(0, 0, 0, 0);

                var imageStamp = new ImageStamp(bitmapStream)
                {
                    Height = newPage.PageInfo.Height,
                    Width = newPage.PageInfo.Width,
                    XIndent = 0,
                    YIndent = 0,
                };

                newPage.AddStamp(imageStamp);
            }
        }

        /// <summary>
        /// Checks sizes before rendering so that mismatched pages fail before any bitmap is
        /// created. Both pages go through the same device and options, so the two images are
        /// rendered consistently.
        /// </summary>
        private void RenderPages(Page page1, Page page2, out Bitmap image1, out Bitmap image2)
        {
            EnsureSameSize(page1, page2);

            var renderingOptions = new RenderingOptions();
            renderingOptions.hjgr(true);

            var imageDevice = new BmpDevice(Resolution)
            {
                RenderingOptions = renderingOptions,
            };

            image1 = imageDevice.CreateRenderResult(page1).Content.DeepClone();
            image2 = imageDevice.CreateRenderResult(page2).Content.DeepClone();
        }

        /// <summary>
        /// Image processor that provides fast-processing for large images.
        /// </summary>
        private sealed partial class LockedBitmap
        {
            /// <summary>
            /// Image data in stream.
            /// </summary>
            internal BitmapData bitmapData;

            /// <summary>
            /// Length of stream.
            /// </summary>
            internal int byteCount;

            /// <summary>
            /// Line stride.
            /// </summary>
            internal int stride;

            /// <summary>
            /// Height of image.
            /// </summary>
            internal int height;

            /// <summary>
            /// Image as byte array.
            /// </summary>
            internal byte[] pixelBytes;

            /// <summary>
            /// Locks the whole image for read and write in the requested format and copies
            /// Stride*Height bytes into pixelBytes. The bitmap stays locked until UnlockBitmap is
            /// called.
            /// </summary>
            internal static LockedBitmap LockBitmap(
                Bitmap image,
                PixelFormat pixelFormat)
            {
                var lockedBitmap = new LockedBitmap();
                lockedBitmap.bitmap = image;
                lockedBitmap.bitmapData = lockedBitmap.bitmap.LockBits(
                    new System.Drawing.Rectangle(0, 0, lockedBitmap.bitmap.Width, lockedBitmap.bitmap.Height),
                    ImageLockMode.ReadWrite,
                    pixelFormat);
                // The buffer length includes row padding, because stride is the padded row length.
                lockedBitmap.byteCount = lockedBitmap.bitmapData.Stride*lockedBitmap.bitmapData.Height;
                lockedBitmap.pixelBytes = new byte[lockedBitmap.byteCount];
                lockedBitmap.stride = lockedBitmap.bitmapData.Stride;
                lockedBitmap.height = lockedBitmap.bitmapData.Height;
                Marshal.Copy(lockedBitmap.bitmapData.Scan0, lockedBitmap.pixelBytes, 0, lockedBitmap.byteCount);

                return lockedBitmap;
            }

            internal void UnlockBitmap()
            {
                bitmap.UnlockBits(bitmapData);
            }

            internal void CopyPixelsToBitmap()
            {
                // Writes the whole managed buffer, padding included, back to the locked memory. It
                // is valid only between LockBitmap and UnlockBitmap.
                Marshal.Copy(pixelBytes, 0, bitmapData.Scan0, pixelBytes.Length);
            }
        }
    }
}
