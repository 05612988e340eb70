/*
 * Document dictionary that enumerates as string keys paired with IDocumentNode values. Beyond
 * that, it exposes a layout node, the first and last IPdfDictionaryBase, and an AnnotationList
 * font.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IDocumentDictionary : IPdfDictionary2, IDocumentNode, IDataSource, IEnumerable<KeyValuePair<string, IDocumentNode>>, IEnumerable
{
    ITextNode GetLayout();

    IPdfDictionaryBase GetFirst();

    IPdfDictionaryBase GetLast();

    AnnotationList GetFont();
}
