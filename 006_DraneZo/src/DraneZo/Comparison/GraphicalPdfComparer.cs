using System;
using System.Drawing;
using System.Drawing.Imaging;
using DraneZo;
using DraneZo.Devices;
using DraneZo.Text;

namespace DraneZo.Comparison
{
    /// <summary>
    /// Provides methods to compare graphical content of PDF pages and 
    /// documents and present differences in the resulting image or pdf 
    /// file.
    /// </summary>
    public class GraphicalPdfComparer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GraphicalPdfComparer" /> 
        /// class.
        /// </summary>
        public GraphicalPdfComparer()
        {
            // Field initializers run before this body, so defaultResolution is already set here.
            // Both pages are rendered at this value, so it also fixes the pixel size of every
            // compared image.
            Resolution = defaultResolution;
            // Zero highlights any pixel whose channels differ at all, because identical pixels
            // score 0 and the test in HighlightDifferences is strictly greater.
            Threshold = 0;
            Color = Color.Red;
            // precalculate maximum of color distance function
            // maximum = distance from black to white ( 255, 255, 255 )
            maxColorDistance = Math.Floor(SquaredDistance(255, 255, 255));
        }

        /// <summary>
        /// Gets or sets the output resolution. DPI.
        /// </summary>
        public Resolution Resolution
        {
            get { return resolution; }
            set { resolution = value; }
        }

        /// <summary>
        /// Gets or sets the color used to highlight differences in source 
        /// images
        /// </summary>
        public Color Color
        {
            get { return color; }
            set { color = value; }
        }

        /// <summary>
        /// Gets or sets the threshold value to calculate the difference 
        /// between two images. From 0 to 100. Default 0.
        /// </summary>
        public double Threshold
        {
            get { return threshold * 100d; }
            // The percentage is stored as a fraction so it can be compared directly with
            // NormalizedDistance. For example, setting 5 stores 0.05, and the getter returns the
            // percentage again.
            set { threshold = value / 100d; }
        }

        /// <summary>
        /// Calculates the difference between two Page objects.
        /// </summary>
        /// <param name="page1">First page.</param>
        /// <param name="page2">Second page.</param>
        /// <returns>Difference between two pages as a new object of type 
        /// <see cref="ImagesDifference"/>.</returns>
        public ImagesDifference GetDifference(Page page1, Page page2)
        {
            return CalculateDifference(page1, page2);
        }

        private double threshold; // threshold
        private readonly double maxColorDistance; // maximum of color distance function
        private Resolution resolution;
        private Color color; // difference color
        private readonly Resolution defaultResolution = new Resolution(150);

        private ImagesDifference CalculateDifference(Page page1, Page page2)
        {
            // RenderPages throws ArgumentException before anything is locked when the page sizes
            // differ. Equal page sizes rendered at one resolution give bitmaps of equal
            // dimensions, so the sizes below are read from the first bitmap only.
            RenderPages(page1, page2, out var image1, out var image2);

            var bitmap1Cache = BitmapLock.Lock(image1, PixelFormat.Format24bppRgb);
            var bitmap2Cache = BitmapLock.Lock(image2, PixelFormat.Format24bppRgb);
            // This disposes the second rendered bitmap. The first is not disposed; it is handed to
            // the result, which then owns it.
            using (var resultBitmap = bitmap2Cache.Source)
            {
                // There is one int per locked byte, so the stride padding entries stay 0 and the
                // signed values from -255 to 255 fit.
                var differences = new int[bitmap1Cache.byteCount];

                var width = bitmap1Cache.LockedData.Width;
                var height = bitmap1Cache.rowCount;
                var stride = bitmap1Cache.stride;

                for (int i = 0; i < height; i++)
                {
                    int offset = i * stride;
                    for (int j = 0; j < width; j++)
                    {
                        // Each pixel takes three bytes in 24bpp. A row starts at i*stride, not
                        // i*width*3, because rows may be padded. For example, a width of 1001
                        // pixels gives 3003 data bytes and a stride of 3004.
                        int pointIndex = offset + j * 3;
                        // Each value is second minus first. In a 24bpp bitmap the bytes are stored
                        // blue, green, red, so +0 is blue.
                        differences[pointIndex] = bitmap2Cache.pixels[pointIndex] - bitmap1Cache.pixels[pointIndex];
                        differences[pointIndex + 1] = bitmap2Cache.pixels[pointIndex + 1] - bitmap1Cache.pixels[pointIndex + 1];
                        differences[pointIndex + 2] = bitmap2Cache.pixels[pointIndex + 2] - bitmap1Cache.pixels[pointIndex + 2];
                    }
                }

                // The pixels arrays are copies, so nothing is written back to either bitmap before
                // it is unlocked.
                bitmap1Cache.Unlock();
                bitmap2Cache.Unlock();

                return new ImagesDifference(bitmap1Cache.Source, differences, bitmap1Cache.stride, bitmap1Cache.Source.Height);
            }
        }

        /// <summary>
        /// Compares pages of two PDF-document and writes result to PDF 
        /// document.
        /// </summary>
        /// <param name="page1">PDF-page (first).</param>
        /// <param name="page2">PDF-page (second).</param>
        /// <param name="resultPdfPath">Output PDF path.</param>
        public void ComparePagesToPdf(Page page1, Page page2, string resultPdfPath)
        {
            if (string.IsNullOrEmpty(resultPdfPath))
            {
                throw new ArgumentException(string.Format(StringTable5.Lookup(-844171666), StringTable5.Lookup(-844171765)));
            }

            // Each call builds its own document holding a single result page, and disposes it
            // after saving.
            using (var doc = new Document())
            {
                ComparePagesToPdf(page1, page2, doc);
                doc.Save(resultPdfPath);
            }
        }

        /// <summary>
        /// Compares pages of two PDF-document and adds result to an existing 
        /// PDF document.
        /// </summary>
        /// <param name="page1">PDF-page (first).</param>
        /// <param name="page2">PDF-page (second).</param>
        /// <param name="pdfDocument">A PDF document where the result is 
        /// added.</param>
        public void ComparePagesToPdf(Page page1, Page page2, Document pdfDocument)
        {
            // Page sizes are checked inside RenderPages, so mismatched pages throw before a page
            // is added to pdfDocument.
            RenderPages(page1, page2, out var image1, out var image2);
            // HighlightDifferences draws into the first rendered bitmap and returns it. Disposing
            // it here releases that bitmap after it has been copied into the document.
            using (var corabitmap = HighlightDifferences(image1, image2))
            {
                AddImagePage(pdfDocument, corabitmap);
            }
        }

        /// <summary>
        /// Compares matching pages of two PDF-documents and writes result to 
        /// single output PDF-document.
        /// </summary>
        /// <param name="document1">PDF-document (first).</param>
        /// <param name="document2">PDF-document (second).</param>
        /// <param name="resultPdfPath">Output PDF path.</param>
        /// <exception cref="ArgumentException">Throws when resulting path is 
        /// empty (zero characters, or null).</exception>
        public void CompareDocumentsToPdf(Document document1, Document document2, string resultPdfPath)
        {
            if (string.IsNullOrEmpty(resultPdfPath))
            {
                throw new ArgumentException(string.Format(StringTable5.Lookup(-844171666), StringTable5.Lookup(-844171765)));
            }

            var pages = document1.Pages;
            var pages2 = document2.Pages;
            int count1 = pages.Count;
            int count2 = pages2.Count;
            // Only the first min pages are compared, and extra pages in the longer document are
            // ignored. If either document has no pages, Save is still called on an output with no
            // pages added.
            int min = Math.Min(count1, count2);
            // Every page pair is checked before the output is created, so a mismatch on any page
            // throws without writing a file.
            CheckPageSizes(document1, document2, min);
            using (var outputPdfDocument = new Document())
            {
                // Document pages are indexed from 1.
                for (int i = 1; i <= min; i++)
                {
                    ComparePagesToPdf(document1.Pages[i], document2.Pages[i], outputPdfDocument);
                }
                outputPdfDocument.Save(resultPdfPath);
            }
        }

        /// <summary>
        /// Compares pages of two PDF-documents and writes result to raster 
        /// image.
        /// </summary>
        /// <param name="page1">PDF-page (first).</param>
        /// <param name="page2">PDF-page (second).</param>
        /// <param name="resultImagePath">Output image path. Result image 
        /// extension will be parsed to define an image format. Png, Jpeg, Tiff, 
        /// Bmp, Gif, Emf and Wmf are supported.</param>
        public void ComparePagesToImage(Page page1, Page page2, string resultImagePath)
        {
            if (string.IsNullOrEmpty(resultImagePath))
            {
                throw new ArgumentException(string.Format(StringTable5.Lookup(-844171666), StringTable5.Lookup(-844171765)));
            }

            // The format is taken from the extension before rendering, so an unsupported extension
            // throws ArgumentException without any rendering work.
            var imageFormat = GetImageFormat(resultImagePath);
            RenderPages(page1, page2, out var image1, out var image2);
            using (var corabitmap = HighlightDifferences(image1, image2))
            {
                corabitmap.Save(resultImagePath, imageFormat);
            }
        }

        /// <summary>
        /// Compares matching pages of two PDF-documents and writes a separate 
        /// result to each page of raster image.
        /// </summary>
        /// <param name="document1">PDF-document (first).</param>
        /// <param name="document2">PDF-document (second).</param>
        /// <param name="targetDirectory">Target directory.</param>
        /// <param name="fileNamePrefix">Resulting image file name prefixl. Index of 
        /// each page and extension are added to an each filename.</param>
        /// <param name="imageFormat">Resulting image format.</param>
        /// <exception cref="ArgumentException">Throws when targetDirectory or 
        /// fileNamePrefix is empty (zero characters, or null).</exception>
        public void CompareDocumentsToImages(
            Document document1,
            Document document2,
            string targetDirectory,
            string fileNamePrefix,
            ImageFormat imageFormat)
        {
            if (string.IsNullOrEmpty(targetDirectory))
            {
                throw new ArgumentException(string.Format(StringTable5.Lookup(-844171666), StringTable5.Lookup(-844171739)));
            }

            if (string.IsNullOrEmpty(fileNamePrefix))
            {
                throw new ArgumentException(string.Format(StringTable5.Lookup(-844171666), StringTable5.Lookup(-844171713)));
            }

            var pages = document1.Pages;
            var pages2 = document2.Pages;
            int count1 = pages.Count;
            int count2 = pages2.Count;
            int min = Math.Min(count1, count2);
            // The check runs before the directory is created, so a size mismatch leaves the file
            // system untouched.
            CheckPageSizes(document1, document2, min);

            if (!System.IO.Directory.Exists(targetDirectory))
            {
                System.IO.Directory.CreateDirectory(targetDirectory);
            }

            // ComparePagesToImage parses this extension back through GetImageFormat. Every value
            // GetExtension returns must therefore be one that GetImageFormat recognises.
            var ext = GetExtension(imageFormat);
            // The capacity is only a size hint. The index is not zero-padded: with prefix "p",
            // page 12 becomes "p12" followed by the extension.
            var append = new System.Text.StringBuilder(fileNamePrefix.Length + ext.Length + CountDigits(min));

            for (int i = 1; i <= min; i++)
            {
                // The builder is reused across pages, so it is cleared and each name holds exactly
                // one index.
                append.Clear();
                append.Append(fileNamePrefix).Append(i).Append(ext);
                // ComparePagesToImage checks and renders each page pair again.
                ComparePagesToImage(document1.Pages[i], document2.Pages[i], System.IO.Path.Combine(targetDirectory, append.ToString()));
            }
        }

        /// <summary>
        /// The result only sizes the name buffer. 0 counts as one digit and a negative number is
        /// counted by its absolute value; for example, 123 gives 3.
        /// </summary>
        private static int CountDigits(int number)
        {
            if (number == 0)
            {
                return 1;
            }

            number = Math.Abs(number);
            int digits = 0;
            while (number > 0)
            {
                number = number / 10;
                digits++;
            }

            return digits;
        }

        private static void CheckPageSizes(Page page1, Page page2)
        {
            // Sizes are compared through PdfUtilities.AreDoublesEqual rather than ==, so the check
            // is exactly as strict as that helper.
            if (!PdfUtilities.AreDoublesEqual(page1.PageInfo.Width, page2.PageInfo.Width) || !PdfUtilities.AreDoublesEqual(page1.PageInfo.Height, page2.PageInfo.Height))
            {
                throw new ArgumentException(StringTable5.Lookup(-844171574));
            }
        }

        private static void CheckPageSizes(Document document1, Document document2, int pageCount)
        {
            for (int i = 1; i <= pageCount; i++)
            {
                if (!PdfUtilities.AreDoublesEqual(document1.Pages[i].PageInfo.Width, document2.Pages[i].PageInfo.Width) ||
                    !PdfUtilities.AreDoublesEqual(document1.Pages[i].PageInfo.Height, document2.Pages[i].PageInfo.Height))
                {
                    // Pages are checked in order from 1, and only the first mismatching page
                    // number is reported.
                    throw new ArgumentException(string.Format(StringTable5.Lookup(-844171636), document1.Pages[i].Number));
                }
            }
        }

        /// <summary>
        /// Holds a bitmap locked as 24bpp together with a managed copy of its bytes. Changes to
        /// pixels reach the bitmap only through CopyPixelsBack, which must run before Unlock.
        /// </summary>
        private sealed class BitmapLock
        {
            internal Bitmap Source; // bitmap to modify
            internal BitmapData LockedData; // bitmap data
            internal int byteCount; // bitmap length
            internal int stride; // bitmap stride (scanline width)
            internal int rowCount; // bitmap height
            internal byte[] pixels; // bitmap raw data array

            internal static BitmapLock Lock(Bitmap bitmap, PixelFormat format)
            {
                var bitmapCache = new BitmapLock();

                // lock bitmap for writing
                bitmapCache.Source = bitmap;
                // Requesting Format24bppRgb gives three bytes per pixel whatever the bitmap's own
                // format, and the callers' index arithmetic relies on this.
                bitmapCache.LockedData = bitmapCache.Source.LockBits(
                    new System.Drawing.Rectangle(0, 0, bitmapCache.Source.Width, bitmapCache.Source.Height),
                    ImageLockMode.ReadWrite, format);

                // read bitmap bytes
                bitmapCache.byteCount = bitmapCache.LockedData.Stride * bitmapCache.LockedData.Height;
                // The length is stride times height, so it includes the padding at the end of each
                // row.
                bitmapCache.pixels = new byte[bitmapCache.byteCount];
                bitmapCache.stride = bitmapCache.LockedData.Stride;
                bitmapCache.rowCount = bitmapCache.LockedData.Height;
                // The bytes are copied, so pixels stays readable after Unlock.
                System.Runtime.InteropServices.Marshal.Copy(bitmapCache.LockedData.Scan0, bitmapCache.pixels, 0, bitmapCache.byteCount);
                return bitmapCache;
            }

            internal void Unlock()
            {
                Source.UnlockBits(LockedData);
            }

            internal void CopyPixelsBack()
            {
                // Scan0 is valid only while the bitmap is locked.
                System.Runtime.InteropServices.Marshal.Copy(pixels, 0, LockedData.Scan0, pixels.Length);
            }
        }

        private Bitmap HighlightDifferences(Bitmap image1, Bitmap image2)
        {
            var bitmap1Cache = BitmapLock.Lock(image1, PixelFormat.Format24bppRgb);
            var bitmap2Cache = BitmapLock.Lock(image2, PixelFormat.Format24bppRgb);
            using (var resultBitmap = bitmap2Cache.Source)
            {
                var diffcolor = Color.ToRgb();
                var r = diffcolor.R;
                var g = diffcolor.G;
                var bb = diffcolor.B;
                var width = bitmap1Cache.LockedData.Width;
                var height = bitmap1Cache.rowCount;
                var stride = bitmap1Cache.stride;

                for (int i = 0; i < height; i++)
                {
                    int offset = i * stride;
                    for (int j = 0; j < width; j++)
                    {
                        int pointIndex = offset + j * 3;
                        // These are per-channel absolute differences, each from 0 to 255.
                        int dr = Math.Abs(bitmap1Cache.pixels[pointIndex] - bitmap2Cache.pixels[pointIndex]);
                        int dg = Math.Abs(bitmap1Cache.pixels[pointIndex + 1] - bitmap2Cache.pixels[pointIndex + 1]);
                        int db = Math.Abs(bitmap1Cache.pixels[pointIndex + 2] - bitmap2Cache.pixels[pointIndex + 2]);
                        // The test is strictly greater, so identical pixels are never highlighted,
                        // even at threshold 0.
                        if (NormalizedDistance(dr, dg, db) > threshold)
                        {
                            // Bytes are stored blue, green, red, so red goes to +2 and blue to +0.
                            // Only the first bitmap's copy is changed; the second is only read.
                            bitmap1Cache.pixels[pointIndex + 2] = r;
                            bitmap1Cache.pixels[pointIndex + 1] = g;
                            bitmap1Cache.pixels[pointIndex] = bb;
                        }
                    }
                }

                // This must come before Unlock, while Scan0 still points at the locked bits.
                bitmap1Cache.CopyPixelsBack();
                bitmap1Cache.Unlock();
                bitmap2Cache.Unlock();

                // The first rendered bitmap is returned, modified in place, and the caller owns
                // and disposes it. The second bitmap is disposed by the using block.
                return bitmap1Cache.Source;
            }
        }

        private static double SquaredDistance(int red, int green, int blue)
        {
            // With each channel at most 255 the sum is at most 195075, well within int.
            return red * red + green * green + blue * blue;
        }

        // calculates normalized (0..1) color distance
        private double NormalizedDistance(int red, int green, int blue)
        {
            // The maximum is 3*255² = 195075, so the result lies in 0..1. The distance is squared:
            // a single-channel difference of 99 gives 9801/195075 ≈ 0.050 and passes threshold 5,
            // while 98 gives 9604 (≈ 0.049) and does not.
            return SquaredDistance(red, green, blue) / maxColorDistance;
        }

        private static string GetExtension(ImageFormat format)
        {
            // ImageFormat does not overload ==, so these tests compare references and only the
            // static ImageFormat properties match. Any other format throws below.
            if (format == ImageFormat.Jpeg)
            {
                return StringTable5.Lookup(-844750396);
            }

            if (format == ImageFormat.Png)
            {
                return StringTable5.Lookup(-844750529);
            }

            if (format == ImageFormat.Gif)
            {
                return StringTable5.Lookup(-844750370);
            }

            if (format == ImageFormat.Bmp)
            {
                return StringTable5.Lookup(-844750391);
            }

            if (format == ImageFormat.Tiff)
            {
                return StringTable5.Lookup(-844750365);
            }

            if (format == ImageFormat.Emf)
            {
                return StringTable5.Lookup(-844171418);
            }

            if (format == ImageFormat.Wmf)
            {
                return StringTable5.Lookup(-845111638);
            }

            throw new ArgumentException(StringTable5.Lookup(-844171413), StringTable5.Lookup(-844171520));
        }

        private static ImageFormat GetImageFormat(string path)
        {
            // The extension is lower-cased, so matching ignores case. A path without an extension
            // gives an empty string and throws below.
            var ext = System.IO.Path.GetExtension(path).ToLowerInvariant();
            // Jpeg and Tiff each accept two extensions, and GetExtension returns the first of
            // each.
            if (ext == StringTable5.Lookup(-844750396) || ext == StringTable5.Lookup(-844726107))
            {
                return ImageFormat.Jpeg;
            }

            if (ext == StringTable5.Lookup(-844750529))
            {
                return ImageFormat.Png;
            }

            if (ext == StringTable5.Lookup(-844750370))
            {
                return ImageFormat.Gif;
            }

            if (ext == StringTable5.Lookup(-844750391))
            {
                return ImageFormat.Bmp;
            }

            if (ext == StringTable5.Lookup(-844750365) || ext == StringTable5.Lookup(-844725950))
            {
                return ImageFormat.Tiff;
            }

            if (ext == StringTable5.Lookup(-844171418))
            {
                return ImageFormat.Emf;
            }

            if (ext == StringTable5.Lookup(-845111638))
            {
                return ImageFormat.Wmf;
            }

            throw new ArgumentException(StringTable5.Lookup(-844171413));
        }

        // image = single page image
        private void AddImagePage(Document document, Bitmap image)
        {
            Page page = document.Pages.Add();
            using (var inputStream = new System.IO.MemoryStream())
            {
                // PNG is lossless, so the highlight colour reaches the page unchanged.
                image.Save(inputStream, ImageFormat.Png);
                // The stream is rewound after writing so that ImageStamp reads from the start.
                inputStream.Position = 0;

                // Zero margins, zero indents and a stamp sized to the page make the image cover
                // the whole page.
                page.PageInfo.Margin = new MarginInfo(0, 0, 0, 0);
                var stamp = new ImageStamp(inputStream);
                stamp.Height = page.PageInfo.Height;
                stamp.Width = page.PageInfo.Width;
                stamp.XIndent = 0;
                stamp.YIndent = 0;

                page.AddStamp(stamp);
            }
        }

        private void RenderPages(Page page1, Page page2, out Bitmap image1, out Bitmap image2)
        {
            // The sizes are checked first, so mismatched pages throw before any rendering.
            CheckPageSizes(page1, page2);
            // One device with one set of options renders both pages, so both images share the same
            // resolution.
            var device = new BmpDevice(Resolution);
            ImageDevice imageDevice = device;
            var options = new RenderingOptions();
            options.SetDirty(true);
            device.RenderingOptions = options;
            image1 = imageDevice.RenderPage(page1).__nf498f1b4d9d1f750cecf08f4().__n77758de739292e3bf0069971();
            image2 = imageDevice.RenderPage(page2).__nf498f1b4d9d1f750cecf08f4().__n77758de739292e3bf0069971();
        }
    }
}
