namespace DraneZo.Flow
{
    /// <summary>
    /// Provides basic implementation of visitor that logicaly recognizes document structure in original PDF document.
    /// </summary>
    public class StructureRecognitionVisitor : IStructureRecognitionVisitor
    {
        /// <summary>
        /// Method is called before document structure recognition.
        /// </summary>
        public virtual void StartDocument()
        {

        }

        /// <summary>
        /// Method is called after document structure recognition.
        /// </summary>
        public virtual void EndDocument()
        {

        }

        /// <summary>
        /// Method is called after table is recognized.
        /// </summary>
        /// <param name="table">Recognized table.</param>
        public virtual void VisitTable(Table table)
        {

        }

        /// <summary>
        /// Method is called after paragraph is recognized.
        /// </summary>
        /// <param name="paragraph">Recognized paragraph.</param>
        public virtual void VisitParagraph(BaseParagraph paragraph)
        {

        }

        /// <summary>
        /// Method is called after section end is recognized.
        /// </summary>
        /// <param name="marginInfo">Current section bottom <c>MarginInfo</c>.</param>
        public virtual void VisitSectionEnd(MarginInfo marginInfo)
        {

        }

        /// <summary>
        /// Recognize the logical structure of the whole document.
        /// </summary>
        /// <param name="document">Document whose logical structure should be recognized.</param>
        public virtual void Recognize(Document document)
        {
            // Whole-document recognition passes a null page, and the page overload below a null
            // document. Recognition calls the empty hooks above, so subclasses override only the
            // ones they need.
            ExcelExporter.Recognize(null, document, this);
        }

        /// <summary>
        /// Recognize the logical structure of the certain page.
        /// </summary>
        /// <param name="page">Page whose logical structure should be recognized.</param>
        public virtual void Recognize(Page page)
        {
            // Only this page is recognized; the document argument is null.
            ExcelExporter.Recognize(page, null, this);
        }
    }
}
