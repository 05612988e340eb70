/*
 * Picks the PDF object kind for a document by asking the parent resolver first, then the fallback
 * resolver, and returns None when neither applies.
 */
using System;

internal sealed class FallbackFormatResolver : FormatResolverBase
{
    private readonly Document2 _document;

    public FallbackFormatResolver(Document2 document, ParentResolver parentResolver) : base(parentResolver)
    {
        if (document == null)
        {
            throw new ArgumentNullException(StringTable2.GetString(734349303));
        }

        _document = document;
    }

    public override PdfObjectKind GetFormat()
    {
        // The parent is used only when it exists and reports that it can resolve this document;
        // otherwise any fallback decides.
        if (GetParentResolver() != null && GetParentResolver().CanResolve(_document))
        {
            return GetParentResolver().Resolve();
        }

        if (GetFallback() != null)
        {
            return GetFallback().GetFormat();
        }

        return PdfObjectKind.None;
    }
}
