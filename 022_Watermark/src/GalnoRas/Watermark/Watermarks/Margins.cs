/*
 * Holds four margin values and a MarginType that decides how they are validated. Under
 * RelativeToParentDimensions or RelativeToParentMinDimension, each value must lie in [0, 1],
 * checked by ArgumentChecker.CheckInRange; any other type accepts every value. Switching the type
 * zeroes all four values, so numbers that were valid under the old type never stay under a
 * stricter one.
 */
namespace GalnoRas.Watermark.Watermarks
{
    public class Margins
    {
        private double bottom;
        private double left;
        private MarginType marginType;
        private double right;
        private double top;

        public Margins()
        {
            // The default is Absolute with all four values 0.
            marginType = MarginType.Absolute;
        }

        public Margins(MarginType marginType, double left, double right, double top, double bottom)
        {
            // The type is stored before the values, so each check below uses the requested type.
            this.marginType = marginType;

            ValidateValue(left, StringLookup.GetString(1145184556));
            this.left = left;

            ValidateValue(right, StringLookup.GetString(1145184537));
            this.right = right;

            ValidateValue(top, StringLookup.GetString(1145184517));
            this.top = top;

            ValidateValue(bottom, StringLookup.GetString(1145184527));
            this.bottom = bottom;
        }

        public MarginType MarginType
        {
            get => marginType;
            set
            {
                // Example: Absolute with Left 50, switched to RelativeToParentDimensions, leaves
                // Left at 0 instead of an out-of-range 50. Assigning the current type again keeps
                // the values.
                if (value != marginType)
                {
                    // reset values
                    top = 0;
                    right = 0;
                    bottom = 0;
                    left = 0;
                }

                marginType = value;
            }
        }

        public double Left
        {
            get => left;
            set
            {
                ValidateValue(value);
                left = value;
            }
        }

        public double Right
        {
            get => right;
            set
            {
                ValidateValue(value);
                right = value;
            }
        }

        public double Top
        {
            get => top;
            set
            {
                ValidateValue(value);
                top = value;
            }
        }

        public double Bottom
        {
            get => bottom;
            set
            {
                ValidateValue(value);
                bottom = value;
            }
        }

        /// <summary>
        /// The setters use this overload, which reports every failure under one shared name rather
        /// than naming the specific side.
        /// </summary>
        private void ValidateValue(double newValue)
        {
            ValidateValue(newValue, StringLookup.GetString(1145195239));
        }

        private void ValidateValue(double newValue, string propertyName)
        {
            if (marginType == MarginType.RelativeToParentDimensions ||
                marginType == MarginType.RelativeToParentMinDimension)
            {
                ArgumentChecker.CheckInRange(propertyName, newValue, 0, 1);
            }
        }
    }
}
