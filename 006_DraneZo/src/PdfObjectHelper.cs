/*
 * Reaches the object behind a Document, PdfFileEditor or PdfExtractor by casting it to
 * IStyleHolder and calling GetBox, and the Wrap methods pass that object to edds to get a vjx.
 */
using DraneZo;
using DraneZo.Facades;
internal static partial class PdfObjectHelper
{
    public static object GetUnderlyingDocument(Document document)
    {
        // Null input yields null without the cast; a non-null argument that does not implement
        // IStyleHolder throws InvalidCastException.
        object result = null;
        if (document != null)
        {
            result = ((IStyleHolder)document).GetBox();
        }
        return result;
    }
    public static object GetUnderlyingEditor(PdfFileEditor editor)
    {
        object result = null;
        if (editor != null)
        {
            result = ((IStyleHolder)editor).GetBox();
        }
        return result;
    }
    public static object GetUnderlyingExtractor(PdfExtractor extractor)
    {
        object result = null;
        if (extractor != null)
        {
            result = ((IStyleHolder)extractor).GetBox();
        }
        return result;
    }
    public static vjx WrapDocument(Document document)
    {
        // A null document is not rejected here: edds receives null.
        vjx wrapped = PdfObjectHelper.edds(PdfObjectHelper.GetUnderlyingDocument(document));
        return wrapped;
    }
    public static vjx WrapEditor(PdfFileEditor editor)
    {
        vjx wrapped = PdfObjectHelper.edds(PdfObjectHelper.GetUnderlyingEditor(editor));
        return wrapped;
    }
    public static vjx WrapExtractor(PdfExtractor extractor)
    {
        vjx wrapped = PdfObjectHelper.edds(PdfObjectHelper.GetUnderlyingExtractor(extractor));
        return wrapped;
    }
}
