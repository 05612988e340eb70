/*
 * A property map over pairs of string keys and IStyleContext2 values, with access to a string
 * source, a cnq handle and metadata values.
 */
using System.Collections.Generic;

internal interface IPropertyMap
    : PdfDictionary, IStyleContext2, IDocumentNode, IEnumerable<KeyValuePair<string, IStyleContext2>>, System.Collections.IEnumerable
{
    IStringSource GetMap();

    cnq GetHandle();

    IMetadata GetValues2();
}
