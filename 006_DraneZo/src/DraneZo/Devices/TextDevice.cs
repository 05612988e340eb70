using System;
using System.IO;
using System.Text;
using DraneZo.Text;
using DraneZo.Utility;

namespace DraneZo.Devices
{
    /// <summary>
    /// Class of conversion page to text
    /// </summary>
    public sealed class TextDevice : PageDevice
    {
        /// <summary>
        /// Contains options of extracting text
        /// </summary>
        private TextExtractionOptions _extractionOptions;

        private Encoding _encoding;

        /// <summary>
        /// Initializes a new instance of the <see cref="TextDevice"/> class.
        /// </summary>
        /// <param name="extractionOptions">Options of extracting text.</param>
        public TextDevice(TextExtractionOptions extractionOptions)
        {
            // The default is Encoding.Unicode (UTF-16 little endian). GetBytes writes no byte
            // order mark.
            initalizeState(extractionOptions, Encoding.Unicode);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextDevice"/> class.
        /// </summary>
        public TextDevice()
        {
            initalizeState(new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Pure), Encoding.Unicode);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextDevice"/> class.
        /// </summary>
        /// <param name="encoding">Encoding of text.</param>
        public TextDevice(Encoding encoding)
        {
            initalizeState(new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Pure), encoding);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextDevice"/> class.
        /// </summary>
        /// <param name="extractionOptions">Options of extracting text.</param>
        /// <param name="encoding">Encoding of text.</param>
        public TextDevice(TextExtractionOptions extractionOptions, Encoding encoding)
        {
            initalizeState(extractionOptions, encoding);
        }

        private void initalizeState(TextExtractionOptions extractionOptions, Encoding encoding)
        {
            _extractionOptions = extractionOptions;
            _encoding = encoding;
        }

        /// <summary>
        /// Gets or sets the options of extracting text
        /// </summary>
        public TextExtractionOptions ExtractionOptions { get { return _extractionOptions; } set { _extractionOptions = value; } }

        /// <summary>
        /// Gets or sets the encoding
        /// </summary>
        public Encoding Encoding { get { return _encoding; } set { _encoding = value; } }

        /// <summary>
        /// The page conversion function
        /// </summary>
        /// <param name="page">Page to convert</param>
        /// <param name="output">Target for converting pages</param>
        public override void Process(Page page, Stream output)
        {
            // A null page throws before any text is extracted.
            if (page == null)
                throw new NullReferenceException(MessageLookup.GetString(1581157848));

            // A new absorber is built for each page, so no text carries over between calls.
            TextAbsorber textAbsorber = new TextAbsorber(_extractionOptions);

            textAbsorber.Visit(page);

            // The whole page text is encoded into one array in memory before anything is written.
            byte[] bytes = _encoding.GetBytes(textAbsorber.Text);

            // Bytes are written at the stream's current position. The stream is neither flushed
            // nor closed; the caller owns it.
            output.Write(bytes, 0, bytes.Length);
        }
    }
}
