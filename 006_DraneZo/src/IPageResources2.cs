/*
 * Dictionary view with a parent link, kids, names, a trailer and a Clone2 copy, enumerable as
 * string-keyed entries.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IPageResources2 : IPdfDictionary, IPage, IContentNode2, IEnumerable<KeyValuePair<string, IPage>>, IEnumerable
{
    ILabeledText Catalog();
    IMultiStyleSource Names();
    IPageResources2 Parent();
    IPageResources2 Clone2();
    IFullScope Kids();
    IBoundedValues Trailer();
}
