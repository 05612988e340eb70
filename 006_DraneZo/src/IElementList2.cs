/*
 * Indexable, counted list of ebs elements that can also be searched by name.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal interface IElementList2 : IEnumerable<ebs>, System.Collections.IEnumerable
{
    int Count();

    [IndexerName("Item")]
    ebs this[int index] { get; }

    ebs FindByName(string name);
}
