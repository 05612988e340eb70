/*
 * Extracts the text of one page and writes it to a stream. A TextAbsorber built from the
 * configured extraction options visits the page, and its Text is encoded with the configured
 * Encoding and written in a single call. Every constructor goes through InitializeTextDevice. When
 * not given, the defaults are pure formatting mode and Encoding.Unicode (UTF-16 little-endian).
 * Process does not flush or close the stream.
 */
using System.IO;
using System.Text;
using DraneZo.Text;

namespace DraneZo.Devices
{
    public sealed class TextDevice : PageDevice
    {
        private TextExtractionOptions extractionOptions;

        /// <summary>
        /// If this is set to null, Process throws a NullReferenceException when it calls GetBytes.
        /// </summary>
        private Encoding encoding;

        public TextExtractionOptions ExtractionOptions
        {
            get
            {
                return extractionOptions;
            }

            set
            {
                extractionOptions = value;
            }
        }

        public Encoding Encoding
        {
            get
            {
                return encoding;
            }

            set
            {
                encoding = value;
            }
        }

        public TextDevice(TextExtractionOptions extractionOptions)
        {
            InitializeTextDevice(extractionOptions, Encoding.Unicode);
        }

        public TextDevice()
        {
            InitializeTextDevice(new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Pure), Encoding.Unicode);
        }

        public TextDevice(Encoding encoding)
        {
            InitializeTextDevice(new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Pure), encoding);
        }

        public TextDevice(TextExtractionOptions extractionOptions, Encoding encoding)
        {
            InitializeTextDevice(extractionOptions, encoding);
        }

        private void InitializeTextDevice(TextExtractionOptions extractionOptions, Encoding encoding)
        {
            this.extractionOptions = extractionOptions;
            this.encoding = encoding;
        }

        /// <summary>
        /// A new absorber is created on each call, so text from earlier pages never carries over.
        /// </summary>
        public override void Process(Page page, Stream output)
        {
            if (page == null)
            {
                throw new System.NullReferenceException($"{nameof(page)} can't be null");
            }

            TextAbsorber textAbsorber = new TextAbsorber(extractionOptions);
            textAbsorber.Visit(page);

            // GetBytes writes no byte order mark, so the output holds only the encoded text.
            byte[] bytes = encoding.GetBytes(textAbsorber.Text);
            output.Write(bytes, 0, bytes.Length);
        }
    }
}
