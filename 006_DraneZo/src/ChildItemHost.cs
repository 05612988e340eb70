/*
 * Holds a start/end range through RecordBase, an owner RangeTable4 and a list of CodeRange2
 * children; GetChildren returns a new array copied from that list.
 */
using System.Collections.Generic;

internal sealed class ChildItemHost : RecordBase {
    private RangeTable4 owner;
    private readonly List<CodeRange2> children = new List<CodeRange2>();
    internal ChildItemHost(long start, long end) : base(start, end) {
    }
    internal RangeTable4 GetOwner() {
        return owner;
    }
    private void SetOwner(RangeTable4 value) {
        owner = value;
    }
    internal CodeRange2[] GetChildren() {
        return children.ToArray();
    }
}
