/*
 * Enumerable collection of StyleRule items that is itself a StyleRule, with lookup by name.
 */
using System.Collections;
using System.Collections.Generic;
internal interface INamedCollection : IXmlNamespaceResolver, StyleRule, IXmlNodeHolder, IEnumerable<StyleRule>, IEnumerable, IMyqList
{
    [System.Runtime.CompilerServices.IndexerName("hfjr")]
    StyleRule this[string name] { get; }
}
