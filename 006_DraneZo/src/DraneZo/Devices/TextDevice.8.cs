using System;
using System.IO;
using System.Text;
using DraneZo.Text;

namespace DraneZo.Devices
{
    /// <summary>
    /// Helps to extract text from any page of PDF document. This class cannot be inherited.
    /// </summary>
    public sealed class TextDevice : PageDevice
    {
        private TextExtractionOptions _extractionOptions;
        private Encoding _encoding;

        /// <summary>
        /// Text device constructor. Takes text formatting mode as argument.
        /// </summary>
        public TextDevice(TextExtractionOptions extractionOptions)
        {
            // Encoding.Unicode is UTF-16 little-endian, two bytes per character outside surrogate
            // pairs.
            InitInstance(extractionOptions, Encoding.Unicode);
        }

        /// <summary>
        /// Text device constructor. Takes nothing.
        /// </summary>
        public TextDevice()
        {
            // Defaults are Pure formatting mode and UTF-16 little-endian.
            InitInstance(new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Pure), Encoding.Unicode);
        }

        /// <summary>
        /// Text device constructor. Takes encoding as argument.
        /// </summary>
        public TextDevice(Encoding encoding)
        {
            InitInstance(new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Pure), encoding);
        }

        /// <summary>
        /// Text device constructor. Takes text formatting mode and encoding as arguments.
        /// </summary>
        public TextDevice(TextExtractionOptions extractionOptions, Encoding encoding)
        {
            InitInstance(extractionOptions, encoding);
        }

        private void InitInstance(TextExtractionOptions extractionOptions, Encoding encoding)
        {
            _extractionOptions = extractionOptions;
            _encoding = encoding;
        }

        /// <summary>
        /// Gets or sets text fromatting mode.
        /// </summary>
        /// <value>Text fromatting mode.</value>
        public TextExtractionOptions ExtractionOptions
        {
            get { return _extractionOptions; }
            // The setter accepts null; a null value is handed to TextAbsorber in Process.
            set { _extractionOptions = value; }
        }

        /// <summary>
        /// Gets or sets text encoding mode.
        /// </summary>
        /// <value>Text encoding mode.</value>
        public Encoding Encoding
        {
            get { return _encoding; }
            // The setter accepts null; a null encoding fails at GetBytes in Process.
            set { _encoding = value; }
        }

        /// <summary>
        /// Converts page of PDF document into text file.
        /// </summary>
        /// <param name="page">Page for conversion.</param>
        /// <param name="output">A stream to write to.</param>
        public override void Process(Page page, Stream output)
        {
            // A null page raises NullReferenceException, matching the image devices.
            if (page == null)
                throw new NullReferenceException(StringTable2.GetString2(2121741028));

            // A new absorber per call, so text from earlier pages never carries into this output.
            var textAbsorber = new TextAbsorber(_extractionOptions);
            textAbsorber.Visit(page);
            // GetBytes emits no byte-order mark. Readers must know the encoding in advance.
            var textAsByteArray = _encoding.GetBytes(textAbsorber.Text);
            // Writes at the stream's current position. The stream is neither flushed nor closed
            // here, so the caller keeps ownership.
            output.Write(textAsByteArray, 0, textAsByteArray.Length);
        }
    }
}
