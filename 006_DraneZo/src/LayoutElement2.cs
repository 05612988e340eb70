/// <summary>
/// Base for a laid-out element that holds a bounds rectangle, a clip rectangle, an owner CapMode
/// and two strings that start from the same decoded text. Adding a child copies that child's
/// geometry and owner onto this element before the base adds the child.
/// </summary>
internal abstract class LayoutElement2:BoundElement2 {
private System.Drawing.RectangleF bounds;
private System.Drawing.RectangleF clipBounds;
private CapMode owner;
private string label=StringDecoder2.GetString(1580252683);
private string title=StringDecoder2.GetString(1580252683);
internal LayoutElement2(ResourceRegistry4 registry,System.Drawing.RectangleF elementBounds,System.Drawing.RectangleF elementClipBounds) : base(registry) {
SetBounds(elementBounds);
SetClipBounds(elementClipBounds);
}
/// <summary>
/// Bounds and clip stay as all-zero rectangles until they are set.
/// </summary>
internal LayoutElement2(ResourceRegistry4 registry):base(registry) {
}
public System.Drawing.RectangleF GetBounds() {
return bounds;
}
public void SetBounds(System.Drawing.RectangleF value) {
bounds=value;
}
public System.Drawing.RectangleF GetClipBounds() {
return clipBounds;
}
public void SetClipBounds(System.Drawing.RectangleF value) {
clipBounds=value;
}
public CapMode GetOwner() {
return owner;
}
public void SetOwner(CapMode value) {
owner=value;
}
internal string GetLabel() {
return label;
}
internal string GetTitle() {
return title;
}
internal override void AddChild(TreeNode4 node) {
// A child that is not a LayoutElement2 throws InvalidCastException, and each added child
// overwrites this element's bounds, clip and owner.
LayoutElement2 source=(LayoutElement2)node;
bounds=source.bounds;
clipBounds=source.clipBounds;
owner=source.GetOwner();
base.AddChild(source);
}
}
