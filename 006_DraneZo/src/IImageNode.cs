/// <summary>
/// Combines tree, document-node and child access with model, annotations and sheet getters.
/// </summary>
internal interface IImageNode : ITreeNode2, IDocumentNode3, IChildCollection
{
    IDocumentModel2 GetModel();
    IAnnotationContainer GetAnnotations();
    SheetNode GetSheet();
}
