using System;
using DraneZo.Devices;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents the conversion options for TIFF format
    /// </summary>
    public sealed class TiffOptions : PdfToImageOptions
    {
        /// <summary>
        /// SaveAsMultiPageTiff is kept apart from the TIFF settings and defaults to false. The base
        /// class reads it through IsSaveAsMultiPageTiff. The other options write straight into the
        /// settings object.
        /// </summary>
        private bool _saveAsMultiPageTiff;
        private TiffSettings _tiffSettings = new TiffSettings();

        /// <summary>
        /// Initializes a new instance of the <see cref="DraneZo.LowCode.TiffOptions"/> class.
        /// </summary>
        public TiffOptions() { }

        /// <summary>
        /// The name of operation, which is currently performs
        /// </summary>
        public override string OperationName => ResourceStrings.ToTiffOperationName;

        internal override bool IsSaveAsMultiPageTiff()
        {
            return SaveAsMultiPageTiff;
        }

        internal override PageDevice CreatePageDevice()
        {
            // A zero or negative resolution falls back to the default. Example: OutputResolution 0
            // uses defaultOutputImageResolution, and 150 gives 150.
            var resolution = new Resolution((OutputResolution > 0 ? OutputResolution : defaultOutputImageResolution));
            // Each call makes a new device from the settings object as it stands at that moment,
            // so options set before the call apply to that device.
            var device = new TiffDevice(resolution, _tiffSettings);
            return device;
        }

        /// <summary>
        /// Gets or sets TIFF save options, that is whether it should be saved as multi page TIFF or not.
        /// </summary>
        public bool SaveAsMultiPageTiff { get => _saveAsMultiPageTiff; set => _saveAsMultiPageTiff = value; }

        /// <summary>
        /// Gets or sets Compression Type.
        /// </summary>
        public DraneZo.Devices.CompressionType Compression { get => _tiffSettings.Compression; set => _tiffSettings.Compression = value; }

        /// <summary>
        /// Gets or sets the color depth of the output image.
        /// </summary>
        public ColorDepth Depth { get => _tiffSettings.Depth; set => _tiffSettings.Depth = value; }

        /// <summary>
        /// Gets or sets the brightness of an image unit.
        /// </summary>
        public float Brightness
        {
            get => _tiffSettings.Brightness;
            set => _tiffSettings.Brightness = value;
        }

        /// <summary>
        /// Gets or sets the shape type.
        /// </summary>
        public ShapeType Shape
        {
            get => _tiffSettings.Shape;
            set => _tiffSettings.Shape = value;
        }

        /// <summary>
        /// Gets or sets specifies the page coordinate to put the figure label.
        /// </summary>
        public PageCoordinateType CoordinateType { get => _tiffSettings.CoordinateType; set => _tiffSettings.CoordinateType = value; }

        /// <summary>
        /// Gets or sets SkipBlankPages to specify whether the blank page should be deleted while rendering.
        /// </summary>
        public bool SkipBlankPages
        {
            get => _tiffSettings.SkipBlankPages;
            set => _tiffSettings.SkipBlankPages = value;
        }
    }
}
