/*
 * Mirrors a diagram shape's hyperlink collection as a remove-only list: the constructor wraps each
 * existing hyperlink once, and removing a wrapper also removes its hyperlink from the document's
 * own collection.
 */
using System.Collections.Generic;
using GalnoRas.Watermark.Common;

namespace GalnoRas.Watermark.Contents.Diagram
{
    public class DiagramHyperlinkCollection : RemoveOnlyListBase<DiagramHyperlink>
    {
        #region Fields

        /// <summary>
        /// Kept after construction so that removals can be forwarded to the document.
        /// </summary>
        private readonly Aspose.Diagram.HyperlinkCollection aspDiagramHyperlinkCollection;

        #endregion

        #region ctor

        internal DiagramHyperlinkCollection(Aspose.Diagram.HyperlinkCollection aspDiagramHyperlinkCollection)
        {
            this.aspDiagramHyperlinkCollection = aspDiagramHyperlinkCollection;
            foreach (Aspose.Diagram.Hyperlink aspDiagramHyperlink in aspDiagramHyperlinkCollection)
            {
                GetItems().Add(new DiagramHyperlink(aspDiagramHyperlink));
            }
        }

        #endregion

        #region Methods

        internal override void OnItemRemoving(DiagramHyperlink value)
        {
            // Forwards the removal to the document collection, matching the hyperlink object that
            // the wrapper holds.
            aspDiagramHyperlinkCollection.Remove(value.GetHyperlink());
        }

        #endregion
    }
}
