/*
 * Yields lbp items for a given field or for a given page.
 */
using System.Collections.Generic;

internal interface IAnnotationSource
{
    IEnumerable<lbp> GetAnnotations(aaff field);

    IEnumerable<lbp> GetAnnotations(thv page);
}
