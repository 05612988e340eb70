using System.IO;
using System.Text;
using DraneZo.Text;

namespace DraneZo.Devices
{
    /// <summary>
    /// Represents a <see cref="PageDevice" />, which is used to extract text from <see cref="Page" />.
    /// </summary>
    public sealed class TextDevice : PageDevice
    {
        /// <summary>
        /// Neither field is null-checked, and Process dereferences both.
        /// </summary>
        private TextExtractionOptions _extractionOptions;
        private Encoding _encoding;

        /// <summary>
        /// Initializes a new instance of the <see cref="TextDevice" /> class with parameters used for text extraction.
        /// </summary>
        /// <param name="extractionOptions">Text extraction strategy.</param>
        public TextDevice(TextExtractionOptions extractionOptions)
        {
            // Encoding.Unicode is UTF-16 little-endian, two bytes per basic character.
            Init(extractionOptions, Encoding.Unicode);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextDevice" /> class.
        /// </summary>
        public TextDevice()
        {
            // The default strategy is Pure formatting mode.
            Init(new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Pure), Encoding.Unicode);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextDevice" /> class with specified <see cref="Encoding" />.
        /// </summary>
        /// <param name="encoding">Encoding that has to be used.</param>
        public TextDevice(Encoding encoding)
        {
            Init(new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Pure), encoding);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextDevice" /> class with specified <see cref="TextExtractionOptions" /> and
        /// <see cref="Encoding" />.
        /// </summary>
        /// <param name="extractionOptions">Text extraction strategy.</param>
        /// <param name="encoding">Encoding that has to be used.</param>
        public TextDevice(TextExtractionOptions extractionOptions, Encoding encoding)
        {
            Init(extractionOptions, encoding);
        }

        private void Init(TextExtractionOptions extractionOptions, Encoding encoding)
        {
            _extractionOptions = extractionOptions;
            _encoding = encoding;
        }

        /// <summary>
        /// Gets or sets <see cref="TextExtractionOptions" /> for <see cref="TextDevice" />.
        /// </summary>
        public TextExtractionOptions ExtractionOptions
        {
            get
            {
                 return _extractionOptions;
            }

            set
            {
                _extractionOptions = value;
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="Encoding"/>.
        /// </summary>
        public Encoding Encoding
        {
            get
            {
                return _encoding;
            }

            set
            {
                _encoding = value;
            }
        }

        /// <summary>
        /// Extracts text from <see cref="Page" /> and saves it into the specified stream.
        /// </summary>
        public override void Process(Page page, Stream output)
        {
            // Checked explicitly so that a null page fails before the absorber is created or
            // anything is written.
            if (page == null)
                throw new System.NullReferenceException(XComment.kErrNullReferencePage);

            // Create text extraction absorber object and extract text from passed document page
            TextAbsorber textAbsorber = new TextAbsorber(_extractionOptions);
            textAbsorber.Visit(page);

            // GetBytes adds no byte-order mark, so readers must already know the encoding. The
            // whole page text is held in memory and written at once.
            byte[] textBuffer = _encoding.GetBytes(textAbsorber.Text);
            // The stream is neither flushed nor closed here; the caller owns it.
            output.Write(textBuffer, 0, textBuffer.Length);
        }
    }
}
