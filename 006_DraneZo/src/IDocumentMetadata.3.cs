/*
 * Declares get and set pairs for a document's text parts, from header and title to footnote and
 * tooltip, all typed as INumericValue, on an object that also enumerates string keys with
 * PdfObject values.
 */
using System.Collections;
using System.Collections.Generic;

/// <exclude />
internal interface IDocumentMetadata : ISheetNode, IPropertyMap, PdfObject, PdfContext, IEnumerable<KeyValuePair<string, PdfObject>>, IEnumerable
{
    /// <summary>
    /// Each getter returns the same INumericValue type that its setter takes, so a value read here
    /// can be passed straight back to the matching setter.
    /// </summary>
    INumericValue GetHeader();

    void SetHeader(INumericValue value);

    INumericValue GetFooter();

    void SetFooter(INumericValue value);

    INumericValue GetTitle();

    void SetTitle(INumericValue value);

    INumericValue GetSubtitle();

    void SetSubtitle(INumericValue value);

    INumericValue GetCaption();

    void SetCaption(INumericValue value);

    INumericValue GetSummary();

    void SetSummary(INumericValue value);

    INumericValue GetRemarks();

    void SetRemarks(INumericValue value);

    INumericValue GetNotes();

    void SetNotes(INumericValue value);

    INumericValue GetFootnote();

    void SetFootnote(INumericValue value);

    INumericValue GetFooterText();

    void SetFooterText(INumericValue value);

    INumericValue GetTooltip();

    void SetTooltip(INumericValue value);
}
