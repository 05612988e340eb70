using System;
using System.Text;
using DraneZo;
using DraneZo.Text;

namespace DraneZo.Devices
{
	/// <summary>
	/// Device for extracting text from the page
	/// </summary>
	public sealed class TextDevice : PageDevice
	{
		/// <summary>
		/// Gets or sets TextExtractionOptions to be used by device
		/// </summary>        
		private TextExtractionOptions extractionOptions;
		public TextExtractionOptions ExtractionOptions
		{
			get { return extractionOptions; }
			set { extractionOptions = value; }
		}
        
		/// <summary>
		/// Gets or sets Encoding to be used by device
		/// </summary>        
		private Encoding encoding;
		public Encoding Encoding
		{
			get { return encoding; }
			set { encoding = value; }
		}

        #region Constructors

        #region Device with options

        #region Device with extraction options
        /// <summary>
        /// Initializes a new instance of the <see cref="TextDevice(DraneZo.Text.TextExtractionOptions)">TextDevice</see> class with the specified encoding-parameter.
        /// </summary>
        /// <param name="extractionOptions">Option for extracting text from PDF.</param>
        public TextDevice(TextExtractionOptions extractionOptions) :
            this(extractionOptions, Encoding.Unicode)
        {
        }
        #endregion

        #region Device with closed encoding-parameter

        /// <summary>
        /// Shared by the constructors that do not chain; TextDevice(TextExtractionOptions) reaches
        /// it through the two-argument constructor.
        /// </summary>
        private void Init(TextExtractionOptions extractionOptions, Encoding encoding)
        {
            this.extractionOptions = extractionOptions;
            this.encoding = encoding;
        }

        /// <summary>
        /// Initializes a new instance of the TextDevice class.
        /// </summary>
        public TextDevice()
        {
            // The defaults are Pure formatting mode and Encoding.Unicode, which is UTF-16
            // little-endian.
            Init(new DraneZo.Text.TextExtractionOptions(DraneZo.Text.TextExtractionOptions.TextFormattingMode.Pure),
                Encoding.Unicode);
        }

        /// <summary>
        /// Initializes an instance of the <see cref="TextDevice(Encoding)">TextDevice</see> class with the specified encoding-parameter.
        /// </summary>
        /// <param name="encoding">Encoding to be used by device. </param>
        public TextDevice(Encoding encoding)
        {
            Init(new DraneZo.Text.TextExtractionOptions(DraneZo.Text.TextExtractionOptions.TextFormattingMode.Pure), encoding);
        }

        /// <summary>
        /// Initializes a new instance of the TextDevice class with the specified encoding-parameter.
        /// </summary>
        /// <param name="extractionOptions">Option for extracting text from PDF.</param>
        /// <param name="encoding">Encoding to be used by device. </param>
        public TextDevice(TextExtractionOptions extractionOptions, Encoding encoding)
        {
            Init(extractionOptions, encoding);
        }
        #endregion

        #endregion

        #endregion

        #region Public methods

        /// <summary>
		/// Process the page with the device and write the result to the specified stream
		/// </summary>
		/// <param name="page">Page to be processed</param>
		/// <param name="output">Stream to be used for writing the result</param>
		public override void Process(Page page, System.IO.Stream output)
		{
			// A null page throws before any text is extracted.
			if (page == null)
			{
				throw new System.NullReferenceException("page");
			}	
			// A new absorber is created on each call, so text from earlier pages does not carry
			// into this one.
			TextAbsorber extractor = new TextAbsorber(extractionOptions);
			extractor.Visit(page);
			// GetBytes emits no byte order mark, so a reader must already know the encoding; with
			// Unicode, "AB" becomes 4 bytes.
			byte[] textBytes = encoding.GetBytes(extractor.Text);
			// The stream is neither flushed nor closed here; that is left to the caller.
			output.Write(textBytes, 0, textBytes.Length);
		}
		#endregion
	}
}
