internal sealed partial class CloneableNode2 : NodeBase {
    /// <summary>
    /// Passes this node to the visitor's method that takes a CloneableNode2, so the visitor chooses
    /// the handling.
    /// </summary>
    internal override void Accept(ShapeVisitor visitor) {
        visitor.__n11442a34e89d9c65fcb9f61e(this);
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal override int GetNodeKind() => 4;
    /// <summary>
    /// Asks the base copy routine for a deep copy using emmu. The cast throws InvalidCastException
    /// if that routine returns any other type.
    /// </summary>
    public CloneableNode2 Clone() {
        CloneableNode2 copy = (CloneableNode2)(object)__n8a01598f886420f771a285e5(true, emmu);
        return copy;
    }
    internal override AnchorBase Clone(bool deep, PageContext context) {
        // emne runs before the copy exists. The new node belongs to the target context and gets
        // this node's state through __n163176cc1d5bc2d6fa5ab37f.
        emne();
        CloneableNode2 copy = new CloneableNode2(context);
        copy.__n163176cc1d5bc2d6fa5ab37f(this);
        AnchorBase result = copy;
        return result;
    }
}
