using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Provides vectorization options.
    /// </summary>
    public class VectorizationOptions : ValueObject
    {
        /// <summary>
        /// Gets or sets a value indicating whether vectorization is enabled
        /// </summary>
        public bool? EnableVectorization { get; set; }

        /// <summary>
        /// Gets or sets trace bitmap quality parameter. Param measured in percents and must be in range from 0 to 100.
        /// Calculated like that: maxColors = 257 - qualityParam * 255 / 100;
        /// </summary>
        public int? Severity { get; set; }

        /// <summary>
        /// Gets or sets upper bound for the number of color used
        /// </summary>
        public int? ColorsLimit { get; set; }
        
        /// <summary>
        /// Gets or sets the pixel width of the line.
        /// </summary>
        public float? LineWidth { get; set; }

        /// <summary>
        /// Gets or sets maximum number of pixels to trace
        /// </summary>
        public int? ImageSizeLimit { get; set; }
        
        /// <summary>
        /// Set background color
        /// </summary>
        public string BackgroundColor { get; set; }

        /// <summary>
        /// This override has no Obsolete mark, unlike the load option classes, so it stays the
        /// plain way to list these values.
        /// </summary>
        public override IEnumerable<object> WrapInObjectArray()
        {
            // All values are nullable, so null in any position means not set, and it is compared
            // as null rather than as false or 0.
            yield return EnableVectorization;
            // By the formula in the summary, Severity 100 gives 257 - 255 = 2 colors and Severity
            // 0 gives 257.
            yield return Severity;
            yield return ColorsLimit;
            yield return LineWidth;
            yield return ImageSizeLimit;
            yield return BackgroundColor;        
        }
    }
}
