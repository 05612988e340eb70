/// <summary>
/// Helpers that unwrap the native handle from a document, a file editor and an extractor.
/// </summary>
internal static partial class PdfSourceResolver
{
    /// <summary>
    /// Returns the native handle of a document, or null.
    /// </summary>
    public static object GetNativeHandle(DraneZo.Document document)
    {
        // A null input gives a null handle instead of throwing.
        object handle = null;
        if (document != null)
        {
            // The cast assumes the document type implements IContextStore; otherwise it throws
            // InvalidCastException.
            handle = ((IContextStore)document).GetContext();
        }
        return handle;
    }

    /// <summary>
    /// Returns the native handle of a file editor, or null.
    /// </summary>
    public static object GetNativeHandle(DraneZo.Facades.PdfFileEditor editor)
    {
        object handle = null;
        if (editor != null)
        {
            handle = ((IContextStore)editor).GetContext();
        }
        return handle;
    }

    /// <summary>
    /// Returns the native handle of an extractor, or null.
    /// </summary>
    public static object GetNativeHandle(DraneZo.Facades.PdfExtractor extractor)
    {
        object handle = null;
        if (extractor != null)
        {
            handle = ((IContextStore)extractor).GetContext();
        }
        return handle;
    }

    /// <summary>
    /// A null document resolves via a null handle, so the outcome depends on the object overload.
    /// </summary>
    public static eir ResolveDocument(DraneZo.Document document)
    {
        return ResolveDocument(GetNativeHandle(document));
    }

    public static eir ResolveDocument(DraneZo.Facades.PdfFileEditor editor)
    {
        return ResolveDocument(GetNativeHandle(editor));
    }

    public static eir ResolveDocument(DraneZo.Facades.PdfExtractor extractor)
    {
        return ResolveDocument(GetNativeHandle(extractor));
    }
}
