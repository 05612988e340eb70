using System.Text;
using GalnoRas.Editor.HtmlCss.Serialization;

namespace GalnoRas.Editor.Options
{
    /// <summary>
    ///     Options that control how XML is parsed.
    /// </summary>
    public sealed class XmlEditOptions : IEditOptions
    {
        private Encoding encoding;
        private bool fixIncorrectStructure;
        private bool recognizeUris;
        private bool recognizeEmails;
        private bool trimTrailingWhitespaces;
        private QuoteType attributeValuesQuoteType;
        private XmlHighlightOptions highlightOptions;

        private CssEditOptions settings;

        /// <summary>
        /// Creates an instance of the XmlEditOptions.
        /// XmlEditOptions allow tuning of how much structure is retrieved from
        /// the XML, for instance, use
        /// <code>XmlEditOptions options = new XmlEditOptions{ RecognizeUris = true, RecognizeEmails = true}</code>
        /// to treat everything that appears syntactically similar to URL or email address in the
        /// element texts as a hyperlink.
        /// </summary>
        public XmlEditOptions()
        {
        }

        /// <summary>
        /// Gets or sets the text encoding.
        /// </summary>
        public Encoding Encoding { get => this.encoding; set => this.encoding = value; }

        /// <summary>
        ///     Use experimental XML analysis to automatically correct reversed closing or
        ///     opening order, of the sort XXY, XYX, and inorder elements. If false
        ///     attempts are made to issue error markers for such sequences that will
        ///     hint the serializer to not steal too much markup.
        /// </summary>
        public bool FixIncorrectStructure { get => this.fixIncorrectStructure; set => this.fixIncorrectStructure = value; }

        /// <summary>
        ///     Recognize URIs in text. When enabled, the serializer attempts to use a
        ///     regex to recognize URIs that represent a popular scheme
        ///     (http\s?, ftps?, mailto, news, file) and mark them as hyperlinks. If this occurs the URI
        ///     will replace the corresponding portion of plain-old HTML text and serialization
        ///     will continue off to the next text until it is done.
        /// </summary>
        public bool RecognizeUris { get => this.recognizeUris; set => this.recognizeUris = value; }

        /// <summary>
        ///     Recognize E-mail addresses in text. Similar to <seealso cref="RecognizeUris" />, however
        ///     does parse for email addresses as defined by the recommendations in
        ///     RFC2822.
        /// </summary>
        public bool RecognizeEmails { get => this.recognizeEmails; set => this.recognizeEmails = value; }

        /// <summary>
        ///     Trims trailing whitespaces. When enabled, the serializer will always
        ///     try to eliminate trailing whitespaces and will not attempt to identify
        ///     the predominant one.
        /// </summary>
        public bool TrimTrailingWhitespaces { get => this.trimTrailingWhitespaces; set => this.trimTrailingWhitespaces = value; }

        /// <summary>
        /// Gets or sets the type of element attribute quote.
        /// </summary>
        public QuoteType AttributeValuesQuoteType { get => this.attributeValuesQuoteType; set => this.attributeValuesQuoteType = value; }

        /// <summary>
        /// Gets or sets the parameters of the XML highlighting.
        /// Must be set to use any XML highlighting.
        /// </summary>
        public XmlHighlightOptions HighlightOptions { get => this.highlightOptions; set => this.highlightOptions = value; }

        internal CssEditOptions GetSettings()
        {
            return this.settings;
        }

        internal void SetSettings(CssEditOptions value)
        {
            this.settings = value;
        }
    }
}
