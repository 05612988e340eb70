/*
 * Holds the settings for saving as Markdown: the constructor sets defaults and each property reads
 * or writes one private field. The setters do no validation or normalization, so any value,
 * including null for the string fields, is stored as given. The image base path is kept apart from
 * the public properties and is read and written only through an internal method pair.
 */
namespace DraneZo
{
    public class MarkdownSaveOptions : UnifiedSaveOptions
    {
        private bool extractVectorGraphics;

        private Rectangle areaToExtract;

        private bool subscriptAndSuperscriptConversion;

        private string resourcesDirectoryName;

        private string imageBasePath;

        private bool useImageHtmlTag;

        private LineBreakStyle lineBreakStyle;

        private EmphasisStyle emphasisStyle;

        private HeadingStyle headingStyle;

        private HeadingLevels headingLevels;

        private HeadingRecognitionStrategy headingRecognitionStrategy;

        /// <summary>
        /// Fields not assigned here keep their type defaults: UseImageHtmlTag is false,
        /// imageBasePath is null, and AreaToExtract and HeadingLevels hold whatever default their
        /// types give.
        /// </summary>
        public MarkdownSaveOptions()
        {
            ExtractVectorGraphics = false;
            // Starts empty rather than null, although a caller can still set null through the
            // property afterwards.
            ResourcesDirectoryName = string.Empty;
            // Assigns SaveFormat.Markdown to hifg, which is not declared in this class.
            hifg = SaveFormat.Markdown;
            // These assignments go through the public setters, so changing those setters to add
            // checks would also change what this constructor does.
            HeadingRecognitionStrategy = HeadingRecognitionStrategy.Auto;
            LineBreakStyle = LineBreakStyle.Auto;
            EmphasisStyle = EmphasisStyle.Asterisk;
            HeadingStyle = HeadingStyle.Atx;
            // Conversion is on by default and must be switched off explicitly.
            SubscriptAndSuperscriptConversion = true;
        }

        public bool ExtractVectorGraphics
        {
            get
            {
                return extractVectorGraphics;
            }
            set
            {
                extractVectorGraphics = value;
            }
        }

        public Rectangle AreaToExtract
        {
            get
            {
                return areaToExtract;
            }
            set
            {
                areaToExtract = value;
            }
        }

        public bool SubscriptAndSuperscriptConversion
        {
            get
            {
                return subscriptAndSuperscriptConversion;
            }
            set
            {
                subscriptAndSuperscriptConversion = value;
            }
        }

        public string ResourcesDirectoryName
        {
            get
            {
                return resourcesDirectoryName;
            }
            set
            {
                resourcesDirectoryName = value;
            }
        }

        /// <summary>
        /// Returns null until SetImageBasePath is called, because the constructor never assigns
        /// this field.
        /// </summary>
        internal string GetImageBasePath()
        {
            return imageBasePath;
        }

        /// <summary>
        /// Stores the text as given, with no trimming or null check, and a later call replaces the
        /// earlier value.
        /// </summary>
        internal void SetImageBasePath(string text)
        {
            imageBasePath = text;
        }

        public bool UseImageHtmlTag
        {
            get
            {
                return useImageHtmlTag;
            }
            set
            {
                useImageHtmlTag = value;
            }
        }

        public LineBreakStyle LineBreakStyle
        {
            get
            {
                return lineBreakStyle;
            }
            set
            {
                lineBreakStyle = value;
            }
        }

        public EmphasisStyle EmphasisStyle
        {
            get
            {
                return emphasisStyle;
            }
            set
            {
                emphasisStyle = value;
            }
        }

        public HeadingStyle HeadingStyle
        {
            get
            {
                return headingStyle;
            }
            set
            {
                headingStyle = value;
            }
        }

        /// <summary>
        /// Not set by the constructor, so it returns its type's default until a caller assigns it.
        /// </summary>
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
    }
}
