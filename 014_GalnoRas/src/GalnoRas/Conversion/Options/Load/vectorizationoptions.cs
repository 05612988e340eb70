using System.Collections.Generic;
using System.Drawing;
using GalnoRas.Conversion;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.Exceptions;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Fluent;
using GalnoRas.Conversion.Integration;
using GalnoRas.Conversion.Internal;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;
using GalnoRas.Conversion.Translation;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Controls options about document to image vectorization.
    /// </summary>
    public class VectorizationOptions : ValueObject
    {
        /// <summary>
        /// EnableVectorization is not set in the constructor, so a new instance starts with
        /// vectorization off and the other defaults have no effect until it is turned on.
        /// </summary>
        private bool _enableVectorization;
        private int _severity;
        private int _colorsLimit;
        private float _lineWidth;
        private int _imageSizeLimit;
        private Color _backgroundColor;

        public VectorizationOptions()
        {
            Severity = 0;
            LineWidth = 1;
            ColorsLimit = 25;
            // The limit is width times height in pixels. A 1500 x 1200 image is exactly 1800000
            // and is still within it; a 2000 x 1000 image is 2000000 and exceeds it.
            ImageSizeLimit = 1800000;
            BackgroundColor = Color.Transparent;
        }

        /// <summary>
        /// Enable image vectorization.
        /// </summary>
        public bool EnableVectorization { get => _enableVectorization; set => _enableVectorization = value; }

        /// <summary>
        /// Level of source data approximation.
        /// </summary>
        public int Severity { get => _severity; set => _severity = value; }

        /// <summary>
        /// Max colors count will be used during image vectorization.
        /// </summary>
        public int ColorsLimit { get => _colorsLimit; set => _colorsLimit = value; }

        /// <summary>
        /// Width of drawing lines in polyline commands.
        /// </summary>
        public float LineWidth { get => _lineWidth; set => _lineWidth = value; }

        /// <summary>
        /// Input image size (width x height) limitation. If actual image size is larger - vectorization will be skipped.
        /// </summary>
        public int ImageSizeLimit { get => _imageSizeLimit; set => _imageSizeLimit = value; }

        /// <summary>
        /// Background color of an Image. Default is Transparent.
        /// </summary>
        public Color BackgroundColor { get => _backgroundColor; set => _backgroundColor = value; }

        /// <summary>
        /// When overridden in a derived class, returns the components to be used in the value object's equality op
        /// </summary>
        /// <returns>An enumeration of all components</returns>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // Equality is by value, so two separately built instances with matching components
            // compare equal.
            return new object[] { EnableVectorization, Severity, ColorsLimit, LineWidth, ImageSizeLimit, BackgroundColor };
        }

    }
}
