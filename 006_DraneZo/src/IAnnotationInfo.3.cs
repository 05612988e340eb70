/*
 * Exposes a PdfObjectType action plus a settable title and list of long page numbers.
 */
using System.Collections.Generic;

internal interface IAnnotationInfo
{
    PdfObjectType GetAction();

    string GetTitle();

    void SetTitle(string arg0);

    List<long> GetPageNumbers();

    void SetPageNumbers(List<long> arg0);
}
