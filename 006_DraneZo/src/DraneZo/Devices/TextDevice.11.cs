namespace DraneZo.Devices
{
    using System;
    using System.IO;
    using System.Text;
    using DraneZo.Text;

    // Text Device
    public sealed class TextDevice : DraneZo.Devices.PageDevice
    {
        // Fields
        private TextExtractionOptions extractionOptions;
        private Encoding encoding;

        // Constructors
        public TextDevice(TextExtractionOptions extractionOptions)
        {
            // Default encoding is Encoding.Unicode, UTF-16 little-endian.
            Initialize(extractionOptions, Encoding.Unicode);
        }

        public TextDevice()
        {
            // Parameterless and encoding-only constructors use Pure formatting mode.
            Initialize(new TextExtractionOptions(DraneZo.Text.TextExtractionOptions.TextFormattingMode.Pure), Encoding.Unicode);
        }

        public TextDevice(Encoding encoding)
        {
            Initialize(new TextExtractionOptions(DraneZo.Text.TextExtractionOptions.TextFormattingMode.Pure), encoding);
        }

        public TextDevice(TextExtractionOptions extractionOptions, Encoding encoding)
        {
            Initialize(extractionOptions, encoding);
        }

        private void Initialize(TextExtractionOptions extractionOptions, Encoding encoding)
        {
            this.extractionOptions = extractionOptions;
            this.encoding = encoding;
        }

        public TextExtractionOptions ExtractionOptions
        {
            get { return this.extractionOptions; }
            set { this.extractionOptions = value; }
        }

        public Encoding Encoding
        {
            get { return this.encoding; }
            set { this.encoding = value; }
        }

        /// <summary>
        /// Processes the specified page and renders it into the specified stream
        /// </summary>
        /// <param name="page">Instance of <see cref="DraneZo.Page"/> page to render </param>
        /// <param name="output">Instance of <see cref="System.IO.Stream"/> class, which will be used by current device to write rendering output</param>
        public override void Process(Page page, Stream output)
        {
            // A null page is rejected before any text is extracted.
            if (page == null)
            {
                throw new System.NullReferenceException("page");
            }

            var abs = new TextAbsorber(this.extractionOptions);
            abs.Visit(page);
            // GetBytes writes no byte-order mark, so the output holds only the encoded text; empty
            // page text writes zero bytes.
            byte[] bytes = this.encoding.GetBytes(abs.Text);
            // Bytes go at the stream's current position; the stream is left open for the caller.
            output.Write(bytes, 0, bytes.Length);
        }
    }
}
