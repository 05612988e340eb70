/// <summary>
/// Three methods map a text fragment, an image drawing or a sub-path item to a FileNode; the others
/// build INamedNode, VisitableNode, DrawingShape and ColumnGrid results from one input each, and a
/// TreeNode14 from none.
/// </summary>
internal interface IElementVisitor4 {
    FileNode ConvertNode(TextFragmentBase fragment);
    FileNode ConvertTextSpan(ImageDrawing2 drawing);
    FileNode ConvertFormattedSpan(SubPathItem item);
    INamedNode CreateParagraph(FragmentCollection fragments);
    VisitableNode CreateStyledRun(TextPath path);
    DrawingShape CreateShapeRect(Validator validator);
    ColumnGrid CreateComment(AbsorbedTableBuilder builder);
    TreeNode14 CreateEmptyBlock();
}
