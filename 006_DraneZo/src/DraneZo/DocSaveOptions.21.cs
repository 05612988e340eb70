/*
 * Collects the options for saving to DOC or DOCX output, inheriting shared save options and
 * marking the target as Doc through the inherited hamw field. Every property is a plain field
 * accessor with no validation, so the defaults come from the field initializers and the
 * constructor. Those defaults are 300 by 300 image resolution, batch size 100, horizontal
 * proximity 1.5, line-end returns and font re-saving on, and a 0.25 line distance.
 */
namespace DraneZo
{
    public class DocSaveOptions : UnifiedSaveOptions, IPipelineOptions
    {
        /// <summary>
        /// Starts at Textbox, the zero value of RecognitionMode.
        /// </summary>
        private RecognitionMode mode;

        private float relativeHorizontalProximity = 1.5f;

        private bool recognizeBullets;

        private bool addReturnToLineEnd = true;

        private int imageResolutionX = 300;

        private int imageResolutionY = 300;

        /// <summary>
        /// Starts at Doc; this field is separate from hamw, and the Format setter changes only this
        /// field.
        /// </summary>
        private DocFormat format;

        private int batchSize = 100;

        /// <summary>
        /// Stays null until a caller sets it.
        /// </summary>
        private string memorySaveModePath;

        /// <summary>
        /// Off by default, unlike reSaveFonts, which starts true.
        /// </summary>
        private bool convertType3Fonts;

        private bool reSaveFonts = true;

        internal bool Reserved;

        private float maxDistanceBetweenTextLines;

        /// <summary>
        /// Public delegate field that stays null until a caller assigns a handler.
        /// </summary>
        public UnifiedSaveOptions.ConversionProgressEventHandler CustomProgressHandler;

        public DocSaveOptions()
        {
            hamw = DraneZo.SaveFormat.Doc;
            // Goes through the property setter, giving 1/4 = 0.25; without this the field would
            // start at 0.
            MaxDistanceBetweenTextLines = 1f / 4f;
        }

        public RecognitionMode Mode
        {
            get
            {
                return mode;
            }
            set
            {
                mode = value;
            }
        }

        public float RelativeHorizontalProximity
        {
            get
            {
                return relativeHorizontalProximity;
            }
            set
            {
                relativeHorizontalProximity = value;
            }
        }

        public float MaxDistanceBetweenTextLines
        {
            get
            {
                return maxDistanceBetweenTextLines;
            }
            set
            {
                maxDistanceBetweenTextLines = value;
            }
        }

        public bool RecognizeBullets
        {
            get
            {
                return recognizeBullets;
            }
            set
            {
                recognizeBullets = value;
            }
        }

        public bool AddReturnToLineEnd
        {
            get
            {
                return addReturnToLineEnd;
            }
            set
            {
                addReturnToLineEnd = value;
            }
        }

        /// <summary>
        /// The two resolutions are independent, so setting X leaves Y unchanged.
        /// </summary>
        public int ImageResolutionX
        {
            get
            {
                return imageResolutionX;
            }
            set
            {
                imageResolutionX = value;
            }
        }

        public int ImageResolutionY
        {
            get
            {
                return imageResolutionY;
            }
            set
            {
                imageResolutionY = value;
            }
        }

        public DocFormat Format
        {
            get
            {
                return format;
            }
            set
            {
                format = value;
            }
        }

        /// <summary>
        /// Stored as given; nothing here rejects zero or negative sizes.
        /// </summary>
        public int BatchSize
        {
            get
            {
                return batchSize;
            }
            set
            {
                batchSize = value;
            }
        }

        public string MemorySaveModePath
        {
            get
            {
                return memorySaveModePath;
            }
            set
            {
                memorySaveModePath = value;
            }
        }

        public bool ConvertType3Fonts
        {
            get
            {
                return convertType3Fonts;
            }
            set
            {
                convertType3Fonts = value;
            }
        }

        public bool ReSaveFonts
        {
            get
            {
                return reSaveFonts;
            }
            set
            {
                reSaveFonts = value;
            }
        }

        public enum DocFormat
        {
            Doc,
            DocX
        }

        /// <summary>
        /// Declaration order gives Textbox the value 0, which makes it the default mode.
        /// </summary>
        public enum RecognitionMode
        {
            Textbox,
            Flow,
            EnhancedFlow
        }
    }
}
