/*
 * Holds a padding-top value. Fixed, Relative, Auto and Inherit are shared instances built from
 * kind bytes 0 to 3. Other instances come from a value handle or the parameterless constructor.
 * Equals and both operators go through StyleValueBase.AreEqual.
 */
using System;

internal sealed class PaddingTop : StyleValueBase, IEquatable<PaddingTop> {
    public const string Name = "padding-top";

    public PaddingTop() {
    }

    private PaddingTop(byte kind) : base(kind) {
    }

    private PaddingTop(ValueHandle handle) : base(handle) {
    }

    public static readonly PaddingTop Fixed = new PaddingTop((byte)0);

    public static readonly PaddingTop Relative = new PaddingTop((byte)1);

    public static readonly PaddingTop Auto = new PaddingTop((byte)2);

    public static readonly PaddingTop Inherit = new PaddingTop((byte)3);

    public bool Equals(PaddingTop other) {
        return StyleValueBase.AreEqual(this, other);
    }

    public override int GetHashCode() {
        // Scales the base hash by 888; for example, a base hash of 2 gives 1776.
        return 888 * base.GetHashCode();
    }

    public static bool operator ==(PaddingTop left, PaddingTop right) {
        return StyleValueBase.AreEqual(left, right);
    }

    public static bool operator !=(PaddingTop left, PaddingTop right) {
        return !StyleValueBase.AreEqual(left, right);
    }
}
