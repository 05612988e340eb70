/*
 * Abstract base for values identified by Label(). ToString prefixes the label with a looked-up
 * string, and both Equals overloads delegate to ValueComparer.AreEqual.
 */
using System;

internal abstract class NamedValue : IEquatableValue, EntryRecord, IEquatable<EntryRecord>, IEquatable<NamedValue> {
    [System.Runtime.CompilerServices.SpecialName]
    public abstract string Label();

    protected NamedValue() {
    }

    public override string ToString() {
        return StringTable.Lookup(2080163227) + Label();
    }

    public bool Equals(EntryRecord other) {
        return ValueComparer.AreEqual((EntryRecord)this, other);
    }

    public bool Equals(NamedValue other) {
        return ValueComparer.AreEqual(this, other);
    }
}
