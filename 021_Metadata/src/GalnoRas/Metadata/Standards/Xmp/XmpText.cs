/*
 * Text value that keeps both the raw value, held by the base, and the text it was first read from,
 * and writes the raw value out XML-escaped.
 */
namespace GalnoRas.Metadata.Standards.Xmp
{
    public class XmpText : XmpValueBase
    {
        private string originalText;
        internal XmpText(string rawValue, string originalText) : base(rawValue)
        {
            // The original text is stored separately from the raw value and is returned by
            // GetText, while Value and the XMP output come from the raw value.
            this.SetOriginalText(originalText);
        }
        public string Value => base.ToClass<string>();
        internal string GetText() => this.originalText;
        private void SetOriginalText(string value)
        {
            this.originalText = value;
        }
        public override string GetXmpRepresentation() => XmlEscaper.Escape(this.Value);
    }
}
