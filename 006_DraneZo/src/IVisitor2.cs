/// <summary>
/// Visitor with one method for each node kind: section, table row, paragraph, table, image, link
/// and break; each returns nothing.
/// </summary>
internal interface IVisitor2
{
    void VisitSection(ScopeBuilder section);

    void VisitTableRow(ImageElement row);

    void VisitParagraph(TreeNode13 paragraph);

    void VisitTable(FragmentCollection table);

    void VisitImage(ImageDrawing2 image);

    void VisitLink(SubPathItem link);

    void VisitBreak(BinaryNode3 node);
}
