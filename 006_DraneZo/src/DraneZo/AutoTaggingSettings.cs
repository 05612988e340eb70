/*
 * Holds mutable auto-tagging options: an on/off switch, a heading recognition strategy and heading
 * levels, each a plain property over its own backing field.
 */
namespace DraneZo
{
    public sealed class AutoTaggingSettings
    {
        private bool isEnable;
        private HeadingRecognitionStrategy headingRecognitionStrategy;
        private HeadingLevels headingLevels;

        /// <summary>
        /// Builds a fresh instance on every read, so changes a caller makes never reach later
        /// Default results; HeadingLevels is left at its type's default value.
        /// </summary>
        public static AutoTaggingSettings Default
        {
            get
            {
                return new AutoTaggingSettings
                {
                    EnableAutoTagging = true,
                    HeadingRecognitionStrategy = HeadingRecognitionStrategy.Auto
                };
            }
        }

        /// <summary>
        /// Instances created directly start with tagging off; only Default turns it on.
        /// </summary>
        public bool EnableAutoTagging
        {
            get { return isEnable; }
            set { isEnable = value; }
        }

        public HeadingRecognitionStrategy HeadingRecognitionStrategy
        {
            get
            {
                return headingRecognitionStrategy;
            }
            set
            {
                headingRecognitionStrategy = value;
            }
        }

        public HeadingLevels HeadingLevels
        {
            get
            {
                return headingLevels;
            }
            set
            {
                headingLevels = value;
            }
        }
    }
}
