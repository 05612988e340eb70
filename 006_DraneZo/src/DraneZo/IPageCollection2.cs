/*
 * Dictionary-style node contract that enumerates string-to-IPdfNode pairs and adds accessors named
 * for links, annotations, form fields, outlines and active state.
 */
using System.Collections.Generic;

namespace DraneZo;

internal interface IPageCollection2 : IMutableDictionary, IPdfNode, IDocumentNode, IEnumerable<KeyValuePair<string, IPdfNode>>, System.Collections.IEnumerable
{
    IOutlineList GetLinks();

    IVectorMath2 GetAnnotations2();

    IPageContent GetFormFields();

    IDoubleCollection GetOutlines();

    IActivatable GetActiveState();
}
