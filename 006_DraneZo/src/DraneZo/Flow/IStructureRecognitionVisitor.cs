/*
 * Declares visitor callbacks for document start and end, tables and paragraphs, and section ends
 * that receive margin information.
 */
namespace DraneZo.Flow
{
    public interface IStructureRecognitionVisitor
    {
        void StartDocument();
        void EndDocument();
        void VisitTable(Table table);
        void VisitSectionEnd(MarginInfo marginInfo);
        void VisitParagraph(BaseParagraph paragraph);
    }
}
