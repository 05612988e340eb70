using System;
using System.Collections.Generic;
using System.Drawing;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Describes image recognition options for source document
    /// </summary>
    [Serializable]
    public class ImageRecognitionOptions : ValueObject
    {
        /// <summary>
        /// Returns new instance of <see cref="ImageRecognitionOptions"/> class.
        /// </summary>
        public ImageRecognitionOptions()
        {
            // Defaults apply automatic skew detection with no language, no areas and a threshold
            // of zero. RecognitionEnabled stays false, so recognition is off until set.
            AutoSkew = true;
            Language = ImageRecognitionLanguage.None;
            RecognitionAreas = new List<Rectangle>();
            // SkewAngle applies only when AutoSkew is false, so this zero has no effect under the
            // defaults.
            SkewAngle = 0F;
            Threshold = 0;
        }

        /// <summary>
        /// Gets or sets a value indicating whether enable or disable optical character recognition
        /// </summary>
        public bool RecognitionEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether apply skew correction automatically (autodetect skew angle) or based on user defined skew angle value
        /// </summary>
        public bool AutoSkew { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether automatically detect zones to recognize
        /// </summary>
        public bool DetectAreas { get; set; }

        /// <summary>
        /// Gets or sets user defined ignored characters
        /// </summary>
        public string IgnoredCharacters { get; set; }

        /// <summary>
        /// Gets or sets human language type used intext
        /// </summary>
        public ImageRecognitionLanguage Language { get; set; }

        /// <summary>
        /// Gets or sets list of user defined rectangles (e.g. zone within document)
        /// </summary>
        public List<Rectangle> RecognitionAreas { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether image recognition takes into account only single line
        /// </summary>
        public bool RecognizeSingleLine { get; set; }

        /// <summary>
        /// Gets or sets skew angle value which can be used in case AutoSkew option disabled
        /// </summary>
        public float SkewAngle { get; set; }

        /// <summary>
        /// Gets or sets threshold value
        /// </summary>
        public int Threshold { get; set; }

        /// <summary>
        /// Every option takes part in equality. Changing any one of them, including the area list
        /// or ignored characters, makes two option sets unequal.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return RecognitionEnabled;
            yield return AutoSkew;
            yield return DetectAreas;
            yield return IgnoredCharacters;
            yield return Language;
            yield return RecognitionAreas;
            yield return RecognizeSingleLine;
            yield return SkewAngle;
            yield return Threshold;
        }
    }
}
