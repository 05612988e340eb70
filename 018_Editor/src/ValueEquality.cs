/*
 * Stateless entry whose equality is delegated to ValueComparer and whose hash is always 0, so
 * every instance lands in the same hash bucket.
 */
using System;
using System.Linq;

internal struct ValueEquality : IEquatableValue, EntryRecord, IEquatable<EntryRecord>
{
    public bool Equals(EntryRecord a) => new ValueComparer().Equals((EntryRecord) this, a);

    public override bool Equals(object a) => this.Equals(a as EntryRecord);

    public override int GetHashCode() => 0;

    public override string ToString() => StringTable.Lookup(2080125055);
}
