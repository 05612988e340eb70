using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Represents conversion options for image documents.
    /// </summary>
    /// <seealso cref="GalnoRas.Conversion.Options.Convert.CommonConvertOptions{GalnoRas.Conversion.FileTypes.ImageFileType}" />
    [Serializable]
    public sealed partial class ImageConvertOptions : CommonConvertOptions<ImageFileType>
    {
        internal const int DefaultDpi = 96;

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageConvertOptions"/> class.
        /// </summary>
        /// <remarks>
        /// Defaults:
        /// <list type="bullet">
        /// <item>
        /// <see cref="ConvertOptions{TFileTypes}.Format"/> is set to
        /// <see cref="ImageFileType">ImageFileTypes Jpg</see> </item>
        /// <item>
        /// <see cref="TiffOptions"/> is set, otherwise sub-properties are not set
        /// </item>
        /// <item>
        /// <see cref="ImageConvertOptions"/> is set, otherwise sub-properties are not set
        /// </item>
        /// <item>
        /// <see cref="HorizontalResolution"/> and <see cref="VerticalResolution"/> are set to
        /// <value>
        /// <see cref="DefaultDpi"/>
        /// </value>
        /// </item>
        /// <item>
        /// <see cref="JpegOptions"/> is set, otherwise sub-properties are not set
        /// </item>
        /// <item>
        /// <see cref="FlipMode"/> is set to
        /// <see cref="ImageFlipModes.None"/>
        /// </item>
        /// </list>
        /// </remarks>
        public ImageConvertOptions()
        {
            TiffOptions = new TiffOptions();
            PsdOptions = new PsdOptions();
            Format = ImageFileType.Jpg;
            WebpOptions = new WebpOptions();
            HorizontalResolution = DefaultDpi;
            VerticalResolution = DefaultDpi;
            JpegOptions = new JpegOptions();
            FlipMode = ImageFlipModes.None;
        }

        /// <summary>
        /// Gets or sets the width of the resulting image. 
        /// <para/> Aspect ratio is not preserved when resizing if the width and height are both set.
        /// <para/> If this property has value <see cref="none"/> or <see cref="psd"/> <see cref="tiff" /> <see cref="jpeg" /> <see cref="wbmp" /> <see cref="bmp" />
        ///  <see cref="gif" /> <see cref="png" /> <see cref="webp" /> <see cref="svgz" /> then this property will be ignored.
        /// </summary>
        /// <value>
        /// The width of the image.
        /// </value>
        public int Width { get; set; }

        /// <summary>
        /// Gets or sets the height of the resulting image.
        /// <para/> Aspect ratio is not preserved when resizing if the width and height are both set.
        /// <para/> If this property has value <see cref="none"/> or <see cref="psd"/> <see cref="tiff" /> <see cref="jpeg" /> <see cref="wbmp" /> <see cref="bmp" />
        ///  <see cref="gif" /> <see cref="png" /> <see cref="webp" /> <see cref="svgz" /> then this property will be ignored.
        /// </summary>
        /// <value>
        /// The height of the image.
        /// </value>
        public int Height { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the document is converted using PDF.
        /// <para/> Please note this property creates a temp .pdf file in order to get better quality results.
        /// </summary>
        /// <value>
        /// <c>true</c> if using PDF; otherwise, <c>false</c>.
        /// </value>
        public bool UsePdf { get; set; }

        /// <summary>
        /// Gets or sets the horizontal resolution in pixels per inch.
        /// </summary>
        /// <value>
        /// The horizontal resolution.
        /// </value>
        /// <remarks>
        /// <para>
        /// Since a screen image or a file does not naturally contain information about the expected display
        /// size of the image, the display size of a screen image must be calculated from factors related to
        /// the image, such as the image's resolution. Information on a printed image often contains the
        /// image's resolution, and thus its size. From this size it is possible to calculate the optimum
        /// number of pixels in the corresponding screen image.
        /// </para>
        /// <para>
        /// The image's resolution is most often specified in dots per inch (dpi) or pixels per inch (ppi).
        /// For example, a 100 ppi screen image has 100 pixels of information per linear inch of image. It thus
        /// takes 200 pixels of information to represent a linear inch (in the horizontal or vertical direction)
        /// of the image. Therefore, a 100 ppi screen image is twice as large in the horizontal or vertical
        /// dimensions as an 50 ppi screen image.
        /// </para>
        /// <para>
        /// Horizontal resolution is the horizontal dimension of the display medium's resolution.
        /// </para>
        /// </remarks>
        public int HorizontalResolution { get; set; }

        /// <summary>
        /// Gets or sets the vertical resolution in pixels per inch
        /// </summary>
        /// <value>
        /// The vertical resolution.
        /// </value>
        /// <remarks>
        /// <para>
        /// Since a screen image or a file does not naturally contain information about the expected display
        /// size of the image, the display size of a screen image must be calculated from factors related to
        /// the image, such as the image's resolution. Information on a printed image often contains the
        /// image's resolution, and thus its size. From this size it it possible to calculate the optimum
        /// number of pixels in the corresponding screen image.
        /// </para>
        /// <para>
        /// The image's resolution is most often specified in dots per inch (dpi) or pixels per inch (ppi).
        /// For example, a 100 ppi screen image has 100 pixels of information per linear inch of image. It thus
        /// takes 200 pixels of information to represent a linear inch (in the horizontal or vertical direction)
        /// of the image. Therefore, a 100 ppi screen image is twice as large in the horizontal or vertical
        /// dimensions as an 50 ppi screen image.
        /// </para>
        /// <para>
        /// Vertical resolution is the vertical dimension of the display medium's resolution.
        /// </para>
        /// </remarks>
        public int VerticalResolution { get; set; }

        /// <summary>
        /// Gets or sets the TIFF options.
        /// </summary>
        /// <value>
        /// The TIFF options.
        /// </value>
        public TiffOptions TiffOptions { get; set; }

        /// <summary>
        /// Gets or sets the PSD options.
        /// </summary>
        /// <value>
        /// The PSD options.
        /// </value>
        public PsdOptions PsdOptions { get; set; }

        /// <summary>
        /// Gets or sets the webp options.
        /// </summary>
        /// <value>
        /// The webp options.
        /// </value>
        public WebpOptions WebpOptions { get; set; }


        /// <summary>
        /// Gets or sets a value indicating whether to apply grayscale.
        /// </summary>
        /// <value>
        /// <c>true</c> if to apply grayscale; otherwise, <c>false</c>.
        /// </value>
        public bool Grayscale { get; set; }

        public int RotateAngle { get; set; }

        /// <summary>
        /// Gets or sets the jpeg options.
        /// </summary>
        /// <value>
        /// The jpeg options.
        /// </value>
        public JpegOptions JpegOptions { get; set; }

        /// <summary>
        /// Gets or sets the resulting image flip mode.
        /// </summary>
        /// <value>
        /// The resulting image flip mode.
        /// </value>
        public ImageFlipModes FlipMode { get; set; }

        /// <summary>
        /// Gets or sets the brightness.
        /// <para/> If this property has value <see cref="none"/> or <see cref="psd"/> <see cref="tiff" /> <see cref="jpeg" /> <see cref="wbmp" /> <see cref="bmp" />
        ///  <see cref="gif" /> <see cref="png" /> <see cref="webp" /> <see cref="svgz" /> then this property will be ignored.
        /// </summary>
        /// <value>
        /// The brightness.
        /// </value>
        public int Brightness { get; set; }

        /// <summary>
        /// Gets or sets the contrast.
        /// <para/> If this property has value <see cref="none"/> or <see cref="psd"/> <see cref="tiff" /> <see cref="jpeg" /> <see cref="wbmp" /> <see cref="bmp" />
        ///  <see cref="gif" /> <see cref="png" /> <see cref="webp" /> <see cref="svgz" /> then this property will be ignored.
        /// </summary>
        /// <value>
        /// The contrast.
        /// </value>
        public int Contrast { get; set; }

        /// <summary>
        /// Gets or sets the gamma.
        /// <para/> If this property has value <see cref="none"/> or <see cref="psd"/> <see cref="tiff" /> <see cref="jpeg" /> <see cref="wbmp" /> <see cref="bmp" />
        ///  <see cref="gif" /> <see cref="png" /> <see cref="webp" /> <see cref="svgz" /> then this property will be ignored.
        /// </summary>
        /// <value>
        /// The gamma.
        /// </value>
        /// <remarks>
        /// The value representing gamma correction. 
        /// The value is between 0.0 and 10.0, inclusive.
        /// </remarks>
        public float Gamma { get; set; }

        /// <summary>
        /// Gets or sets the color of the background when document size extends image size or empty region after rotate.
        /// <para/> If this property has value <see cref="none"/> or <see cref="psd"/> <see cref="tiff" /> <see cref="jpeg" /> <see cref="wbmp" /> <see cref="bmp" />
        ///  <see cref="gif" /> <see cref="png" /> <see cref="webp" /> <see cref="svgz" /> then this property will be ignored.
        /// </summary>
        /// <value>
        /// The color of the background.
        /// </value>
        public Color? BackgroundColor { get; set; }

        /// <summary>
        /// Gets or sets the crop area of a document.
        /// </summary>
        /// <value>
        /// The crop area.
        /// </value>
        public GalnoRas.Conversion.Contracts.Rectangle CropArea { get; set; }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return base.GetEqualityComponents();
            yield return this.Width;
            yield return this.Height;
            yield return this.UsePdf;
            yield return this.HorizontalResolution;
            yield return this.VerticalResolution;
            yield return this.TiffOptions;
            yield return this.PsdOptions;
            yield return this.WebpOptions;            
            yield return this.Grayscale;
            yield return this.RotateAngle;
            yield return this.JpegOptions;
            yield return this.FlipMode;
            yield return this.Brightness;
            yield return this.Contrast;
            yield return this.Gamma;
            yield return this.BackgroundColor;
            yield return this.CropArea;
            yield return this.Watermark;
            yield return this.PagesCount;
            yield return this.Pages;
        }
    }
}
