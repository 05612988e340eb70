/*
 * Defines an enumerable sequence of T with First, Last, Current and Next accessors and a read-only
 * indexer keyed by owg. IndexerName("Item") fixes the indexer's compiled name as Item for other
 * .NET languages.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Collections;
using System.Xml.Serialization;
using System.Web;
using System.Net.Cache;
using DraneZo.CompatibilityProperties.Ivy;
#pragma warning disable CS1699, CS1998, CS0693

internal interface IIndexedCollection<T> : System.Collections.Generic.IEnumerable<T>, System.Collections.IEnumerable
{
    T First();

    T Last();

    T Current();

    T Next();

    [System.Runtime.CompilerServices.IndexerName("Item")]
    T this[owg key] {
        get;
    }
}
