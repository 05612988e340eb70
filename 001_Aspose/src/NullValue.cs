/*
 * Represents a null data node: its kind is IsNull, its value is null and its child is the node
 * itself; Instance offers a shared copy.
 */
using System.Runtime.CompilerServices;

internal sealed class NullValue : DataNode {
    public NullValue() {
    }

    public static readonly NullValue Instance = new NullValue();

    [SpecialName]
    internal override ValueKind2 GetKind() {
        return ValueKind2.IsNull;
    }

    [SpecialName]
    internal override object GetValue() {
        return null;
    }

    internal override DataNode GetChild() {
        return this;
    }
}
