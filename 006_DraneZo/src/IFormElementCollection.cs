/*
 * Adds lookup and removal by name, plus a ptf array, to a kwc element list.
 */
using System.Collections.Generic;
using System.Resources;
using System.Diagnostics.CodeAnalysis;
using DraneZo.Text;
using DraneZo.Operators;
using DraneZo;

internal interface IFormElementCollection : kwc, tuw, IElementList, System.Collections.Generic.IEnumerable<kwc>, System.Collections.IEnumerable
{
    /// <summary>
    /// The string indexer is named NamedItem in metadata, separate from the inherited int indexer.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("NamedItem")]
    kwc this[string name] { get; }
    ptf[] GetItems2();
    void Remove(string name);
}
