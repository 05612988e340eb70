/*
 * Declares access to an info kind, a settable title and a settable list of long offsets.
 */
using System.Collections.Generic;

internal interface IDocumentInfo
{
    PdfObjectKind GetInfo();
    string GetTitle();
    void SetTitle(string title);
    List<long> GetOffsets();
    void SetOffsets(List<long> offsets);
}
