/*
 * Abstract DOM node list. Subclasses supply Length, the indexer and the generic enumerator. The
 * non-generic enumerator and the array copy both go through that enumerator.
 */
using System;
using System.Collections.Generic;
using System.Collections;


/// <summary>
/// Base class for node lists.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[DomName("NodeList")]
internal abstract class NodeListBase : BrushBase4, IEnumerable<Node3>
{
    /// <summary>
    /// Returns the base type for every subclass.
    /// </summary>
    public override Type GetRuntimeType()
    {
        return typeof(NodeListBase);
    }
    [DomName("length")]
    public abstract int Length { get; }

    [DomName("item")]
    public abstract Node3 this[int index] { get; }

    public abstract IEnumerator<Node3> GetEnumerator();

    System.Collections.IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    internal Node3[] CopyToArray()
    {

        return new List<Node3>(this).ToArray();
    }
}
