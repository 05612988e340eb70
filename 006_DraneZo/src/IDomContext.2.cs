/*
 * Operations on DOM documents: creating a resource binding, adopting or importing into a
 * style-sheet session, and cloning.
 */
using System.Web;

internal interface IDomContext
{
    IResourceLoader6 CreateBinding(DomDocument document, BindingOptions options);
    IStyleSheetSession Adopt(NodeRef node);
    IStyleSheetSession Import(DomDocument document);
    CloneResult Clone(DomDocument document);
    IStyleOptions GetTree();
    SelectionRange GetSelection();
    ISerializerFactory GetWindow();
}
