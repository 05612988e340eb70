/*
 * Represents a diagram shape hyperlink as a possible watermark nested under its shape's possible
 * watermark, with the address as read-only text. Removal takes the link out of the hyperlink
 * collection given at construction.
 */
namespace GalnoRas.Watermark.Search.Watermarks
{
    using GalnoRas.Watermark.Contents.Diagram;

    /// <summary>
    /// Provides information about possible watermark in diagram shape hyperlink.
    /// </summary>
    public class DiagramHyperlinkPossibleWatermark : HyperlinkPossibleWatermark
    {
        private readonly DiagramHyperlink hyperlink;
        private readonly DiagramHyperlinkCollection result;

        internal DiagramHyperlinkPossibleWatermark(DiagramShapePossibleWatermark parent, DiagramHyperlink hyperlink, DiagramHyperlinkCollection result)
            : base(parent, null)
        {
            this.hyperlink = hyperlink;
            this.result = result;
        }

        public override string Text
        {
            get => this.hyperlink.Address;
            set => throw new System.NotSupportedException("Text property is read-only for hyperlink in Diagram.");
        }

        internal override void RemoveFromContent() => this.result.Remove(this.hyperlink);
    }
}
