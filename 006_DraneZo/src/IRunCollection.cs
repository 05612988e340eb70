/*
 * Enumerates as string-to-IDomNode key-value pairs; GetRunSource and GetRunCollection both return
 * IStreamSource5, and SetRunList replaces it.
 */
using System.Collections.Generic;

internal interface IRunCollection : IDomCollection, IDomNode, IExtendedNode, IEnumerable<KeyValuePair<string, IDomNode>>, System.Collections.IEnumerable
{
    IStreamSource5 GetRunSource();
    IOutlineNode GetStyleSheet();
    IStreamSource5 GetRunCollection();
    void SetRunList(IStreamSource5 runs);
}
