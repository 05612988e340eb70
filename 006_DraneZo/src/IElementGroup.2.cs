/*
 * Group of XMP properties that is itself a property and adds a name-keyed indexer, compiled as
 * hotr beside the inherited int indexer hots.
 */
using DraneZo;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;


#pragma warning disable 1591

internal interface IElementGroup : IElementCollection2, IEnumerable<IXmpProperty>, IEnumerable, IXmlContext, IXmpProperty, IVisitable
{
    [IndexerName("hotr")]
    IXmpProperty this[string name]
    {
        get;
    }
}

#pragma warning restore 1591
