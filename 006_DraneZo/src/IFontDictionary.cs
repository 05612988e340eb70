/*
 * PDF font dictionary view that adds catalog, encoding and descendant accessors to enumeration of
 * its string-keyed entries.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IFontDictionary : IPdfDictionary, IPage, IContentNode2, IEnumerable<KeyValuePair<string, IPage>>, IEnumerable
{
    ILabeledText Catalog();
    IFontEncoding Encoding();
    IPage Descendant();
}
