/*
 * Split and Merge both take a force flag and return xdo. IsSplit reports the state, and Replace
 * swaps one PdfObject for another.
 */
using System.Collections.Generic;
using System.Linq.Expressions;

internal interface IPageSplitter
{
    xdo Split( bool force );
    bool IsSplit();
    xdo Merge( xsj<int, System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<PdfObject>>> groups, System.Collections.Generic.Dictionary<int, PdfObject> objects, bool force );
    void Replace( PdfObject oldObject, PdfObject newObject );
}
