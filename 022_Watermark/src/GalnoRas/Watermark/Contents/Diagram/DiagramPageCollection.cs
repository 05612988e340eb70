/*
 * Builds a read-only list holding one DiagramPage for each page in the document's page collection,
 * in index order. Each page gets a back-reference to this list so that its background page can be
 * resolved. FindPage maps a document page to its wrapper, and SyncPages appends wrappers for
 * document pages added after construction.
 */
using GalnoRas.Watermark.Common;

namespace GalnoRas.Watermark.Contents.Diagram
{
    public class DiagramPageCollection : ReadOnlyListBase<DiagramPage>
    {
        #region Fields

        private readonly DiagramContent diagramContent;
        private readonly Aspose.Diagram.PageCollection aspDiagramPageCollection;
        private readonly ContentContext<ProcessorContext> aspDiagramProcessingWMComponent;

        #endregion

        #region ctor

        internal DiagramPageCollection(
            DiagramContent diagramContent,
            Aspose.Diagram.PageCollection aspDiagramPageCollection,
            ContentContext<ProcessorContext> aspDiagramProcessingWMComponent)
        {
            this.diagramContent = diagramContent;
            this.aspDiagramPageCollection = aspDiagramPageCollection;
            this.aspDiagramProcessingWMComponent = aspDiagramProcessingWMComponent;

            for (int i = 0; i < aspDiagramPageCollection.Count; i++)
            {
                AddDiagramPage(aspDiagramPageCollection[i]);
            }
        }

        #endregion

        #region Methods

        internal DiagramPage FindPage(Aspose.Diagram.Page page)
        {
            DiagramPage innerPage = null;
            // Linear search that compares the wrapped page with ==; it returns the first match, or
            // null if none matches.
            foreach (DiagramPage p in GetItems())
            {
                if (p.GetSourcePage() == page)
                {
                    innerPage = p;
                    break;
                }
            }

            return innerPage;
        }

        internal void SyncPages()
        {
            // Only adds missing wrappers; wrappers whose pages have left the document stay in the
            // list. Each check is a linear FindPage, so one pass is quadratic in the page count.
            for (int i = 0; i < aspDiagramPageCollection.Count; i++)
            {
                if (FindPage(aspDiagramPageCollection[i]) == null)
                {
                    AddDiagramPage(aspDiagramPageCollection[i]);
                }
            }
        }

        private void AddDiagramPage(Aspose.Diagram.Page page)
        {
            // All wrappers share the same content and processing context.
            DiagramPage diagramPage = new DiagramPage(diagramContent, aspDiagramProcessingWMComponent, this, page);
            GetItems().Add(diagramPage);
        }

        #endregion
    }
}
