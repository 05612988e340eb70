/*
 * A symbol-kind ObjectReference that wraps another reference and is compared only by identity.
 * Equals succeeds only for the same instance, and the hash comes from RuntimeHelpers. As a result,
 * two wrappers around the same inner value are never equal.
 */
using System;

internal sealed class WrappedSymbol: ObjectReference, System.IEquatable<WrappedSymbol> {
    internal readonly ObjectReference inner;
    internal WrappedSymbol(ObjectReference inner)
        : base(JsValueKind.Symbol) {
        this.inner = inner;
    }
    public override object GetInner() {
        return inner;
    }
    public override string ToString() {
        // When nrw.drqm(inner) is true, empty text is placed between the string-table prefix and
        // suffix.
        string text = nrw.drqm(inner) ? string.Empty : nrw.drri(inner);
        return StringTable.aeqn(-567790341) + text + StringTable.aeqn(-566603648);
    }
    public override bool Equals(ObjectReference other) {
        // An argument that is not a WrappedSymbol becomes null, which never matches this, so the
        // result is false.
        return Equals(other as WrappedSymbol);
    }
    public bool Equals(WrappedSymbol other) {
        return ReferenceEquals(this, other);
    }
    public override int GetHashCode() {
        return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
    }
};
