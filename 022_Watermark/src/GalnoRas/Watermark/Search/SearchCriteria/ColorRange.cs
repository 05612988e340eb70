using GalnoRas.Watermark.Watermarks;
using System;

namespace GalnoRas.Watermark.Search.SearchCriteria
{
    /// <summary>
    /// ColorRange class provides HSB formatted range of colors which is used to match color range in search.
    /// </summary>
    public class ColorRange
    {
        /// <summary>
        /// Hue bounds are in degrees 0..360, and saturation and brightness bounds are in 0..1. The
        /// setters check each bound on its own, never min against max.
        /// </summary>
        private float minHue;
        private float maxHue;
        private float minSaturation;
        private float maxSaturation;
        private float minBrightness;
        private float maxBrightness;
        private bool isEmpty;

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorRange" /> class.
        /// </summary>
        public ColorRange()
        {
            // The default range covers the whole HSB space, so every colour falls inside it.
            minHue = 0;
            maxHue = 360;
            minSaturation = 0;
            maxSaturation = 1;
            minBrightness = 0;
            maxBrightness = 1;
            IsEmpty = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorRange" /> class.
        /// </summary>
        /// <param name="exactColor">Exact hue saturation brightness color to search.</param>
        public ColorRange(Color exactColor)
        {
            // An exact-colour range has min equal to max in every channel, taken from the colour's
            // own GetHue, GetSaturation and GetBrightness.
            minHue = exactColor.GetHue();
            maxHue = minHue;
            minSaturation = exactColor.GetSaturation();
            maxSaturation = minSaturation;
            minBrightness = exactColor.GetBrightness();
            maxBrightness = minBrightness;
            IsEmpty = false;
        }

        /// <summary>
        /// Gets or sets minimum hue value of range. Hue is a degree on the color wheel from 0 to 360 and it is an attribute that describes a pure color <br/> Corner should be normalized between 0 and 360 degrees inclusive.
        /// </summary>
        public float MinHue
        {
            get { return minHue; }
            // Hue is not rejected when it is out of range. It passes through
            // AngleConverter.Normalize and is cast to float, unlike saturation and brightness,
            // which throw.
            set { minHue = (float)AngleConverter.Normalize(value); }
        }

        /// <summary>
        /// Gets or sets maximum hue value of range. Hue is a degree on the color wheel from 0 to 360 and it is an attribute that describes a pure color <br/> Corner should be normalized between 0 and 360 degrees inclusive.
        /// </summary>
        public float MaxHue
        {
            get { return maxHue; }
            set { maxHue = (float)AngleConverter.Normalize(value); }
        }

        /// <summary>
        /// Gets or sets minimum saturation value of range. Saturation is the dominance of hue in the color. The lower the saturation of a color, <br/> the more "grayness" is present and the more faded the color will appear. Any value from 0 to 1 inclusive.
        /// </summary>
        /// <exception cref="ArgumentException">The saturation should be a value from 0 to 1 inclusive.</exception>
        public float MinSaturation
        {
            get { return minSaturation; }
            set
            {
                // A value outside 0..1 throws, and the stored value stays as it was.
                ArgumentChecker.IsInRange(nameof(MinSaturation), value, 0, 1);
                minSaturation = value;
            }
        }

        /// <summary>
        /// Gets or sets maximum saturation value of range. Saturation is the dominance of hue in the color. The lower the saturation of a color, <br/> the more "grayness" is present and the more faded the color will appear. Any value from 0 to 1 inclusive.
        /// </summary>
        /// <exception cref="ArgumentException">The saturation should be a value from 0 to 1 inclusive.</exception>
        public float MaxSaturation
        {
            get { return maxSaturation; }
            set
            {
                ArgumentChecker.IsInRange(nameof(MaxSaturation), value, 0, 1);
                maxSaturation = value;
            }
        }

        /// <summary>
        /// Gets or sets minimum brightness value of range. Brightness is the lightness or darkness of a color and is specified by a percentage. <br/> Any value from 0 to 1 inclusive.
        /// </summary>
        /// <exception cref="ArgumentException">The brightness should be a value from 0 to 1 inclusive.</exception>
        public float MinBrightness
        {
            get { return minBrightness; }
            set
            {
                // As with saturation, a value outside 0..1 throws and the old value is kept.
                ArgumentChecker.IsInRange(nameof(MinBrightness), value, 0, 1);
                minBrightness = value;
            }
        }

        /// <summary>
        /// Gets or sets maximum brightness value of range. Brightness is the lightness or darkness of a color and is specified by a percentage. <br/> Any value from 0 to 1 inclusive.
        /// </summary>
        /// <exception cref="ArgumentException">The brightness should be a value from 0 to 1 inclusive.</exception>
        public float MaxBrightness
        {
            get { return maxBrightness; }
            set
            {
                ArgumentChecker.IsInRange(nameof(MaxBrightness), value, 0, 1);
                maxBrightness = value;
            }
        }

        /// <summary>
        /// Gets or sets whether to ignore color matching and match only by color search criteria.
        /// </summary>
        public bool IsEmpty
        {
            // Both constructors set this flag to false; only the setter turns it on.
            get { return isEmpty; }
            set { isEmpty = value; }
        }
    }
}
