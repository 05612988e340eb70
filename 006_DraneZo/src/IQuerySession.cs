/*
 * Disposable ByteStream session that includes ChildList items, enumerates ByteStream items, and
 * pairs them with Constraints when matching.
 */
using System;

internal interface IQuerySession : ByteStream, System.IDisposable
{
    /// <summary>
    /// Each Include overload returns an IQuerySession, so calls can be chained.
    /// </summary>
    IQuerySession Include(ChildList list);
    IQuerySession Include(ChildList list, bool deep);
    IQuerySession Include(ChildList list, bool deep, bool strict);
    System.Collections.Generic.IEnumerable<ByteStream> EnumerateItems();
    oqt GetState();
    void Configure(bool first, bool second);
    void ApplyOptions(kks options);
    System.Collections.Generic.IEnumerable<System.Tuple<Constraints, ByteStream>> MatchItems(Constraints constraints);
}
