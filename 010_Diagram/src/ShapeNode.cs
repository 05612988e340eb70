/// <summary>
/// Shape info node that also holds x and y offsets, a block kind, a list of shape elements, a list
/// of StyleSnapshot links and a list of child nodes. AddElement keeps its list free of duplicate
/// labels, and AddLink keeps its list free of duplicate primary and secondary label pairs; in both,
/// the first entry added is kept. The Find methods scan linearly and return null when nothing
/// matches.
/// </summary>
internal sealed class ShapeNode : ShapeInfo {
    private BlockKind2 blockKind;
    private double offsetX;
    private double offsetY;
    private System.Collections.Generic.List<ShapeInfo> elements = new System.Collections.Generic.List<ShapeInfo>();
    private System.Collections.Generic.List<StyleSnapshot> links = new System.Collections.Generic.List<StyleSnapshot>();
    private System.Collections.Generic.List<ShapeNode> children = new System.Collections.Generic.List<ShapeNode>();

    public ShapeNode() {
    }

    public double GetOffsetX() {
        return offsetX;
    }

    public void SetOffsetX(double value) {
        offsetX = value;
    }

    public double GetOffsetY() {
        return offsetY;
    }

    public void SetOffsetY(double value) {
        offsetY = value;
    }

    public void SetOwner(BlockKind2 value) {
        blockKind = value;
    }

    public BlockKind2 GetOwner2() {
        return blockKind;
    }

    /// <summary>
    /// Returns the live list, so entries added through it skip the duplicate check in AddElement.
    /// </summary>
    public System.Collections.Generic.List<ShapeInfo> GetElements() {
        return elements;
    }

    public System.Collections.Generic.List<StyleSnapshot> GetLinks() {
        return links;
    }

    /// <summary>
    /// Stores the given list itself, so later changes the caller makes to it show up here.
    /// </summary>
    public void SetChildren(System.Collections.Generic.List<ShapeNode> value) {
        children = value;
    }

    public System.Collections.Generic.List<ShapeNode> GetChildren() {
        return children;
    }

    internal ShapeInfo FindElement(string label) {
        ShapeInfo found = null;
        foreach (ShapeInfo element in elements) {
            // Equals is called on each stored label, so every stored element needs a non-null
            // label.
            if (element.GetLabel().Equals(label)) {
                found = element;
                break;
            }
        }
        return found;
    }

    internal ShapeInfo GetElementAt(int index) {
        return GetElements()[index];
    }

    internal void AddElement(ShapeInfo element) {
        if (FindElement(element.GetLabel()) == null) {
            elements.Add(element);
        }
    }

    internal StyleSnapshot FindLink(string primaryLabel, string secondaryLabel) {
        StyleSnapshot found = null;
        foreach (StyleSnapshot link in links) {
            if (link.GetPrimary().GetLabel().Equals(primaryLabel) && link.GetSecondary().GetLabel().Equals(secondaryLabel)) {
                found = link;
                break;
            }
        }
        return found;
    }

    internal void AddLink(StyleSnapshot link) {
        if (FindLink(link.GetPrimary().GetLabel(), link.GetSecondary().GetLabel()) == null) {
            links.Add(link);
        }
    }
}
