using System;
using DraneZo.Text;

namespace DraneZo
{
	/// <summary>
	/// Provides options for saving documents to Doc format
	/// </summary>
	public  class DocSaveOptions : UnifiedSaveOptions, IPipelineOptions
	{
		/// <summary>
		/// Mode of text recognition
		/// </summary>
		public RecognitionMode Mode
		{
			get { return mode; }
			set { mode = value; }
		}

		/// <summary>
		/// Relative horizontal proximity
		/// </summary>
		public float RelativeHorizontalProximity
		{
			get { return relativeHorizontalProximity; }
			set { relativeHorizontalProximity = value; }
		}

		/// <summary>
		/// Максимальное расстояние между строками текста
		/// </summary>
		public float MaxDistanceBetweenTextLines
		{
			get { return maxDistanceBetweenTextLines; }
			set { maxDistanceBetweenTextLines = value; }
		}

		/// <summary>
		/// True, if need to recognize bullets
		/// </summary>
		public bool RecognizeBullets
		{
			get { return recognizeBullets; }
			set { recognizeBullets = value; }
		}
		
		/// <summary>
		/// True, if need to insert return symbol at the line end
		/// </summary>
		public bool AddReturnToLineEnd
		{
			get { return addReturnToLineEnd; }
			set { addReturnToLineEnd = value; }
		}


        /// <summary>
        /// Image resolution X
        /// </summary>
        public int ImageResolutionX
        {
	        get { return imageResolutionX; }
	        set { imageResolutionX = value; }
        }

        /// <summary>
        /// Image resolution Y
        /// </summary>
        public int ImageResolutionY
        {
            get { return imageResolutionY; }
            set { imageResolutionY = value; }
        }

        /// <summary>
        /// Save format
        /// </summary>
        public DocFormat Format
        {
            get { return format; }
            set { format = value; }
        }

        /// <summary>
        /// Size of the batch, 100 by default, recommended 10-200 range
        /// </summary>
        public int BatchSize
	    {
		    get { return batchSize; }
		    set { batchSize = value; }
	    }
	    
        public string MemorySaveModePath 
	    {
	        get { return memorySaveModePath; }
		    set { memorySaveModePath = value; }
	    }
        
        public bool ConvertType3Fonts
        {
	        get { return convertType3Fonts; }
	        set { convertType3Fonts = value; }
        }
        
        /// <summary>
        /// Re-save iImages and fonts using scaling to monitor without the possibility of zooming in beyond the boundaries of the text body
        /// </summary>
        public bool ReSaveFonts
        {
	        get { return reSaveFonts; }
	        set { reSaveFonts = value; }
        }

        /// <summary>
        /// Defaults to Textbox, although EnhancedFlow is the mode its own comment recommends.
        /// </summary>
        private RecognitionMode mode = RecognitionMode.Textbox;
        private bool recognizeBullets;
        /// <summary>
        /// This is kept apart from the inherited SaveFormat. Its setter only stores the value and
        /// never updates SaveFormat.
        /// </summary>
        private DocFormat format = DocFormat.Doc;
		private string memorySaveModePath;
        private bool convertType3Fonts = false;
        internal bool internalFlag = false;
        private float relativeHorizontalProximity = 1.5f;
        /// <summary>
        /// Null unless a caller assigns a handler.
        /// </summary>
        public ConversionProgressEventHandler CustomProgressHandler = null;
        /// <summary>
        /// Returns at line ends are on by default. recognizeBullets starts false because it has no
        /// initializer.
        /// </summary>
        private bool addReturnToLineEnd = true;
        /// <summary>
        /// X and Y are stored separately and both start at 300, so changing one leaves the other at
        /// its own value.
        /// </summary>
        private int imageResolutionX = 300;
        private int imageResolutionY = 300;
        /// <summary>
        /// The setter stores any int as given, including zero or negative values. The 10-200 range
        /// in the summary is advice only.
        /// </summary>
        private int batchSize = 100;
        private bool reSaveFonts = true;
        private float maxDistanceBetweenTextLines;


        public DocSaveOptions()
		{
			// Sets the inherited SaveFormat to Doc. It is not linked to Format, so changing either
			// one later leaves the other unchanged.
			SaveFormat = SaveFormat.Doc;
			// The field has no initializer, so every instance gets 0.25 only from this line.
			// Without it the value would start at 0.
			MaxDistanceBetweenTextLines = 0.25f;
		}
        

		/// <summary>
		/// Doc format version 
		/// </summary>
        public enum DocFormat
        {
            /// <summary>
            /// Doc format
            /// </summary>
	        Doc = 0,

            /// <summary>
            /// Doc X format
            /// </summary>
            DocX = 1
        }

		/// <summary>
		/// Recognition mode
		/// </summary>
        public enum RecognitionMode
        {
            /// <summary>
            /// Transform each textbox to docx textbox
            /// </summary>
            Textbox = 0,

            /// <summary>
            /// Convert page to single textbox with paragraphs and tables
            /// </summary>
            Flow = 1,

            /// <summary>
            /// Convert page to paragraphs and tables straight to the page (recommended)
            /// </summary>
            EnhancedFlow = 2,
        }
    }
}
