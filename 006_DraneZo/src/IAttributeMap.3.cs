/*
 * String-keyed collection of IDocumentObject values that also has eleven INumericValue slots. Each
 * slot is read by a Get method and replaced by the Set method with the same suffix, such as
 * GetPrimary and SetPrimary. Enumeration yields KeyValuePair<string, IDocumentObject> items, and
 * the non-generic IEnumerable is listed too, so foreach works through either view.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IAttributeMap : IBranchNode, INamedObjectCollection, IDocumentObject, INodeBase, IEnumerable<KeyValuePair<string, IDocumentObject>>, IEnumerable
{
    INumericValue GetPrimary();

    void SetPrimary(INumericValue p0);

    INumericValue GetSecondary();

    void SetSecondary(INumericValue p0);

    INumericValue GetTertiary();

    void SetTertiary(INumericValue p0);

    INumericValue GetQuaternary();

    void SetQuaternary(INumericValue p0);

    INumericValue GetPending();

    void SetPending(INumericValue p0);

    INumericValue GetQueued();

    void SetQueued(INumericValue p0);

    INumericValue GetActive();

    void SetActive(INumericValue p0);

    INumericValue GetStale();

    void SetStale(INumericValue p0);

    INumericValue GetCached();

    void SetCached(INumericValue p0);

    INumericValue GetShared();

    void SetShared(INumericValue p0);

    INumericValue GetReserved();

    void SetReserved(INumericValue p0);
}
