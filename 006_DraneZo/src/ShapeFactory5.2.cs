/// <summary>
/// Builds TreeNode3 shapes through the ItemWrapperFactory singleton, each from a LayoutKey of
/// scale, rotation, position, font, children and height. It also turns shapes into ShapeDescriptor
/// curves; both conversions recurse through child lists.
/// </summary>
internal sealed class ShapeFactory5 {
    public TreeNode3 CreateShape(float scale, float rotation, int x, int y, FontBase2 font) {
        return ItemWrapperFactory.GetInstance().Create(new LayoutKey(scale, rotation, x, y, font, null, x));
    }
    public TreeNode3 CreateShapeWithChildren(float scale, float rotation, int x, int y, FontBase2 font, System.Collections.Generic.List<TreeNode3> children, int height) {
        return ItemWrapperFactory.GetInstance().Create(new LayoutKey(scale, rotation, x, y, font, children, height));
    }
    public TreeNode3 CreateShapeFromSource(ILayoutNode3 source) {
        // Children are converted depth first by calling this method on each one; a null child list
        // stays null instead of becoming empty.
        return ItemWrapperFactory.GetInstance().Create(new LayoutKey(source.GetScale(), source.GetRotation(), source.GetX(), source.GetY(), source.GetFont(), (source.GetChildren() != null) ? System.Linq.Enumerable.ToList<TreeNode3>(System.Linq.Enumerable.Select<ILayoutNode3, TreeNode3>(source.GetChildren(), CreateShapeFromSource)) : null, source.GetHeight()));
    }
    public ShapeDescriptor CreateDescriptor(TreeNode3 node) {
        // Works the same way for descriptors, creating a new CurveFactory on each call, including
        // each recursive call.
        return new CurveFactory().CreateCurve(node.GetScale(), node.GetRotation(), node.GetX(), node.GetY(), (node.GetChildren() != null) ? System.Linq.Enumerable.ToList<ShapeDescriptor>(System.Linq.Enumerable.Select<TreeNode3, ShapeDescriptor>(node.GetChildren(), CreateDescriptor)) : null, node.GetHeight());
    }
}
