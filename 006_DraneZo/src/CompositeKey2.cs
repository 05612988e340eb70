/*
 * Pairs an expression target with a name as a value-equality key. Two keys are equal when their
 * targets match by object.Equals and their names match exactly; the private setters run only from
 * the constructor, so a key stays fixed once built.
 */
#pragma warning disable
using System;

internal sealed class CompositeKey2 : System.IEquatable<CompositeKey2>
{
    private ExpressionBase2 target;
    private string name;

    public CompositeKey2(ExpressionBase2 target, string name) {
        SetTarget(target);
        SetName(name);
    }

    internal ExpressionBase2 GetTarget() {
        return this.target;
    }

    private void SetTarget(ExpressionBase2 target) {
        this.target = target;
    }

    internal string GetName() {
        return this.name;
    }

    private void SetName(string name) {
        this.name = name;
    }

    public bool Equals(CompositeKey2 other) {
        if (other == null) {
            return false;
        }

        if ((object)this == (object)other) {
            return true;
        }

        return object.Equals(GetTarget(), other.GetTarget()) && GetName() == other.GetName();
    }

    public override bool Equals(object obj) {
        if ((object)this == obj) {
            return true;
        }

        CompositeKey2 other = obj as CompositeKey2;
        if (other != null) {
            return this.Equals(other);
        }

        return false;
    }

    public override int GetHashCode() {
        // Null parts hash as 0, and equal keys always give equal hashes because both parts come
        // from the same values Equals compares.
        int targetHash = GetTarget() != null ? GetTarget().GetHashCode() : 0;
        int nameHash = GetName() != null ? GetName().GetHashCode() : 0;
        return (targetHash * 397) ^ nameHash;
    }
}
