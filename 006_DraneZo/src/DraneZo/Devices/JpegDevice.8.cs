using System.IO;

namespace DraneZo.Devices
{
    /// <summary>
    /// Allows conversion of PDF to Jpeg. This class cannot be inherited.
    /// </summary>
    /// <example>
    /// <code>
    /// // Open document
    /// Document doc = new Document(@"Conversion\DocWorksToPdf_Image.pdf");
    /// // Iterate through all pages
    /// for (int pageCount = 1; pageCount &lt;= doc.Pages.Count; pageCount++)
    /// {
    ///     // Process images from each page
    ///     foreach (XImage image in doc.Pages[pageCount].Resources.Images)
    ///     {
    ///         // Create JPEG device with specified attributes
    ///         // Width, Height, Resolution, Quality
    ///         // Quality [0-100], 100 is Maximum
    ///         JpegDevice jpegDevice = new JpegDevice(image.Width, image.Height, new Resolution(300), 70);
    ///         // Convert a particular page and save the image to stream
    ///         using (MemoryStream ms = new MemoryStream())
    ///         {
    ///             jpegDevice.Process(doc.Pages[pageCount], ms);
    ///
    ///             // Close stream
    ///             ms.Close();
    ///
    ///             image.Replace(ms.ToArray());
    ///         }
    ///     }
    /// }
    ///
    /// // Save output as PDF
    /// doc.Save(@"Conversion\DocWorksToPdf_Image_out.pdf");
    /// </code>
    /// </example>
    public sealed class JpegDevice : ImageDevice
    {
        /// <summary>
        /// Constructors without a quality argument keep 100.
        /// </summary>
        private int _quality = 100;

        /// <summary>
        /// Initializes an instance of the <see cref="JpegDevice"/> class.
        /// </summary>
        public JpegDevice()
        {
            
        }

        /// <summary>
        /// Initializes an instance of <see cref="JpegDevice"/> with specified resolution.
        /// </summary>
        public JpegDevice(Resolution resolution) : base(resolution)
        {
            
        }

        /// <summary>
        /// Initializes an instance of <see cref="JpegDevice"/> with specified quality.
        /// </summary>
        public JpegDevice(int quality)
        {
            // Quality is not range-checked here. It is cast to byte in Process, so in an unchecked
            // context 300 becomes 44 and -1 becomes 255.
            _quality = quality;
        }

        /// <summary>
        /// Initializes an instance of <see cref="JpegDevice"/> with specified resolution and jpeg quality.
        /// </summary>
        public JpegDevice(Resolution resolution, int quality) : base(resolution)
        {
            _quality = quality;
        }

        /// <summary>
        /// Initializes an instance of <see cref="JpegDevice"/> with specified width and height.
        /// </summary>
        public JpegDevice(int width, int height) : base(width, height)
        {
            
        }

        /// <summary>
        /// Initializes an instance of <see cref="JpegDevice"/> with specified page size.
        /// </summary>
        public JpegDevice(PageSize pageSize) : base(pageSize)
        {
            
        }

        /// <summary>
        /// Initializes an instance of <see cref="JpegDevice"/> with specified dimensions, resolution and jpeg quality.
        /// </summary>
        public JpegDevice(int width, int height, Resolution resolution, int quality) : base(width, height, resolution)
        {
            _quality = quality;
        }

        /// <summary>
        /// Initializes an instance of <see cref="JpegDevice"/> with specified page size, resolution and jpeg quality.
        /// </summary>
        public JpegDevice(PageSize pageSize, Resolution resolution, int quality) : base(pageSize, resolution)
        {
            _quality = quality;
        }

        /// <summary>
        /// Converts a page in PDF document to Jpeg.
        /// </summary>
        /// <param name="page">Page for conversion.</param>
        /// <param name="output">The output stream to save the result.</param>
        /// <example>
        /// <code>
        /// // Open document
        /// Document doc = new Document(@"Conversion\DocWorksToPdf_Image.pdf");
        /// // Iterate through all pages
        /// for(int pageCount = 1; pageCount &lt;= doc.Pages.Count; pageCount++)
        /// {
        ///     // Process images from each page
        ///     foreach(XImage image in doc.Pages[pageCount].Resources.Images)
        ///     {
        ///         // Create JPEG device with specified attributes
        ///         // Width, Height, Resolution, Quality
        ///         // Quality [0-100], 100 is Maximum
        ///         JpegDevice jpegDevice = new JpegDevice(image.Width, image.Height, new Resolution(300), 70);
        ///         // Convert a particular page and save the image to stream
        ///         using(MemoryStream ms = new MemoryStream())
        ///         {
        ///             jpegDevice.Process(doc.Pages[pageCount], ms);
        ///
        ///             // Close stream
        ///             ms.Close();
        ///
        ///             image.Replace(ms.ToArray());
        ///         }
        ///     }
        /// }
        ///
        /// // Save output as PDF
        /// doc.Save(@"Conversion\DocWorksToPdf_Image_out.pdf");
        /// </code>
        /// </example>
        public override void Process(Page page, Stream output)
        {
            // Rendering uses the device settings as they are at this call. The using block
            // disposes the render result on every path.
            using (var renderedPage = RenderPage(page))
            {
                var saver = new ImageExporter(renderedPage.CurrentFont());
                // The quality is narrowed to a byte for the JPEG encoder. The documented scale is
                // 0 to 100.
                saver.Save(output, new ImageSaveSettings(Pdf.Drawing.ImageFormat.Jpeg, (byte) _quality));
                // The rendered image is disposed only after Save returns, and before the render
                // result itself is disposed. Nothing may use CurrentFont() after this line.
                renderedPage.CurrentFont().Dispose();
            }
        }
    }
}
