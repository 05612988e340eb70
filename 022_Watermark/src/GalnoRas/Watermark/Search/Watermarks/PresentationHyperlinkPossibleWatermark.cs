/*
 * Represents one hyperlink of a presentation element, picked out by its action type, as a possible
 * text watermark nested under another possible watermark. Text reads and writes go straight to the
 * container for that action type.
 */
namespace GalnoRas.Watermark.Search.Watermarks
{
    using GalnoRas.Watermark.Contents.Presentation;

    /// <summary>
    /// Provides information about possible watermark in presentation element hyperlink.
    /// </summary>
    public class PresentationHyperlinkPossibleWatermark : HyperlinkPossibleWatermark
    {
        private readonly IPresentationHyperlinkContainer container;
        private readonly PresentationHyperlinkActionType actionType;

        internal PresentationHyperlinkPossibleWatermark(PossibleWatermark parent, IPresentationHyperlinkContainer container, PresentationHyperlinkActionType actionType)
            : base(parent, null)
        {
            this.container = container;
            this.actionType = actionType;
        }

        public override string Text
        {
            get => this.container.GetHyperlink(this.actionType);
            set => this.container.SetHyperlink(this.actionType, value);
        }

        /// <summary>
        /// Removal writes null for that action type instead of deleting an entry.
        /// </summary>
        internal override void RemoveFromContent() => this.container.SetHyperlink(this.actionType, null);
    }
}
