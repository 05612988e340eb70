/*
 * A node built with a name and its child list that always reports itself as animated and of the
 * Label kind.
 */
using System;

internal class LabeledNode : EmptyMarker, Element8, BlockBox, IContentWriter, IPropertySet, IDisposable {

    public LabeledNode(string name, NodeOptions parent, ElementNode5.ChildList children) : base(parent) {
        Name(name);
        Extent(children);
    }

    public override bool IsAnimated() {
        return true;
    }

    public override NodeKind8 Font() {
        return NodeKind8.Label;
    }
}
